using UnityEngine;

/// <summary>
/// One upgradable stat of a shop item; level and price are loaded from the save data.
/// </summary>
[System.Serializable]
public class ItemStat
{
    public string name;
    public string codeName;
    public Sprite icon;
    public float baseStat;
    public float statPerLevel;
    public string statUnit;
    public int level;
    public int maxLevel;
    public int price;
}
