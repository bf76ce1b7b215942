using System.Collections.Generic;

/// <summary>
/// A named list of numbers, such as an item's price at each level.
/// </summary>
[System.Serializable]
public class IntSeriesData
{
    public string seriesName;
    public List<int> numbers;
}
