/// <summary>
/// A named number with its limit, such as credits or an upgrade level.
/// </summary>
[System.Serializable]
public class IntNamedData
{
    public string name;
    public int data;
    public int dataLimit;
}
