/*
 * Base for level goals. Subclasses supply the goal and progress text, set isCompleted or isFailed
 * before raising the matching event, and PrimaryOverseer then re-reads those flags on every
 * objective.
 */
using UnityEngine;

public abstract class Objective : MonoBehaviour {
    public bool isCompleted;
    public bool isFailed;
    public SimpleEvent OnObjectiveComplete;
    public SimpleEvent OnObjectiveFailed;

    public abstract string GetObjectiveString();

    public abstract string GetCompletionString();
}
