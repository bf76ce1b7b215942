/*
 * Holds a unit's health and raises events for damage, death and removal, and serves health as stat
 * 0 to LinkableStat readers. Both TakeDamage and Die fire OnDeath and then set isDead, and both
 * check isDead first, so later calls stop before firing it again; Remove fires OnRemove and
 * destroys the game object.
 */
using UnityEngine;

public class BasicUnit : MonoBehaviour, LinkableStat
{
    public float hp;
    public float maxHp;
    public bool isInvulnerable;

    public Affinity affinity;

    public bool isDead;

    public NumberParamEvent OnTakeDamage;
    public SimpleEvent OnDeath;
    public SimpleEvent OnRemove;

    public void Update()
    {

    }

    public void TakeDamage(float damage)
    {
        if (isDead)
            return;

        if (isInvulnerable)
            return;

        // Damage is not clamped, so hp can drop below zero, and OnTakeDamage receives the raw
        // damage.
        hp -= damage;

        if (OnTakeDamage != null)
            OnTakeDamage.Invoke(damage);

        if (hp <= 0.0f)
        {
            if (OnDeath != null)
                OnDeath.Invoke();

            isDead = true;
        }
    }

    public void Die()
    {
        if (isDead)
            return;

        hp = 0.0f;

        if (OnDeath != null)
            OnDeath.Invoke();

        isDead = true;
    }

    public void Remove()
    {
        if (OnRemove != null)
            OnRemove.Invoke();

        Destroy(gameObject);
    }

    /// <summary>
    /// Healing has no isDead check and is capped at maxHp: hp 90, maxHp 100 and amount 25 give 100.
    /// </summary>
    public void GainHealth(float amount)
    {
        hp += amount;
        if (hp > maxHp)
            hp = maxHp;
    }

    /// <summary>
    /// Any statId other than 0 returns 0, both here and in GetMaxStat.
    /// </summary>
    public float GetStat(int statId)
    {
        if (statId == 0) //HP
        {
            return hp;
        }

        return 0.0f;
    }

    public float GetMaxStat(int statId)
    {
        if (statId == 0) //Max HP
        {
            return maxHp;
        }

        return 0.0f;
    }
}
