/*
 * Pause and UnPause toggle the pause panel, stop or resume game time through PrimaryOverseer, and
 * show the banner ad only while paused.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {

    public GameObject pausePanel;

    public void Pause() {
        pausePanel.SetActive(true);
        PrimaryOverseer.instance.PauseGame(true);
        AdsManager.instance.ShowBanner();
    }

    public void UnPause() {
        pausePanel.SetActive(false);
        PrimaryOverseer.instance.PauseGame(false);
        AdsManager.instance.HideBanner();
    }

}
