/*
 * Turns keyboard input into actions each frame. W jumps, S drops through platforms, held D or A
 * moves, and held P uses rope1; the unit's death disables this component.
 */
using UnityEngine;

public class PlayerUnitController : MonoBehaviour {

    public BasicUnit user;
    public Locomotor movement;
    public bool isFacingRight;

    public Ability rope1;
    public Ability rope2;

    public RopeAction ropeA1;
    public RopeAction ropeA2;
    bool useRope1;

    // Start is called before the first frame update
    void Start() {
        user.OnDeath += Disable;
    }

    void Disable() { enabled = false; }
    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.W)) { Jump(); }
        if (Input.GetKeyDown(KeyCode.S)) { MoveDown(); }
        if (Input.GetKey(KeyCode.D)) { MoveRight(); }
        if (Input.GetKey(KeyCode.A)) { MoveLeft(); }
        if (Input.GetKey(KeyCode.P)) { Attack(); }
    }

    public void Jump() { movement.Jump(); }
    public void MoveLeft() { movement.Reverse(); }
    public void MoveRight() { movement.Forward(); }
    public void MoveDown() { movement.GroundPhase(); }
    public void Attack() { rope1.Use(); }

	public void Rope(Vector2 targetLocation)
	{
        // Alternates between the two ropes, starting with rope2 because useRope1 starts false. The
        // turn passes to the other rope only when Use succeeds, so a failed use retries the same
        // rope next time.
        if (useRope1)
		{
            ropeA1.target = targetLocation;
            if (rope1.Use()) { useRope1 = false; }
        }
        else
		{
            ropeA2.target = targetLocation;
            if (rope2.Use()) { useRope1 = true; }
        }
	}
}
