/*
 * Completes once PrimaryOverseer's kill count reaches requiredKills, copying the count every
 * frame.
 */
using UnityEngine;

public class ExterminateObjective : Objective {
    public int currentKills;
    public int requiredKills;

    public override string GetCompletionString() {
        return "Destroyed: " + currentKills + "/" + requiredKills;
    }

    public override string GetObjectiveString() {
        return "Destroy " + requiredKills + " enemies";
    }

	void Update () {
        currentKills = PrimaryOverseer.instance.kills;
        // The isCompleted check makes the event fire only once, on the first frame the count is
        // reached.
        if (currentKills >= requiredKills && !isCompleted) {
            isCompleted = true;
            OnObjectiveComplete?.Invoke();
        }
    }
}
