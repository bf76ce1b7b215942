/*
 * Updates the HUD every frame from PrimaryOverseer: the score in endless games, objective progress
 * in missions, and game time and credits in both. The objective description is set once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDataDisplayer : MonoBehaviour
{
    public Text scoreText;
    public Text timeText;
    public Text creditsText;

    public BasicUnit player;
    public Image powerIcon;

    public Sprite blastPowerIcon;
    public Sprite phoenixPowerIcon;
    public Sprite pyrocalypsePowerIcon;

    public Objective primaryObjective;
    public Text objectiveDesc;


    private PrimaryOverseer overseer;

    void Start()
    {
        // The overseer is cached only here; if none exists at Start, Update never changes the HUD.
        if (PrimaryOverseer.instance != null)
            overseer = PrimaryOverseer.instance;
        else
            Debug.LogWarning("Primary overseer not present");

        if (player == null)
            player = GameObject.Find("Player").GetComponent<BasicUnit>();
        else
            Debug.LogWarning("Cannot find Player");

        if (primaryObjective != null)
            objectiveDesc.text = primaryObjective.GetObjectiveString();
    }

    void Update()
    {
        if (overseer != null)
        {
            if (overseer.gameType == GameType.Endless)
            {
                // Format "0" rounds to a whole number, so 12.6 shows as 13.
                scoreText.text = overseer.score.ToString("0"); //To the nearest number
            }

            if (overseer.gameType == GameType.Mission)
            {
                if (primaryObjective != null)
                    scoreText.text = primaryObjective.GetCompletionString();
            }

            timeText.text = FloatToTimeString.Convert(overseer.gameTime);
            creditsText.text = overseer.credits.ToString();
        }
    }
}
