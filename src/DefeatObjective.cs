/*
 * An objective whose progress text is the assigned boss's current hp out of its maximum hp.
 */
using UnityEngine;

public class DefeatObjective : Objective {
    public BasicUnit boss;

    public override string GetCompletionString() {
        return "Boss: " + boss.hp + "/" + boss.maxHp;
    }

    public override string GetObjectiveString() {
        return "Defeat The Boss!";
    }

}
