/// <summary>
/// Seconds as minutes and seconds: 75.4 gives "1:15".
/// </summary>
public static class FloatToTimeString
{
    public static string Convert(float seconds)
    {
        int whole = (int)seconds;
        return (whole / 60) + ":" + (whole % 60).ToString("00");
    }
}
