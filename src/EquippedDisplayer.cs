using UnityEngine.UI;

/// <summary>
/// Shows the item equipped in one slot of the given type.
/// </summary>
[System.Serializable]
public class EquippedDisplayer
{
    public string itemType;
    public Text itemName;
    public Image itemIcon;
}
