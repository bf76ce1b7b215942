/*
 * Zeroes the horizontal and/or vertical velocity of the Rigidbody2D on this object or a parent
 * when the action is performed.
 */
using UnityEngine;

public class StopAction : AbilityAction
{
    public Rigidbody2D body;
    public bool stopX = true;
    public bool stopY = true;

    private void Start()
    {
        if (body == null)
            body = GetComponentInParent<Rigidbody2D>();
    }

    public override void Perform()
    {
        // Each axis is cleared separately, so with both flags on the body stops fully.
        if (stopX)
            body.velocity = new Vector2(0.0f, body.velocity.y);

        if (stopY)
            body.velocity = new Vector2(body.velocity.x, 0.0f);
    }
}
