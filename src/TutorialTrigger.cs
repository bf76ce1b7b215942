/*
 * Runs one tutorial step the first time a player-tagged body enters its trigger: it shows text
 * through TutorialOverseer, activates objects, enables controls, and can end the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    [Multiline]
    public string displayText;
    public List<GameObject> shownObjects;
    public List<MonoBehaviour> enabledControls;

    public bool finishTutorial;

    private bool isUsed;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (isUsed) return;

        // The tag is read from the collider's Rigidbody object, so colliders on the player's
        // children also count.
        if (collision.attachedRigidbody.gameObject.tag == "Player")
        {
            TutorialOverseer.instance.ShowTutorial(this);

            foreach (GameObject g in shownObjects)
                g.SetActive(true);

            foreach (MonoBehaviour m in enabledControls)
                m.enabled = true;

            if (finishTutorial)
            {
                TutorialOverseer.instance.DelayedEnd();
            }

            // Set last, so each trigger fires only once.
            isUsed = true;
        }
    }
}
