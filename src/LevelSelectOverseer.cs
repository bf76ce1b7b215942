/*
 * Drives the level-select screen: each LevelSelector is set up from the saved progress value
 * stored under its name. Choosing a mission records it in DataStore and opens the Upgrades scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectOverseer : MonoBehaviour {
    public static LevelSelectOverseer instance;
    public List<LevelSelector> levels;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Start() {
        Setup();
        AdsManager.instance.ShowBanner();
    }

    public void Setup() {
        foreach (LevelSelector selector in levels) {
            // selector.name must be a key in progressD, or the lookup throws.
            selector.Setup(DataCarrier.instance.progressD[selector.name].data);
        }
    }

    public void MainMenu() {
        SceneChanger.instance.LoadScene("Entrance");
        AdsManager.instance.HideBanner();
    }

    public void SetMission(string missionName) {
        DataStore.instance.selectedScene = missionName;
        SceneChanger.instance.LoadScene("Upgrades");
         AdsManager.instance.HideBanner();
    }
}
