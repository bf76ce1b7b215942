/*
 * Destroys this GameObject when its BasicUnit dies, either at once or after deathDelay seconds. It
 * also spawns an optional removal effect at effectPosition, or at this transform if no position is
 * set.
 */
using UnityEngine;

public class RemoveOnDeath : MonoBehaviour
{
    public BasicUnit user;
    public float deathDelay;

    public GameObject removalEffect;
    public Transform effectPosition;

    // Start is called before the first frame update
    void Start()
    {
        if(user == null) { user = GetComponentInParent<BasicUnit>(); }
        user.OnDeath += Remove;
    }

    void Remove()
    {
        if (deathDelay > 0)
        {
            Invoke("DelayedRemove", deathDelay);
        }
        else { DestroyObj(); }
    }

    private void DelayedRemove()
    {
        DestroyObj();
    }

    void DestroyObj()
    {
        // Destroy takes effect only at the end of the frame, so transform.position can still be
        // read below.
        Destroy(gameObject);
        if (removalEffect != null && effectPosition != null) { Instantiate(removalEffect, effectPosition.position, Quaternion.identity); } else {
            if (removalEffect != null) { Instantiate(removalEffect, transform.position, Quaternion.identity); }
        }
    }
}
