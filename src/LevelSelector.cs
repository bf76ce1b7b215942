/*
 * Shows a mission button's lock state from a status code and passes the chosen mission name to
 * LevelSelectOverseer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour
{
    public string missionName;
    public Button selectButton;
    public Image lockImage;

    public Sprite lockedSprite;
    public Sprite unlockedSprite;
    public Sprite completedSprite;

    /// <summary>
    /// Status 0 disables the button; 1 and 2 enable it with different sprites; any other value
    /// leaves the sprite and button unchanged.
    /// </summary>
    public void Setup(int status)
    {
        if (status == 0) //Locked
        {
            lockImage.sprite = lockedSprite;
            selectButton.interactable = false;
        }

        if (status == 1) //Unlocked
        {
            lockImage.sprite = unlockedSprite;
            selectButton.interactable = true;
        }

        if (status == 2) //Completed
        {
            lockImage.sprite = completedSprite;
            selectButton.interactable = true;
        }
    }

    public void SelectMission()
    {
        LevelSelectOverseer.instance.SetMission(missionName);
    }
}
