/*
 * Drives an enemy against the object named Player: inside moveRange it walks forward until it is
 * within weaponRange, then uses its weapon every frame. It idles while PrimaryOverseer reports a
 * pause and switches itself off when its own unit fires OnDeath.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public BasicUnit user;
    public BasicUnit primaryTarget;

    public float weaponRange;
    public float moveRange;

    public Locomotor movement;

    public Ability weapon;
    public Ability secondary;

    void Start()
    {
        primaryTarget = GameObject.Find("Player").GetComponent<BasicUnit>();
        user.OnDeath += Disable;
    }

    void Disable()
    {
        enabled = false;
    }

    void Update()
    {
        if (PrimaryOverseer.instance != null)
            if (PrimaryOverseer.instance.gamePaused) return;

        if (primaryTarget == null) return;

        // Beyond moveRange the enemy does nothing at all.
        if (Vector3.Distance(primaryTarget.transform.position, transform.position) < moveRange)
        {
            if (Vector3.Distance(primaryTarget.transform.position, transform.position) > weaponRange)
            {
                movement.Forward();
            }
            else
            {
                if (weapon != null)
                    weapon.Use();
            }
        }
    }
}
