/*
 * Reports a fixed score to the PrimaryOverseer when a BasicUnit dies. Start hooks the unit's
 * OnDeath event, and if no overseer exists the kill is not reported.
 */
using UnityEngine;

public class AddScoreOnDeath : MonoBehaviour
{
    public BasicUnit target;
    public float scoreAmount;

    // Start is called before the first frame update
    void Start()
    {
        if (target == null) { target = GetComponentInParent<BasicUnit>(); }
        if (target != null) { target.OnDeath += AddScore; } else { Debug.LogWarning("item drop not attached to basic unit"); }
    }

    void AddScore() { if (PrimaryOverseer.instance != null) { PrimaryOverseer.instance.ReportKill(scoreAmount); } }
}
