/*
 * Trigger pickup that heals a BasicUnit of the matching affinity. It then shows a "+amount"
 * message, spawns an optional effect and destroys itself.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour
{
    public float healthAmount;
    public Affinity affinity;
    public Color messageColor;
    public GameObject effect;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.attachedRigidbody == null) { return; }
        var obj = collision.attachedRigidbody.GetComponent<BasicUnit>();
        if (obj == null) { return; }
        // An invulnerable unit leaves the pickup in place, so another unit can still take it.
        if (obj.affinity == affinity && !obj.isInvulnerable)
        {
            obj.GainHealth(healthAmount);
            MessageManager.Instance.DisplayMessage(transform.position, "+" + healthAmount, messageColor);
            if(effect != null) { Instantiate(effect, transform.position, Quaternion.identity); }
            Destroy(gameObject);
        }
    }

}
