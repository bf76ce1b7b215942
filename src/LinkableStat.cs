/// <summary>
/// A stat that a bar can show: its current and its maximum value, by stat id.
/// </summary>
public interface LinkableStat
{
    float GetStat(int statId);

    float GetMaxStat(int statId);
}
