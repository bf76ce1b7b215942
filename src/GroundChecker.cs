/*
 * Each frame probes a 0.1-unit circle at this transform against groundLayers and updates onGround
 * and onPlatform. It raises OnGrounded or OnLaunched only on the frame the grounded state changes.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour
{
    public LayerMask groundLayers;
    public string platformLayer;
    public bool onGround;
    public bool onPlatform;
    public SimpleEvent OnGrounded;
    public SimpleEvent OnLaunched;

    Collider2D touchedCollider;

    // Update is called once per frame
    void Update()
    {
        // The hit is assigned and null-tested in one step, and onPlatform follows the layer of
        // that single returned collider.
        if(touchedCollider = Physics2D.OverlapCircle(transform.position,0.1f,groundLayers))
        {
            if (!onGround) { OnGrounded?.Invoke(); }
            onGround = true;
            if (touchedCollider.gameObject.layer == LayerMask.NameToLayer(platformLayer))
            {
                onPlatform = true;
            }
            else { onPlatform = false; }
        }
        else
        {
            if (onGround) { OnLaunched?.Invoke(); }
            onGround = false;
            onPlatform = false;
        }
    }
}
