/// <summary>
/// A named text, such as the item equipped in a slot.
/// </summary>
[System.Serializable]
public class StringNamedData
{
    public string name;
    public string data;
}
