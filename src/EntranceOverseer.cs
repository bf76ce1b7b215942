/*
 * Runs the title screen. It shows the banner ad on start, and its button handlers either play the
 * exit animation, hide the banner and change scene, or open external web pages.
 */
using UnityEngine;

public class EntranceOverseer : MonoBehaviour {
    public Animator decorAnim;

    void Start() {
        AdsManager.instance.ShowBanner();
    }

    public void LevelSelect() {
        decorAnim.SetTrigger("exit");
        AdsManager.instance.HideBanner();
        // Players whose saved tutorial flag is still false are sent to the Tutorial scene instead
        // of Upgrades.
        if (!DataCarrier.instance.tutorialPlayed) {
            SceneChanger.instance.LoadScene("Tutorial");
        } else {
            SceneChanger.instance.LoadScene("Upgrades");
        }
    }

    public void Tutorial() {
        decorAnim.SetTrigger("exit");
        AdsManager.instance.HideBanner();
        SceneChanger.instance.LoadScene("Tutorial");
    }

    public void RateUs() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ropegame");
    }

    public void MoreGames() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://textuploader.com/example/raw");
    }
}
