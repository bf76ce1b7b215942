using UnityEngine;

/// <summary>
/// Throws the rope at target, set by the controller before each use, and strikes there.
/// </summary>
public class RopeAction : AbilityAction
{
    public Vector2 target;
    public DamageAction damage;

    public override void Perform()
    {
        damage.Strike(target);
    }
}
