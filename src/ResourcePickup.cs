/*
 * Trigger pickup that adds resourceAmount to every UnitResource under the touching body whose
 * resourceName matches. It then shows a message, spawns an optional effect and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourcePickup : MonoBehaviour
{
    public float resourceAmount;
    public string resourceName;
    public Affinity affinity;
    public Color messageColor;
    public GameObject effect;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.attachedRigidbody == null) { return; }
        var obj = collision.attachedRigidbody.GetComponent<BasicUnit>();
        if (obj == null) { return; }
        var resources = new List<UnitResource>(collision.attachedRigidbody.GetComponentsInChildren<UnitResource>());
        // A unit with no UnitResource leaves the pickup in place. A unit whose resources all have
        // other names still consumes it but gains nothing.
        if (resources.Count == 0) { return; }
        if (obj.affinity == affinity)
        {
            foreach (UnitResource resource in resources)
            {
                if (resource.resourceName == resourceName)
                {
                    resource.GainResource(resourceAmount);
                }
            }
            MessageManager.Instance.DisplayMessage(transform.position, "+" + resourceAmount, messageColor);
            if(effect != null) { Instantiate(effect, transform.position, Quaternion.identity); }
            Destroy(gameObject);
        }
    }
}
