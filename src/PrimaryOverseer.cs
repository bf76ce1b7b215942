/*
 * Tracks one run in a level scene (distance, kills, credits, score and time) and ends it when the
 * objectives call for it. Start subscribes CheckObjectives to every objective's complete and
 * failed events. GameOver freezes the stats, rounds the score and hands over to GameOverManager.
 * The remaining methods change scene or pause time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrimaryOverseer : MonoBehaviour {
    public static PrimaryOverseer instance;
    public string sceneName;
    public string nextScene;
    public int firstCompletionBonus;
    [Header("Stats")]
    public float distanceRan;
    public int kills;
    public float killPoints;
    public int credits;
    public float score;
    float lastPosition;
    public bool gamePaused;
    public float gameTime;
    public GameType gameType;
    bool gameIsOver;
    [Header("Components")]
    public Transform trackerPosition;
    public BasicUnit hero;
    public GameOverManager GOMan;
    public List<Objective> objectives;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Start() {
        // Starting from the tracker's current x keeps the first frame's distance at zero.
        lastPosition = trackerPosition.position.x;
        foreach (Objective obj in objectives) {
            obj.OnObjectiveComplete += CheckObjectives;
            obj.OnObjectiveFailed += CheckObjectives;
        }
        gameIsOver = false;
    }

    /// <summary>
    /// Success needs every objective completed and takes priority over failure; otherwise any
    /// failed objective ends the run as a loss. It runs only from these events, so a level with no
    /// objectives never ends here.
    /// </summary>
    void CheckObjectives() {
        bool isAccomplished = true;
        bool isFailed = false;
        foreach (Objective objective in objectives) {
            if (!objective.isCompleted) {
                isAccomplished = false;
            }
            if (objective.isFailed) {
                isFailed = true;
            }
        }
        if (isAccomplished) {
            GameOver(true);
        } else if (isFailed) {
            GameOver(false);
        }
    }

    public void ReportDamage(float hp) {
    }

    public void ReportKill(float kPoints) {
        kills++;
        killPoints += kPoints;
        // The score added here is replaced by Update's recomputation, which already includes
        // killPoints.
        score += kPoints;
    }

    public void AddCredits(int amount) {
        credits += amount;
    }

    void Update() {
        if (!gameIsOver) {
            // Backward movement lowers distanceRan. With 12.5 units ran and 30 kill points, score
            // is 12.5 * 10 + 30 = 155. Time.deltaTime is 0 while timeScale is 0, so paused time is
            // not counted in gameTime.
            distanceRan += trackerPosition.position.x - lastPosition;
            lastPosition = trackerPosition.position.x;
            score = distanceRan * 10 + killPoints;
            gameTime += Time.deltaTime;
        }
    }

    public void PauseGame(bool isPaused) {
        if (isPaused) {
            Time.timeScale = 0;
            gamePaused = true;
        } else {
            Time.timeScale = 1;
            gamePaused = false;
        }
    }

    public void GameOver(bool success) {
        gameIsOver = true;
        // Rounds once, so the saved high and the displayed score are whole numbers.
        score = Mathf.Round(score);
        GOMan.GameOver(gameType, success);
    }

    public void Restart() {
        SceneChanger.instance.LoadScene(sceneName);
        AdsManager.instance.HideBanner();
    }

    public void MainMenu() {
        SceneChanger.instance.LoadScene("Entrance");
        AdsManager.instance.HideBanner();      
    }

    public void LevelSelect() {
        SceneChanger.instance.LoadScene("Upgrades");
        AdsManager.instance.HideBanner();
    }

    public void Shop() {
        SceneChanger.instance.LoadScene("Upgrades");
        AdsManager.instance.HideBanner();
    }

    public void QuitGame() {
        hero.Die();
    }
}
