/*
 * Runs the tutorial scene as a single instance. On start it hides the tutorial objects and
 * disables the listed controls. A TutorialTrigger calls ShowTutorial to freeze time and show text;
 * ContinueTutorial hides and disables them again and resumes time. A finishing trigger loads the
 * Endless scene after one real second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialOverseer : MonoBehaviour
{
    public List<GameObject> tutorialObjects;
    public List<Button> buttonControls;
    public List<MonoBehaviour> otherControls;

    public Text tutorialText;

    public static TutorialOverseer instance;

    /// <summary>
    /// A second copy destroys its whole game object and leaves the first as instance.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        } else
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        HideObjects();
        DisableControls();

        if (!DataCarrier.instance.tutorialPlayed)
        {
            DataCarrier.instance.PlayTutorial();
        }
    }

    public void HideObjects()
    {
        foreach (GameObject g in tutorialObjects)
            g.SetActive(false);
    }

    public void DisableControls()
    {
        foreach (Button b in buttonControls)
            b.enabled = false;

        foreach (MonoBehaviour m in otherControls)
            m.enabled = false;
    }

    public void ShowTutorial(TutorialTrigger trigger)
    {
        Time.timeScale = 0.0f;
        tutorialText.text = trigger.displayText;
    }

    public void ContinueTutorial()
    {
        // Returns to the starting state, with every listed object hidden and every listed control
        // off, before time resumes.
        HideObjects();
        DisableControls();

        Time.timeScale = 1.0f;

        tutorialText.text = "";
    }

    public void DelayedEnd()
    {
        StartCoroutine(DelayedEndDelayer());
    }

    /// <summary>
    /// The wait uses unscaled time, so it still ends while ShowTutorial has timeScale at 0.
    /// </summary>
    IEnumerator DelayedEndDelayer()
    {
        yield return new WaitForSecondsRealtime(1.0f);

        EndTutorial();
    }

    public void EndTutorial()
    {
        SceneChanger.instance.LoadScene("Endless");
    }
}
