/*
 * Shows the end-of-run screen. GameOver records the mode and outcome, then calls DelayedGameOver
 * after gameOverDelay seconds. That method pauses the game, shows ads, banks the run's credits and
 * fills the endless or mission panel. In story mode a success updates saved mission progress and
 * unlocks the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverManager : MonoBehaviour {

    public GameObject gameOverPanel;
    public GameObject missionPanel;
    public Text missionEndTitle;
    public GameObject completionBonus;
    public Text completionBonusAmount;
    public GameObject endlessPanel;
    public Text scoreText;
    public Text timeText;
    public GameObject highScoreText;
    public GameObject nextButton;
    public float gameOverDelay;
    public MenuSequenceDisplayer GOSeqEndless;   
    public MenuSequenceDisplayer GOSeqMission;   
    GameType gType;
    bool isSuccess;

    public void GameOver(GameType game, bool isSuccessful) {
        gType = game;
        isSuccess = isSuccessful;
        // Invoke finds the method by this name string, so renaming DelayedGameOver requires
        // changing the string too.
        Invoke("DelayedGameOver", gameOverDelay);
    }

    void DelayedGameOver() {
        AdsManager.instance.ShowBanner();
        AdsManager.instance.ShowInterstitial();
        PrimaryOverseer.instance.PauseGame(true);
        gameOverPanel.SetActive(true);
        // Credits from the run are banked in every mode and outcome, before any completion bonus.
        DataCarrier.instance.AddCurrency("credits", PrimaryOverseer.instance.credits);
        if (gType == GameType.Endless) {
            endlessPanel.SetActive(true);
            missionPanel.SetActive(false);
            GOSeqEndless.Open();
            scoreText.text = PrimaryOverseer.instance.score.ToString();
            timeText.text = FloatToTimeString.Convert(PrimaryOverseer.instance.gameTime);
            // SetHigh both stores the score and reports whether it beat the saved high. The score
            // was already rounded in PrimaryOverseer.GameOver.
            if (DataCarrier.instance.SetHigh("endless", PrimaryOverseer.instance.score)) {
                highScoreText.SetActive(true);
            } else {
                highScoreText.SetActive(false);
            }
        }
        if (gType == GameType.Story) {
            endlessPanel.SetActive(false);
            missionPanel.SetActive(true);
            GOSeqMission.Open();
            if (isSuccess) {
                missionEndTitle.text = "Mission Success";
                missionEndTitle.color = Color.green;
                // Returning here skips the progressD lookup, so the tutorial scene needs no
                // progress entry; it also leaves the next button hidden.
                if (PrimaryOverseer.instance.sceneName == "Tutorial") {
                    return;
                }
                // A progress value of 1 is what an unlock writes. The first success raises it to
                // 2, so replays give no bonus. progressD throws if sceneName has no entry.
                if (DataCarrier.instance.progressD[PrimaryOverseer.instance.sceneName].data == 1) {
                    DataCarrier.instance.AddCurrency("credits", PrimaryOverseer.instance.firstCompletionBonus);
                    completionBonus.SetActive(true);
                    completionBonusAmount.text = PrimaryOverseer.instance.firstCompletionBonus.ToString() + " Credits";
                }
                DataCarrier.instance.SetMission(PrimaryOverseer.instance.sceneName, 2);
                if (!string.IsNullOrEmpty(PrimaryOverseer.instance.nextScene)) {
                    nextButton.SetActive(true);
                    DataCarrier.instance.SetMission(PrimaryOverseer.instance.nextScene, 1);
                    // Setting selectedScene lets the shop's StartGame load the next mission.
                    DataStore.instance.selectedScene = PrimaryOverseer.instance.nextScene;
                }
            } else {
                missionEndTitle.text = "Mission Failed";
                missionEndTitle.color = Color.red;
            }
        }
    }
}
