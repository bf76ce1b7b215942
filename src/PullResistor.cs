/*
 * For a short time after its unit takes damage, eases the body's velocity back within speedBound
 * on each axis. Each damage event switches the component on, and a delayed Disable switches it off
 * 0.5 s after the latest hit. After the unit dies, Update does nothing.
 */
using UnityEngine;

public class PullResistor : MonoBehaviour
{
    public Vector2 speedBound;
    public Rigidbody2D body;
    public BasicUnit target;

    private bool dead;

    void Awake()
    {
        if (target == null)
            target = GetComponent<BasicUnit>();

        if (body == null)
            body = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        target.OnTakeDamage += Enable;
        target.OnDeath += Dead;
        // Starts disabled; only OnTakeDamage turns it on, so speed is limited only shortly after
        // hits.
        enabled = false;
        dead = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (dead) return;

        // Only speed above the bound is eased, and the sign is kept: 10 with bound 4 moves toward
        // 4, and -10 moves toward -4.
        if (Mathf.Abs(body.velocity.x) > speedBound.x)
        {
            if (body.velocity.x > 0)
                body.velocity = new Vector2(SpecialLerp(body.velocity.x, speedBound.x, 20), body.velocity.y);

            if (body.velocity.x < 0)
                body.velocity = new Vector2(SpecialLerp(body.velocity.x, -speedBound.x, 20), body.velocity.y);
        }

        if (Mathf.Abs(body.velocity.y) > speedBound.y)
        {
            if (body.velocity.y > 0)
                body.velocity = new Vector2(body.velocity.x, SpecialLerp(body.velocity.y, speedBound.y, 20));

            if (body.velocity.y < 0)
                body.velocity = new Vector2(body.velocity.x, SpecialLerp(body.velocity.y, -speedBound.y, 20));
        }
    }

    void Enable(float damage)
    {
        enabled = true;
        // Each hit replaces the pending Disable call with one 0.5 seconds later.
        CancelInvoke("Disable");
        Invoke("Disable", 0.5f);
    }

    void Disable()
    {
        enabled = false;
    }

    void Dead()
    {
        dead = true;
        body.mass = 1;
    }

    /// <summary>
    /// Moves initialValue toward targetValue by lerpValue times the frame time. With 20 and a 0.016
    /// s frame, that is 32% of the gap per frame; from a 0.05 s frame on, the factor reaches 1 and
    /// the value lands on or past the target.
    /// </summary>
    public float SpecialLerp(float initialValue, float targetValue, float lerpValue)
    {
        float diff = targetValue - initialValue;
        diff *= lerpValue;
        diff *= Time.deltaTime;
        return initialValue + diff;
    }
}
