/*
 * Applies the gear recorded in DataCarrier to the player. Each renderer in mainSprites gets the
 * matching sprite from the equipped armor set. When setupStats is on, the armor also sets max and
 * current hp, and the weapon sets both ropes' colour and damage from upgrade levels.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerUpgrader : MonoBehaviour
{
    [Header("Visual Targets")]
    public List<SpriteRenderer> mainSprites;

    [Header("Primary Stats")]
    public PlayerUnitController playerControl;
    public BasicUnit player;

    [Header("Powers")]
    public LineRenderer ropeLr1;
    public LineRenderer ropeLr2;
    public RopeAction rope1;
    public RopeAction rope2;

    [Space]
    public bool setupStats = true;

    // A run's hero (stats on) is set up when it starts; the menu and the shop call Setup themselves.
    void Start() { if (setupStats) { Setup(); } }

    public void Setup()
	{
        var setName = DataCarrier.instance.equippedD["armor"].data;
        // Each renderer's GameObject name is the key for its sprite within the set.
        mainSprites.ForEach(t => { t.sprite = DataStore.instance.GetSprite(setName, t.name); });

        if (setupStats)
		{
            // Armor hp is a base value plus a bonus per upgrade level, and hp is refilled to the
            // new maximum. For example, dead2 at level 3 gives 100 + 10*3 = 130. An armor id not
            // listed here leaves hp unchanged.
            if (DataCarrier.instance.equippedD["armor"].data == "dead1")
            {
                player.maxHp = 50 + 10 * DataCarrier.instance.upgradesD["dead1hp"].data;
                player.hp = player.maxHp;
            }
            if (DataCarrier.instance.equippedD["armor"].data == "dead2")
            {
                player.maxHp = 100 + 10 * DataCarrier.instance.upgradesD["dead2hp"].data;
                player.hp = player.maxHp;
            }
            if (DataCarrier.instance.equippedD["armor"].data == "dead3")
            {
                player.maxHp = 150 + 20 * DataCarrier.instance.upgradesD["dead3hp"].data;
                player.hp = player.maxHp;
            }

            // Both ropes get the same colour and damage; for example, greyrope at upgrade level 2
            // deals 17. A weapon id not listed here leaves both unchanged.
            if (DataCarrier.instance.equippedD["weapon"].data == "blackrope")
            {
                ropeLr1.startColor = Color.black;
                ropeLr1.endColor = Color.black;
                ropeLr2.startColor = Color.black;
                ropeLr2.endColor = Color.black;
                rope1.damage.damage = 10 + DataCarrier.instance.upgradesD["blackropedmg"].data;
                rope2.damage.damage = 10 + DataCarrier.instance.upgradesD["blackropedmg"].data;
            }
            if (DataCarrier.instance.equippedD["weapon"].data == "greyrope")
            {
                ropeLr1.startColor = Color.grey;
                ropeLr1.endColor = Color.grey;
                ropeLr2.startColor = Color.grey;
                ropeLr2.endColor = Color.grey;
                rope1.damage.damage = 15 + DataCarrier.instance.upgradesD["greyropedmg"].data;
                rope2.damage.damage = 15 + DataCarrier.instance.upgradesD["greyropedmg"].data;
            }
            if (DataCarrier.instance.equippedD["weapon"].data == "redrope")
            {
                ropeLr1.startColor = Color.red;
                ropeLr1.endColor = Color.red;
                ropeLr2.startColor = Color.red;
                ropeLr2.endColor = Color.red;
                rope1.damage.damage = 20 + DataCarrier.instance.upgradesD["redropedmg"].data;
                rope2.damage.damage = 20 + DataCarrier.instance.upgradesD["redropedmg"].data;
            }
        }
    }
}
