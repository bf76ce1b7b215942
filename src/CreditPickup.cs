/*
 * Trigger pickup that adds credits to the PrimaryOverseer when a BasicUnit of the matching
 * affinity touches it. It then shows a "+amount" message, spawns an optional effect and destroys
 * itself.
 */
using UnityEngine;

public class CreditPickup : MonoBehaviour
{
    public int creditAmount;
    public Affinity affinity;
    public Color messageColor;
    public GameObject effect;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The unit is looked up on the collider's Rigidbody2D, so colliders without one are
        // ignored.
        if(collision.attachedRigidbody == null) { return; }
        var obj = collision.attachedRigidbody.GetComponent<BasicUnit>();
        if(obj == null) { return; }
        if (obj.affinity == affinity)
        {
            PrimaryOverseer.instance.AddCredits(creditAmount);
            MessageManager.Instance.DisplayMessage(transform.position, "+" + creditAmount, messageColor);
            if (effect != null) { Instantiate(effect, transform.position, Quaternion.identity); }
            Destroy(gameObject);
        }
    }
}
