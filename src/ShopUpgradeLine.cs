/*
 * Shows one upgradeable stat: its current value, a level bar and the next upgrade cost. It
 * implements LinkableStat with the level as the stat and the max level as its maximum. Setup
 * stores both before it rebuilds statBar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUpgradeLine : MonoBehaviour, LinkableStat
{
    public Image statIcon;
    public Text statName;
    public Text statAmount;
    public ObjectBarDisplay statBar;
    public Text upgradeCost;
    public GameObject creditsIcon;
    public Button upgradeButton;

    private string statCodeName;
    private int cost;

    private int statLevel;
    private int statMaxLevel;

    public void Setup(ItemStat stat)
    {
        statIcon.sprite = stat.icon;
        statName.text = stat.name;
        // Example: base 10 and 2 per level at level 3 shows 16 followed by the unit.
        statAmount.text = (stat.baseStat + (stat.statPerLevel * stat.level)).ToString() + " " + stat.statUnit;

        statLevel = stat.level;
        statMaxLevel = stat.maxLevel;
        statCodeName = stat.codeName;

        if (statLevel < statMaxLevel)
        {
            cost = DataStore.instance.GetPrice(stat.codeName, stat.level);

            upgradeCost.text = cost.ToString();
            creditsIcon.SetActive(true);
            upgradeButton.interactable = true;
        } else
        {
            // At max level, cost is -1 and the upgrade button is disabled.
            cost = -1;
            upgradeCost.text = "Max";
            creditsIcon.SetActive(false);
            upgradeButton.interactable = false;
        }

        statBar.Setup();
    }

    /// <summary>
    /// statId is ignored; every id returns the level values.
    /// </summary>
    public float GetMaxStat(int statId)
    {
        return statMaxLevel;
    }

    public float GetStat(int statId)
    {
        return statLevel;
    }

    public void BuyItem()
    {
        ShopOverseer.instance.BuyItem(statCodeName, cost);
    }
}
