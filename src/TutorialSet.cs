/*
 * Holds a list of game objects for a tutorial step; this class does nothing with them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialSet : MonoBehaviour
{
    public List<GameObject> displayedObjects;
}
