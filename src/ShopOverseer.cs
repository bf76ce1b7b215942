/*
 * Runs the upgrades shop scene. It shows credits and the chosen mission, lets the player buy
 * upgrades and equip items through DataCarrier, and starts the selected mission. LoadData redraws
 * every part of the screen and is called again after each purchase, equip, type change or reward.
 * A rewarded video ad grants credits: its event handlers only set flags, and Update acts on them
 * in the next frame by enabling the video button or adding 1000 credits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class ShopOverseer : MonoBehaviour 
{

    public static ShopOverseer instance;
    [Header("Shop Items")]
    public string selectedType;
    public List<ShopItemMaster> itemMasters;
    public List<ShopItem> items;
    public List<EquippedDisplayer> equips;
    public ShopItemDisplayer display;
    [Header("Stats")]
    public Text creditsText;
    public Text missionText;
    [Header("Decor")]
    public Animator decorAnim;
    public PlayerUpgrader upgrader;
    public ParticleSystem upgradeEffect;
    public Transform messageSpawnPoint;
    [Space]
    public AudioSource soundPlayer;
    public AudioClip upgradeSuccessSound;
    public AudioClip upgradeFailedSound;
    [Header("Ads")]
    public CanvasGroup videoButton;
    bool videoReady;
    bool videoRewarded;

    void Awake() 
    {
        if (instance == null) 
        {
            instance = this;
        }
        else 
        {
            Destroy(gameObject);
        }
    }

    void Start() 
    {
        LoadData();
        AdsManager.instance.RequestRewardBasedVideo();
        // Handlers are attached each time the shop starts and detached when it is destroyed.
        AdsManager.instance.rewardBasedVideo.OnAdLoaded += ReadyVideoBtn;
        AdsManager.instance.rewardBasedVideo.OnAdRewarded += AddMoney;
    }

    public void LoadData() 
    {
        creditsText.text = DataCarrier.instance.currencyD["credits"].data.ToString();
        missionText.text = DataStore.instance.selectedScene;

        foreach (ShopItemMaster itemMaster in itemMasters) {
            itemMaster.Setup(selectedType);
        }

        // When several equipped items share a slot's type, the last one in items is shown.
        foreach (ShopItem itm in items) {
            foreach (EquippedDisplayer eq in equips) {
                if (itm.type == eq.itemType && itm.isEquipped) {
                    eq.itemName.text = itm.itemName;
                    eq.itemIcon.sprite = itm.itemIcon;
                }
            }
        }

        display.Refresh();
        upgrader.Setup();
    }

    /// <summary>
    /// UseCurrency deducts and saves only if the balance covers itemPrice. On success the upgrade
    /// goes up one level through AddUpgrade and the screen is redrawn; otherwise a red message and
    /// the failure sound play.
    /// </summary>
    public void BuyItem(string itemName, int itemPrice) 
    {
        if (DataCarrier.instance.UseCurrency("credits", itemPrice)) {
            DataCarrier.instance.AddUpgrade(itemName, 1);
            LoadData();
            upgradeEffect.Play();
            soundPlayer.PlayOneShot(upgradeSuccessSound);
        } else {
            MessageManager.Instance.DisplayMessage(messageSpawnPoint.position, "Not enough credits", Color.red);
            soundPlayer.PlayOneShot(upgradeFailedSound);
        }
    }

    public void LoadItems(string type) 
    {
        selectedType = type;
        LoadData();
    }

    public void EquipItem(string itemSlot, string itemName) 
    {
        DataCarrier.instance.EquipItem(itemSlot, itemName);
        upgradeEffect.Play();
        soundPlayer.PlayOneShot(upgradeSuccessSound);
        LoadData();
    }

    public void StartGame() 
    {
        decorAnim.SetTrigger("exit");
        AdsManager.instance.HideBanner();
        SceneChanger.instance.LoadScene(DataStore.instance.selectedScene);
        // OnAdRewarded is detached before the scene is left. Removing a handler that is not
        // attached does nothing, so OnDestroy's second removal has no effect.
        AdsManager.instance.rewardBasedVideo.OnAdRewarded -= AddMoney;
    }

    void OnDestroy()
    {
        AdsManager.instance.rewardBasedVideo.OnAdLoaded -= ReadyVideoBtn;
        AdsManager.instance.rewardBasedVideo.OnAdRewarded -= AddMoney;
    }

    public void Back() 
    {
        decorAnim.SetTrigger("exit");
        SceneChanger.instance.LoadScene("Entrance");
        AdsManager.instance.rewardBasedVideo.OnAdRewarded -= AddMoney;
    }

    void Update() {
        if (videoReady) {
            ButtonSetup();
            videoReady = false;
        }
        if (videoRewarded) {
            DataCarrier.instance.AddCurrency("credits", 1000);
            LoadData();
            videoRewarded = false;
        }

        // The Escape key, also raised by the Android back button, leaves for the Entrance scene.
        if (Input.GetKeyDown (KeyCode.Escape))
        {
            Back();
        }
    }

    void ReadyVideoBtn(object sender, System.EventArgs e) {
        videoReady = true;
    }

    void ButtonSetup() {
        videoButton.alpha = 1;
        videoButton.interactable = true;
    }

    public void AddMoney(object sender, Reward rwd)
    {
        videoRewarded = true;
    }

    public void ShowVideo() {
        // The button stays hidden and disabled until the next OnAdLoaded sets videoReady.
        videoButton.alpha = 0;
        videoButton.interactable = false;
        AdsManager.instance.ShowVideo();
    }
}
