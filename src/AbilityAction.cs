using UnityEngine;

/// <summary>
/// One effect of an Ability, performed each time the ability is used.
/// </summary>
public abstract class AbilityAction : MonoBehaviour
{
    public abstract void Perform();
}
