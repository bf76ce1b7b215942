/*
 * Gives the Rigidbody2D on this object or a parent an instant push of boostForce each time the
 * action is performed.
 */
using UnityEngine;

public class RocketBoostAction : AbilityAction
{
    public Rigidbody2D body;

    public Vector2 boostForce;

    private void Start()
    {
        if (body == null)
            body = GetComponentInParent<Rigidbody2D>();
    }

    public override void Perform()
    {
        body.AddForce(boostForce, ForceMode2D.Impulse);
    }
}
