/*
 * Fills the shop's detail panel from a ShopItem and routes its single button to either buying or
 * equipping. Setup rewrites every text, line and button state, so Refresh just reruns it on the
 * stored item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemDisplayer : MonoBehaviour
{
    public Text itemNameText;
    public Text descText;
    public List<ShopUpgradeLine> stats;
    public Text unlockText;
    public Text priceText;
    public GameObject priceIcon;
    public Button equipButton;

    public ShopItem displayedItem;

    public void Setup(ShopItem item)
    {
        displayedItem = item;

        itemNameText.text = item.itemName;
        descText.text = item.desc;

        // All stat lines are hidden first, then one is shown per item stat, so the panel needs at
        // least as many lines as the item has stats.
        foreach (ShopUpgradeLine l in stats)
            l.gameObject.SetActive(false);

        for (int i = 0; i < item.stats.Count; i++)
        {
            stats[i].gameObject.SetActive(true);
            stats[i].Setup(item.stats[i]);
        }

        // Unlocked items show Equip, or a disabled Equipped button when already worn; locked items
        // show Unlock and their price.
        if (!item.itemLocked)
        {
            //Can't buy this, it's already unlocked

            unlockText.text = "";
            priceText.text = "Equip";
            priceIcon.SetActive(false);
            equipButton.interactable = true;

            if (item.isEquipped)
            {
                priceText.text = "Equipped";
                equipButton.interactable = false;
            }
        } else
        {
            unlockText.text = "Unlock";
            priceText.text = item.itemPrice.ToString();
            priceIcon.SetActive(true);
            equipButton.interactable = true;
        }
    }

    public void Refresh()
    {
        if (displayedItem != null)
        {
            Setup(displayedItem);
        }
    }

    /// <summary>
    /// The same button buys while the item is locked and equips it after; displayedItem must
    /// already be set through Setup.
    /// </summary>
    public void BuyItem()
    {
        if (displayedItem.itemLocked)
        {
            ShopOverseer.instance.BuyItem(displayedItem.itemCodeName, displayedItem.itemPrice);
        } else
        {
            ShopOverseer.instance.EquipItem(displayedItem.type, displayedItem.itemCodeName);
        }
    }
}
