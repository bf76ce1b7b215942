/*
 * Spawns items at this object's position when a BasicUnit dies. It rolls dropCount rounds, either
 * giving each entry its own chance or making one roll against the entries' cumulative chances.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropItemOnDeath : MonoBehaviour {

    public BasicUnit target;
    public int dropCount = 1;
    public List<DropChances> droppableItems;
    public bool allDrop;

    // Start is called before the first frame update
    void Start() {
        if (target == null) { target = GetComponentInParent<BasicUnit>(); }
        if (target != null) { target.OnDeath += DropItem; } else { Debug.LogWarning("item drop not attached to basic unit"); }
    }

    void DropItem() {
        for (int i = 0; i < dropCount; i++) {
            // In allDrop mode each entry rolls separately, so one round can spawn several items or
            // none.
            if (allDrop) {
                foreach (DropChances drops in droppableItems) {
                    float roll = Random.Range(0, 100);
                    if (drops.chance > roll) {
                        Instantiate(drops.droppedItem, transform.position, Quaternion.identity);
                    }
                }
            }
            else {
                // The int overload of Random.Range gives a whole number from 0 to 99. The chances
                // add up as a cumulative table: with chances 30 and 50, a roll of 40 misses the
                // first (30) and hits the second (80), and a roll of 85 drops nothing.
                float roll = Random.Range(0, 100);
                float chanceStep = 0;
                foreach (DropChances drops in droppableItems) {
                    chanceStep += drops.chance;
                    if (chanceStep > roll) {
                        if (drops.droppedItem != null) {
                            Instantiate(drops.droppedItem, transform.position, Quaternion.identity);
                        }
                        break;
                    }
                }
            }
        }
    }
}
