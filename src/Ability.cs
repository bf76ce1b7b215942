using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A usable power: refuses while its cooldown runs or when its resource can't pay the cost,
/// otherwise performs each of its actions and starts the cooldown.
/// </summary>
public class Ability : MonoBehaviour
{
    public List<AbilityAction> actions;
    public float cooldown;
    public UnitResource resource;
    public float cost;

    float cooldownLeft;

    void Update()
    {
        if (cooldownLeft > 0) { cooldownLeft -= Time.deltaTime; }
    }

    public bool Use()
    {
        if (cooldownLeft > 0) { return false; }
        // The cost is only taken when the resource holds enough of it.
        if (resource != null && !resource.UseResource(cost)) { return false; }
        foreach (AbilityAction action in actions)
        {
            action.Perform();
        }
        cooldownLeft = cooldown;
        return true;
    }
}
