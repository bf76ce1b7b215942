/*
 * Holds the Image that ObjectBarDisplay fills for each bar block.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetImage : MonoBehaviour
{
    public Image target;
}
