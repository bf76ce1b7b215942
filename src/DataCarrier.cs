/*
 * Holds the player's saved progress and mirrors it to PlayerPrefs: named entries in five lists
 * (currencies, equipped items, mission progress, upgrades and highs) plus three counters. Awake
 * keeps the single surviving instance across scenes, snapshots the inspector values, loads stored
 * values over them and then indexes each list by name. Each index is a dictionary that shares the
 * same entry objects. Every mutator finds its entry by name, changes it in place and calls
 * SaveData, which writes every entry and counter at once. WipeData clears storage and returns
 * everything to the snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DataCarrier : MonoBehaviour {
    public static DataCarrier instance;
    public List<IntNamedData> currencies;
    public List<StringNamedData> equippedItems;
    public List<IntNamedData> missionProgress;
    public List<IntNamedData> upgrades;
    public List<IntNamedData> highs;
    /// <summary>
    /// Each dictionary maps an entry's name to the same object held in its list, so a change made
    /// through a list lookup is visible here too.
    /// </summary>
    public Dictionary<string, IntNamedData> currencyD = new Dictionary<string, IntNamedData>();
    public Dictionary<string, StringNamedData> equippedD = new Dictionary<string, StringNamedData>();
    public Dictionary<string, IntNamedData> progressD = new Dictionary<string, IntNamedData>();
    public Dictionary<string, IntNamedData> upgradesD = new Dictionary<string, IntNamedData>();
    public Dictionary<string, IntNamedData> highsD = new Dictionary<string, IntNamedData>();
    public int gamesPlayed;
    public int rated;
    public bool tutorialPlayed;
    // Puts back the serialized defaults, kept before the first load, for WipeData.
    private List<System.Action> defaults = new List<System.Action>();

    /// <summary>
    /// The order matters: KeepDefaults must run before LoadData or it would keep stored values
    /// instead of the inspector ones, and DictionarySetup runs last. A second copy arriving with a
    /// new scene destroys itself, so the first instance and its loaded data stay in use.
    /// </summary>
    void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
            KeepDefaults();
            LoadData();
            DictionarySetup();
        } else {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated name, so names must be unique within each list. A second
    /// call would also throw, since the dictionaries are never cleared.
    /// </summary>
    public void DictionarySetup() {
        foreach (IntNamedData data in currencies) {
            currencyD.Add(data.name, data);
        }
        foreach (StringNamedData data in equippedItems) {
            equippedD.Add(data.name, data);
        }
        foreach (IntNamedData data in missionProgress) {
            progressD.Add(data.name, data);
        }
        foreach (IntNamedData data in upgrades) {
            upgradesD.Add(data.name, data);
        }
        foreach (IntNamedData data in highs) {
            highsD.Add(data.name, data);
        }
    }

    /// <summary>
    /// Each closure captures one entry and a copy of its value at this moment, so running it later
    /// restores that value even after loads and edits.
    /// </summary>
    void KeepDefaults() {
        foreach (IntNamedData data in currencies.Concat(missionProgress).Concat(highs).Concat(upgrades)) {
            int value = data.data;
            defaults.Add(() => data.data = value);
        }
        foreach (StringNamedData data in equippedItems) {
            string value = data.data;
            defaults.Add(() => data.data = value);
        }
    }

    /// <summary>
    /// GetInt and GetString fall back to the entry's current value when its key is absent, so on a
    /// first run the inspector values stay. Entries are stored under their own names beside the
    /// fixed keys games, rated and tutorial, so an entry with one of those names would share that
    /// stored value.
    /// </summary>
    public void LoadData() {
        gamesPlayed = PlayerPrefs.GetInt("games", 0);
        rated = PlayerPrefs.GetInt("rated", 0);
        tutorialPlayed = PlayerPrefs.GetInt("tutorial", 0) == 1;
        foreach (IntNamedData data in currencies) {
            data.data = PlayerPrefs.GetInt(data.name, data.data);
        }
        foreach (StringNamedData data in equippedItems) {
            data.data = PlayerPrefs.GetString(data.name, data.data);
        }
        foreach (IntNamedData data in missionProgress) {
            data.data = PlayerPrefs.GetInt(data.name, data.data);
        }
        foreach (IntNamedData data in highs) {
            data.data = PlayerPrefs.GetInt(data.name, data.data);
        }
        foreach (IntNamedData data in upgrades) {
            data.data = PlayerPrefs.GetInt(data.name, data.data);
        }
    }

    /// <summary>
    /// Writes all entries, not only the changed one, then flushes them with Save.
    /// </summary>
    public void SaveData() {
        PlayerPrefs.SetInt("games", gamesPlayed);
        PlayerPrefs.SetInt("rated", rated);
        PlayerPrefs.SetInt("tutorial", tutorialPlayed ? 1 : 0);
        foreach (IntNamedData data in currencies) {
            PlayerPrefs.SetInt(data.name, data.data);
        }
        foreach (StringNamedData data in equippedItems) {
            PlayerPrefs.SetString(data.name, data.data);
        }
        foreach (IntNamedData data in missionProgress) {
            PlayerPrefs.SetInt(data.name, data.data);
        }
        foreach (IntNamedData data in highs) {
            PlayerPrefs.SetInt(data.name, data.data);
        }
        foreach (IntNamedData data in upgrades) {
            PlayerPrefs.SetInt(data.name, data.data);
        }
        PlayerPrefs.Save();
    }

    public void SetMission(string missionName, int missionLevel) {
        // A name not in the list makes Find return null, and setting data then throws; the same
        // holds for the other name lookups below.
        missionProgress.Find(f => f.name == missionName).data = missionLevel;
        SaveData();
    }

    /// <summary>
    /// Compares the float against the stored int and truncates when storing. A new score of 130
    /// against a stored 120 saves 130 and returns true, while an equal score returns false and
    /// writes nothing.
    /// </summary>
    public bool SetHigh(string highName, float newHigh) {
        IntNamedData data = highs.Find(f => f.name == highName);
        if (newHigh > data.data) {
            data.data = (int)newHigh;
            SaveData();
            return true;
        }
        return false;
    }

    public void AddHigh(string highName, float addedHigh) {
        highs.Find(f => f.name == highName).data += (int)addedHigh;
        SaveData();
    }

    public void AddCurrency(string currencyName, int amount) {
        currencies.Find(f => f.name == currencyName).data += amount;
        SaveData();
    }

    /// <summary>
    /// Deducts only when the balance covers the amount. With 50 credits, an amount of 50 leaves 0
    /// and returns true, while 51 changes nothing, skips saving and returns false.
    /// </summary>
    public bool UseCurrency(string currencyName, int amount) {
        IntNamedData data = currencies.Find(f => f.name == currencyName);
        if (data.data >= amount) {
            data.data -= amount;
            SaveData();
            return true;
        }
        return false;
    }

    public void EquipItem(string equipSlot, string itemName) {
        equippedItems.Find(f => f.name == equipSlot).data = itemName;
        SaveData();
    }

    public void AddUpgrade(string upgradeName, int upgradeAmount) {
        // With data 4, limit 5 and amount 3 the result is Mathf.Min(7, 5) = 5. At or above the
        // limit data is left alone, but SaveData still runs.
        IntNamedData data = upgrades.Find(f => f.name == upgradeName);
        // An amount above 1 stops at dataLimit.
        if (data.data < data.dataLimit) {
            data.data = Mathf.Min(data.data + upgradeAmount, data.dataLimit);
        }
        SaveData();
    }

    /// <summary>
    /// Returns true exactly once: on the call that brings gamesPlayed to 5 or more while rated is
    /// still 0. That call sets rated to 1, so every later call returns false.
    /// </summary>
    public bool AddGame() {
        gamesPlayed++;
        if (gamesPlayed >= 5 && rated == 0) {
            rated = 1;
            SaveData();
            return true;
        }
        SaveData();
        return false;
    }

    public void PlayTutorial() {
        tutorialPlayed = true;
        SaveData();
    }

    /// <summary>
    /// DeleteAll also removes the games, rated and tutorial keys, so LoadData sets those counters
    /// back to 0 and false. Nothing is written back until the next SaveData.
    /// </summary>
    public void WipeData() {
        // LoadData uses the current data as its defaults, so the kept defaults are put back first.
        PlayerPrefs.DeleteAll();
        defaults.ForEach(reset => reset());
        LoadData();
    }
}
