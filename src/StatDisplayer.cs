/// <summary>
/// Anything that shows a stat's value.
/// </summary>
public interface StatDisplayer
{
    void DisplayStat(float value);
}
