using UnityEngine;

/// <summary>
/// An item that a unit can drop, with its chance out of 100.
/// </summary>
[System.Serializable]
public class DropChances
{
    public float chance;
    public GameObject droppedItem;
}
