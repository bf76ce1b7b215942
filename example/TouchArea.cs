using UnityEngine;

/// <summary>
/// The run's touch area: the host hands it each touch while its Button is enabled, as the touch
/// screen's input would.
/// </summary>
public class TouchArea : MonoBehaviour
{
    public PlayerUnitController controller;
}
