using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deals damage to every unit of another side within radius of the struck point. Performed on its
/// own it strikes where it stands, as an enemy's weapon.
/// </summary>
public class DamageAction : AbilityAction
{
    public BasicUnit user;
    public float damage;
    public float radius;

    public override void Perform()
    {
        Strike(transform.position);
    }

    public void Strike(Vector2 point)
    {
        var struck = new HashSet<BasicUnit>();
        foreach (Collider2D c in Physics2D.OverlapCircleAll(point, radius))
        {
            var unit = c.GetComponentInParent<BasicUnit>();
            if (unit != null && unit.affinity != user.affinity && struck.Add(unit)) { unit.TakeDamage(damage); }
        }
    }
}
