/*
 * Refreshes every item of a shop slot and shows the item whose type matches shownType in the
 * slot's name and icon; DisplayItem then opens that item in the detail panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemMaster : MonoBehaviour
{
    public List<ShopItem> items;
    public Text nameText;
    public Image iconImage;

    public ShopItem targetItem;

    public ShopItemDisplayer display;

    public void Setup(string shownType)
    {
        foreach (ShopItem i in items)
        {
            i.Setup();

            // If several items match, the last one wins; if none match, targetItem keeps its
            // earlier value.
            if (i.type == shownType)
            {
                nameText.text = i.itemName;
                iconImage.sprite = i.itemIcon;
                targetItem = i;
            }
        }
    }

    public void DisplayItem()
    {
        display.Setup(targetItem);
    }

}
