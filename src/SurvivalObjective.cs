/*
 * Completes once PrimaryOverseer's gameTime reaches requiredTime; both of its texts show only the
 * target time.
 */
using UnityEngine;

public class SurvivalObjective : Objective {
    public float currentTime;
    public float requiredTime;

    public override string GetCompletionString() {
        return "Target Time: " + FloatToTimeString.Convert(requiredTime);
    }

    public override string GetObjectiveString() {
        return "Survive for " + FloatToTimeString.Convert(requiredTime);
    }

    void Update() {
        currentTime = PrimaryOverseer.instance.gameTime;
        // The isCompleted check limits the event to one firing. Because gameTime stops advancing
        // while paused, paused time does not count toward the target.
        if (currentTime >= requiredTime && !isCompleted) {
            isCompleted = true;
            OnObjectiveComplete?.Invoke();
        }
    }
}
