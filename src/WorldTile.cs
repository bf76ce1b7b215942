using UnityEngine;

/// <summary>
/// A placed piece of ground; length is how far it reaches to the right of its position.
/// </summary>
public class WorldTile : MonoBehaviour
{
    public float length;
}
