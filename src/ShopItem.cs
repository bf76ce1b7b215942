/*
 * Refreshes one shop item from saved data: each stat's level and upgrade price, plus the item's
 * locked state, unlock price and whether it is equipped in its type's slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public string type;
    public string itemName;
    public string itemCodeName;
    public Sprite itemIcon;
    [Multiline]
    public string desc;
    public List<ItemStat> stats;
    public bool itemLocked;
    public int itemPrice;
    public bool isEquipped;

    public void Setup()
    {
        foreach (ItemStat s in stats)
        {
            s.level = DataCarrier.instance.upgradesD[s.codeName].data;
            s.price = DataStore.instance.GetPrice(s.codeName, s.level);
        }

        // A stored level of 0 under the item's own code name marks it as not yet bought.
        itemLocked = DataCarrier.instance.upgradesD[itemCodeName].data == 0;
        itemPrice = DataStore.instance.GetPrice(itemCodeName, 0);
        isEquipped = DataCarrier.instance.equippedD[type].data == itemCodeName;
    }
}
