/*
 * Builds every scene's objects in code and registers a builder delegate per scene name with
 * Engine, which calls it when that scene loads. Register must run first, since it also sets the
 * layer table that the layer numbers and masks below depend on. Small helpers create RectTransform
 * objects and attach components whose fields are set in a callback before the component is
 * returned. The four run scenes share one Run builder that assembles the overseer, hero, level
 * generator, HUD, pause and game-over panels, then passes a RunParts record to a per-scene extras
 * action that adds objectives or trims the tile lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as the editor's scenes would hold it: objects, their scripts and
/// field values, and the methods that each Button calls. Art is blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The layer numbers used below (8 ground, 9 platform, 10 player, 11 enemy) are positions
        // in this array, so the blank entries keep those names at those indexes.
        Engine.layers = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Platform", "Player", "Enemy" };
        // Host.Boot calls Register before Engine.Start("Entrance"), so this builder makes the
        // first scene.
        Engine.RegisterScene("Entrance", Entrance);
        Engine.RegisterScene("Upgrades", Upgrades);
        // Run's arguments are scene name, game type, next scene, first-completion bonus and
        // extras: Mission1 leads to Mission2 with a 500 bonus, Mission2 has no next scene and an
        // 800 bonus, and Endless and Tutorial get 0.
        Engine.RegisterScene("Endless", () => Run("Endless", GameType.Endless, null, 0, null));
        Engine.RegisterScene("Mission1", () => Run("Mission1", GameType.Story, "Mission2", 500, Mission1));
        Engine.RegisterScene("Mission2", () => Run("Mission2", GameType.Story, null, 800, Mission2));
        Engine.RegisterScene("Tutorial", () => Run("Tutorial", GameType.Story, null, 0, Tutorial));
    }

    // Building blocks

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, int layer = 0)
    {
        // Every object gets a RectTransform, which lets Block cast its transform and Bar use its
        // own transform as the display container.
        var g = new GameObject(name, typeof(RectTransform)) { layer = layer };
        // The parent is set before localPosition, so x and y are relative to the parent; with no
        // parent they are world coordinates.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        // The callback runs right after AddComponent and before the component is returned, so
        // callers wire fields here and can also capture other locals.
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// The object's name and its text are separate; Host.Screen prints them as "name: text".
    /// </summary>
    static Text Label(string name, string text, GameObject parent = null) => Add<Text>(Obj(name, parent), t => t.text = text);

    /// <summary>A button that shows its name and calls onClick when pressed.</summary>
    static Button Btn(string name, Action onClick, GameObject parent = null, bool showName = true)
    {
        // With showName the button's own object carries a Text of its name, so Screen lists it.
        // Without it the object stays bare so a caller can add its own Text there, as the Buy and
        // Upgrade buttons do for their prices. Host's click command finds buttons by object name.
        GameObject g = showName ? Label(name, name, parent).gameObject : Obj(name, parent);
        return Add<Button>(g, b => b.onClick.AddListener(onClick));
    }

    static GameObject Hidden(GameObject g)
    {
        // The object is deactivated before it is returned, so panels built this way start hidden.
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// A placeholder with only a name; Screen prints it in brackets after an enabled Image that
    /// shows it.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Creates Body then Head child renderers, the same order as the Body and Head sprites in each
    /// of the data store's sprite sets.
    /// </summary>
    static List<SpriteRenderer> HeroSprites(GameObject hero) =>
        new[] { "Body", "Head" }.Select(part => Add<SpriteRenderer>(Obj(part, hero))).ToList();

    /// <summary>A bar block: an Image that the bar fills, pointed at by its TargetImage.</summary>
    static GameObject Block()
    {
        // The block is a 20 by 10 prefab whose TargetImage points at its own Image; Screen prints
        // each TargetImage's fillAmount under the bar's container.
        GameObject block = Engine.Prefab(Obj("Bar block"));
        ((RectTransform)block.transform).sizeDelta = new Vector2(20, 10);
        Image image = Add<Image>(block);
        Add<TargetImage>(block, t => t.target = image);
        return block;
    }

    /// <summary>
    /// The bar's own transform is the display container, so blocks go under the bar object. The
    /// calls below pair 25 per block with the hero's 100 hp, 10 with 50 energy, and 1 with the
    /// upgrade line.
    /// </summary>
    static ObjectBarDisplay Bar(string name, GameObject parent, GameObject link, float amountPerBlock) =>
        Add<ObjectBarDisplay>(Obj(name, parent), b =>
        {
            b.linkObject = link;
            b.displayBlock = Block();
            b.displayContainer = (RectTransform)b.transform;
            b.amountPerBlock = amountPerBlock;
            b.containerWidth = 100;
            b.stretchBlock = true;
        });

    static MessageManager Messages()
    {
        // The floating-text prefab carries both its Text and a MessageRemover pointing at it.
        // Upgrades and every run call Messages once each.
        GameObject text = Engine.Prefab(Obj("Floating text"));
        Text t = Add<Text>(text);
        Add<MessageRemover>(text, r => { r.text = t; r.moveUpRate = 50; r.alphaRate = 2; });
        GameObject g = Obj("Messages");
        // The Canvas is added to the same object as the MessageManager and handed to it as its
        // messageCanvas.
        return Add<MessageManager>(g, m => { m.messageCanvas = Add<Canvas>(g); m.textDisplay = text; });
    }

    /// <summary>
    /// Each fade drives one CanvasGroup from alpha 0 to 1 over time seconds; startNext is passed
    /// through as given, 0.25 for the title and 0 elsewhere.
    /// </summary>
    static MenuSequence Fade(CanvasGroup group, float time, float startNext) =>
        new MenuSequence { cGroups = new List<CanvasGroup> { group }, startAlpha = 0, endAlpha = 1, time = time, startNext = startNext };

    /// <summary>
    /// Every sequencer gets the same 0.05 fade step; the params array becomes its list in argument
    /// order.
    /// </summary>
    static MenuSequenceDisplayer Sequencer(GameObject host, params MenuSequence[] sequences) =>
        Add<MenuSequenceDisplayer>(host, s => { s.sequences = sequences.ToList(); s.fadeStep = 0.05f; });

    /// <summary>
    /// The limit defaults to 0; ownership flags below use 1 and stat levels use 5.
    /// </summary>
    static IntNamedData Int(string name, int data, int limit = 0) => new IntNamedData { name = name, data = data, dataLimit = limit };

    /// <summary>
    /// Item prices are single numbers; each stat series has six numbers against the five levels set
    /// as maxLevel in Item.
    /// </summary>
    static IntSeriesData Prices(string name, params int[] numbers) => new IntSeriesData { seriesName = name, numbers = numbers.ToList() };

    // Entrance: the persistent objects and the main menu

    static void Entrance()
    {
        // Starting save data: 500 credits, light armor and black rope equipped and owned, Mission1
        // progress 1 and Mission2 0. The codes dead1 to dead3 and the rope names match the shop's
        // item codes, and the hp and dmg names match the stat code names Item builds.
        Add<DataCarrier>(Obj("Data carrier"), d =>
        {
            d.currencies = new List<IntNamedData> { Int("credits", 500) };
            d.equippedItems = new List<StringNamedData> { new StringNamedData { name = "armor", data = "dead1" }, new StringNamedData { name = "weapon", data = "blackrope" } };
            d.missionProgress = new List<IntNamedData> { Int("Mission1", 1), Int("Mission2", 0) };
            d.upgrades = new List<IntNamedData> { Int("dead1", 1, 1), Int("dead2", 0, 1), Int("dead3", 0, 1), Int("blackrope", 1, 1), Int("greyrope", 0, 1), Int("redrope", 0, 1) }
                .Concat(new[] { "dead1hp", "dead2hp", "dead3hp", "blackropedmg", "greyropedmg", "redropedmg" }.Select(s => Int(s, 0, 5))).ToList();
            d.highs = new List<IntNamedData> { Int("endless", 0) };
        });
        Add<DataStore>(Obj("Data store"), d =>
        {
            // Endless is the selected scene until something changes it.
            d.selectedScene = "Endless";
            // Only the three armors have sprite sets, each holding a Body and a Head placeholder.
            d.visualUpgrades = new[] { "dead1", "dead2", "dead3" }
                .Select(set => new SpriteSetData { setName = set, sprites = new List<Sprite> { Art("Body"), Art("Head") } }).ToList();
            // Item prices follow the upgrade names: the owned starter items cost 0, the others
            // 300, 800, 250 and 600.
            d.priceList = new List<IntSeriesData> { Prices("dead1", 0), Prices("dead2", 300), Prices("dead3", 800), Prices("blackrope", 0), Prices("greyrope", 250), Prices("redrope", 600) };
            foreach (string stat in new[] { "dead1hp", "dead2hp", "dead3hp", "blackropedmg", "greyropedmg", "redropedmg" })
                d.priceList.Add(Prices(stat, 100, 150, 200, 250, 300, 0));
        });
        Add<SceneChanger>(Obj("Scene changer"));
        Add<AdsManager>(Obj("Ads manager"));

        GameObject menu = Obj("Menu");
        // The overseer is created before the buttons because each Btn binds one of its instance
        // methods.
        EntranceOverseer overseer = Add<EntranceOverseer>(menu, e => e.decorAnim = Add<Animator>(Obj("Menu decor", menu)));
        GameObject title = Obj("Title group", menu);
        Label("Title", "Main menu", title);
        GameObject buttons = Obj("Buttons", menu);
        Btn("Play", overseer.LevelSelect, buttons);
        Btn("Tutorial", overseer.Tutorial, buttons);
        Btn("Rate", overseer.RateUs, buttons);
        Btn("More games", overseer.MoreGames, buttons);
        Btn("Privacy", overseer.PrivacyPolicy, buttons);
        // The title fades in first and the buttons second. Each CanvasGroup sits on its group
        // object, so Screen's alpha suffix applies to every Text beneath it.
        Sequencer(menu, Fade(Add<CanvasGroup>(title), 0.5f, 0.25f), Fade(Add<CanvasGroup>(buttons), 0.5f, 0)).startOnStart = true;
        GameObject splash = Obj("Splash", menu);
        // The splash fades its own CanvasGroup after waiting 1 second, over 0.5 seconds.
        Add<AutoFader>(splash, f => { f.grp = Add<CanvasGroup>(splash); f.waitTime = 1; f.dissapearTime = 0.5f; });

        GameObject hero = Obj("Menu hero");
        Add<MenuAnimation>(hero, m =>
        {
            m.anim = Add<Animator>(hero);
            // With an empty action list, Ability.Use performs nothing, but still starts its 1
            // second cooldown and returns true, since there is no resource to check.
            m.shoot = Add<Ability>(hero, a => { a.actions = new List<AbilityAction>(); a.cooldown = 1; });
            // setupStats is false here and in the shop preview, but left unset on the hero in
            // runs.
            m.upgrade = Add<PlayerUpgrader>(hero, u => { u.mainSprites = HeroSprites(hero); u.setupStats = false; });
        });
    }

    // Upgrades: the shop and the level select

    static ShopItem Item(GameObject parent, string type, string name, string code, string desc, string stat, string unit, float baseStat, float perLevel) =>
        Add<ShopItem>(Obj(name, parent), i =>
        {
            i.type = type;
            i.itemName = name;
            i.itemCodeName = code;
            // The icon sprite is named after the code, so an Image showing it prints as [dead1],
            // [greyrope] and so on.
            i.itemIcon = Art(code);
            i.desc = desc;
            // The stat code joins the item code and its type: armor dead2 gives dead2hp, and
            // weapon greyrope gives greyropedmg, matching the DataCarrier upgrade names and the
            // price lists.
            i.stats = new List<ItemStat> { new ItemStat { name = stat, codeName = code + (type == "armor" ? "hp" : "dmg"), icon = Art(stat), baseStat = baseStat, statPerLevel = perLevel, statUnit = unit, maxLevel = 5 } };
        });

    static void Upgrades()
    {
        GameObject shopObject = Obj("Shop");
        ShopOverseer shop = Add<ShopOverseer>(shopObject);
        GameObject items = Obj("Items", shopObject);
        // Armors give 50, 100 and 150 HP at base, adding 10, 10 and 20 per level; ropes give 10,
        // 15 and 20 DMG, adding 1 per level.
        var armors = new[] { Item(items, "armor", "Light armor", "dead1", "Quick and thin.", "Health", "HP", 50, 10),
            Item(items, "armor", "Plated armor", "dead2", "Takes a beating.", "Health", "HP", 100, 10),
            Item(items, "armor", "Heavy armor", "dead3", "Hardly dents.", "Health", "HP", 150, 20) };
        var ropes = new[] { Item(items, "weapon", "Black rope", "blackrope", "Plain and sturdy.", "Damage", "DMG", 10, 1),
            Item(items, "weapon", "Grey rope", "greyrope", "Hits harder.", "Damage", "DMG", 15, 1),
            Item(items, "weapon", "Red rope", "redrope", "Hits hardest.", "Damage", "DMG", 20, 1) };

        GameObject page = Obj("Item page", shopObject);
        // The display and upgrade line exist before the Buy and Upgrade buttons because those
        // buttons bind their BuyItem methods.
        ShopItemDisplayer display = Add<ShopItemDisplayer>(page);
        GameObject line = Obj("Upgrade line", page);
        ShopUpgradeLine upgrade = Add<ShopUpgradeLine>(line);
        // Both buttons hide their names because priceText and upgradeCost are added as Texts on
        // these same objects, so Screen shows "Buy: price".
        Button buy = Btn("Buy", display.BuyItem, page, false);
        Button upgradeButton = Btn("Upgrade", upgrade.BuyItem, line, false);
        display.itemNameText = Label("Item name", "", page);
        display.descText = Label("Item description", "", page);
        // A single upgrade line is enough, since Item gives every item exactly one stat.
        display.stats = new List<ShopUpgradeLine> { upgrade };
        display.unlockText = Label("Unlock text", "", page);
        display.priceText = Add<Text>(buy.gameObject);
        display.priceIcon = Obj("Price icon", page);
        display.equipButton = buy;
        // The page starts on Light armor, matching selectedType "armor" below.
        display.displayedItem = armors[0];
        upgrade.statIcon = Add<Image>(Obj("Stat icon", line));
        upgrade.statName = Label("Stat name", "", line);
        upgrade.statAmount = Label("Stat amount", "", line);
        // The level bar links to its own line at 1 per block.
        upgrade.statBar = Bar("Level bar", line, line, 1);
        upgrade.upgradeCost = Add<Text>(upgradeButton.gameObject);
        upgrade.creditsIcon = Obj("Cost icon", line);
        upgrade.upgradeButton = upgradeButton;

        // Each slot shows one item of the chosen type; the type tabs switch between them.
        shop.itemMasters = Enumerable.Range(0, 3).Select(i =>
        {
            // Slot i holds armors[i] and ropes[i], so "Item 2" holds Plated armor and Grey rope.
            // Its unnamed Button calls DisplayItem, and "click Item 2" finds it by object name.
            GameObject slot = Obj("Item " + (i + 1), shopObject);
            ShopItemMaster master = Add<ShopItemMaster>(slot, m => { m.items = new List<ShopItem> { armors[i], ropes[i] }; m.display = display; });
            master.nameText = Add<Text>(slot);
            master.iconImage = Add<Image>(Obj("Item " + (i + 1) + " icon", slot));
            Add<Button>(slot).onClick.AddListener(master.DisplayItem);
            return master;
        }).ToList();
        // The full item list holds armors first, then ropes.
        shop.items = armors.Concat(ropes).ToList();
        // One equipped display per type, with names and icons labeled "Equipped armor" and
        // "Equipped weapon".
        shop.equips = new[] { "armor", "weapon" }.Select(type => new EquippedDisplayer
        {
            itemType = type,
            itemName = Label("Equipped " + type, "", shopObject),
            itemIcon = Add<Image>(Obj("Equipped " + type + " icon", shopObject))
        }).ToList();
        shop.display = display;
        shop.selectedType = "armor";
        shop.creditsText = Label("Credits", "", shopObject);
        shop.missionText = Label("Mission", "", shopObject);
        shop.decorAnim = Add<Animator>(Obj("Shop decor", shopObject));
        GameObject preview = Obj("Preview hero", shopObject);
        shop.upgrader = Add<PlayerUpgrader>(preview, u => { u.mainSprites = HeroSprites(preview); u.setupStats = false; });
        shop.upgradeEffect = Add<ParticleSystem>(Obj("Upgrade effect", shopObject));
        // Floating messages spawn 2 units above the shop's origin.
        shop.messageSpawnPoint = Obj("Message spawn point", shopObject, 0, 2).transform;
        shop.soundPlayer = Add<AudioSource>(shopObject);
        shop.upgradeSuccessSound = new AudioClip { name = "Upgrade success" };
        shop.upgradeFailedSound = new AudioClip { name = "Upgrade failed" };
        // The tab strings must match the type strings given to Item.
        Btn("Armor", () => shop.LoadItems("armor"), shopObject);
        Btn("Weapons", () => shop.LoadItems("weapon"), shopObject);
        Button video = Btn("Video", shop.ShowVideo, shopObject);
        // The video button starts invisible and not interactable; Host's click invokes onClick
        // only when the Button is enabled and IsInteractable returns true.
        shop.videoButton = Add<CanvasGroup>(video.gameObject, g => { g.alpha = 0; g.interactable = false; });
        Btn("Start", shop.StartGame, shopObject);
        Btn("Back", shop.Back, shopObject);
        Messages();

        // The level select lives in the same scene as the shop, under its own root object.
        GameObject levels = Obj("Level select");
        LevelSelectOverseer select = Add<LevelSelectOverseer>(levels);
        // The three state sprites are shared by every selector; each selector shows one through
        // its lock Image.
        Sprite locked = Art("Locked"), unlocked = Art("Unlocked"), completed = Art("Completed");
        select.levels = new[] { "Mission1", "Mission2" }.Select(mission =>
        {
            // Each selector's object is named after its mission, so "click Mission1" finds its
            // Button.
            GameObject g = Obj(mission, levels);
            LevelSelector s = Add<LevelSelector>(g, l =>
            {
                l.missionName = mission;
                l.lockImage = Add<Image>(Obj(mission + " lock", g));
                l.lockedSprite = locked;
                l.unlockedSprite = unlocked;
                l.completedSprite = completed;
            });
            Add<Text>(g, t => t.text = mission);
            // The Button is added after the selector exists because its listener binds
            // s.SelectMission.
            s.selectButton = Add<Button>(g, b => b.onClick.AddListener(s.SelectMission));
            return s;
        }).ToList();
        Btn("Main menu", select.MainMenu, levels);
    }

    // Runs: one builder, with each scene's own parts added by extras

    class RunParts
    {
        /// <summary>
        /// Run fills every field before extras see it: missions add to the overseer's objectives
        /// and the HUD, and the tutorial trims the builder and takes over the touch, pause and
        /// controller.
        /// </summary>
        public PrimaryOverseer overseer;
        public BasicUnit hero;
        public PlayerUnitController controller;
        public UIDataDisplayer hud;
        public Button touch, pause;
        public EnvironmentBuilder builder;
    }

    static BasicUnit Unit(string name, GameObject parent, float x, float hp, Affinity affinity, int layer, out Locomotor motor)
    {
        // The unit starts at local (x, 0) on the given layer, with hp and maxHp equal.
        GameObject g = Obj(name, parent, x, 0, layer);
        BasicUnit unit = Add<BasicUnit>(g, u => { u.hp = hp; u.maxHp = hp; u.affinity = affinity; });
        Add<Rigidbody2D>(g);
        // A box 1 tall with offset 0.5 spans y 0 to 1 from the origin, so the unit's position
        // marks its feet.
        BoxCollider2D box = Add<BoxCollider2D>(g, c => { c.size = new Vector2(0.8f, 1); c.offset = new Vector2(0, 0.5f); });
        // The feet checker's mask covers the Ground and Platform layers, 8 and 9 in Engine.layers.
        GroundChecker checker = Add<GroundChecker>(Obj("Feet", g), c => { c.groundLayers = LayerMask.GetMask("Ground", "Platform"); c.platformLayer = "Platform"; });
        // The motor is returned through out so each caller can tune speeds and direction.
        motor = Add<Locomotor>(g, m => { m.user = unit; m.grndChk = checker; m.groundCollider = box; });
        return unit;
    }

    static GameObject Pickup<T>(string name, Action<T> set) where T : MonoBehaviour, new()
    {
        GameObject g = Engine.Prefab(Obj(name));
        // A 0.5 square trigger whose bottom edge sits at the pickup's origin.
        Add<BoxCollider2D>(g, c => { c.isTrigger = true; c.size = new Vector2(0.5f, 0.5f); c.offset = new Vector2(0, 0.5f); });
        Add<T>(g, set);
        return g;
    }

    static BasicUnit Enemy(string name, GameObject parent, float x, float hp, GameObject[] drops, GameObject effect)
    {
        // Enemies sit on layer 11, move left and are capped at speed 2.
        BasicUnit unit = Unit(name, parent, x, hp, Affinity.Enemy, 11, out Locomotor motor);
        GameObject g = unit.gameObject;
        motor.moveDir = new Vector2(-1, 0);
        motor.moveSpd = 3;
        motor.maxSpd = 2;
        motor.fwdSpdAmp = 1;
        // The weapon stops the enemy, strikes where it stands and hops it back.
        GameObject weapon = Obj("Weapon", g);
        // Ability.Use performs actions in list order, so each strike stops, damages, then hops;
        // with no resource, only the 1 second cooldown limits it.
        StopAction stop = Add<StopAction>(weapon);
        DamageAction hit = Add<DamageAction>(weapon, d => { d.user = unit; d.damage = 10; d.radius = 1.5f; });
        RocketBoostAction hop = Add<RocketBoostAction>(weapon, r => r.boostForce = new Vector2(2, 3));
        Add<EnemyAI>(g, ai =>
        {
            ai.user = unit;
            ai.movement = motor;
            // The weapon range equals the 1.5 damage radius.
            ai.weaponRange = 1.5f;
            ai.moveRange = 8;
            ai.weapon = Add<Ability>(weapon, a => { a.actions = new List<AbilityAction> { stop, hit, hop }; a.cooldown = 1; });
        });
        Add<Ropeable>(g);
        Add<PullResistor>(g, p => p.speedBound = new Vector2(3, 6));
        Add<AddScoreOnDeath>(g, a => a.scoreAmount = 50);
        // Every drop has chance 100 and allDrop is set; the boss passes an empty array and so has
        // no drops.
        Add<DropItemOnDeath>(g, d => { d.allDrop = true; d.droppableItems = drops.Select(item => new DropChances { chance = 100, droppedItem = item }).ToList(); });
        // The shockwave prefab is the removal effect; the boss passes null.
        Add<RemoveOnDeath>(g, r => { r.deathDelay = 0.5f; r.removalEffect = effect; });
        return unit;
    }

    static TileSpawnInfo Tile(string name, int amount, Action<GameObject> fill, float delay = 0)
    {
        GameObject tile = Engine.Prefab(Obj(name));
        // The length of 12 matches the ground collider's width.
        Add<WorldTile>(tile, t => t.length = 12);
        // The ground is 12 by 1 with offset (6, -0.5), spanning x 0 to 12 and y -1 to 0, so the
        // tile starts at its origin and its top is at y 0. Layer 8 is Ground.
        Add<BoxCollider2D>(Obj("Ground", tile, 0, 0, 8), c => { c.size = new Vector2(12, 1); c.offset = new Vector2(6, -0.5f); });
        fill?.Invoke(tile);
        return new TileSpawnInfo { spawnedGround = tile, spawnAmount = amount, spawnDelay = delay };
    }

    static void Run(string scene, GameType type, string next, int bonus, Action<RunParts> extras)
    {
        var parts = new RunParts();
        // The overseer comes first because later buttons bind its methods and extras fill its
        // objectives list.
        PrimaryOverseer overseer = parts.overseer = Add<PrimaryOverseer>(Obj("Overseer"), o =>
        {
            o.sceneName = scene;
            o.nextScene = next;
            o.firstCompletionBonus = bonus;
            o.gameType = type;
            o.objectives = new List<Objective>();
        });

        // The hero uses layer 10 and 100 hp. Unit places it at (0, 0), and the next lines move it
        // to world (0, 1).
        BasicUnit hero = parts.hero = Unit("Player", null, 0, 100, Affinity.Player, 10, out Locomotor motor);
        GameObject player = hero.gameObject;
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1);
        motor.moveDir = new Vector2(1, 0);
        motor.moveSpd = 20;
        motor.fwdSpdAmp = 1.5f;
        motor.backSpdAmp = 1;
        motor.maxSpd = 6;
        motor.jumpDir = new Vector2(0, 1);
        motor.jumpPwr = 7;
        // jumpMaxCount 2 allows a second jump; jumpCd and phase settings are passed through
        // unchanged.
        motor.jumpMaxCount = 2;
        motor.zeroVerticalOnJump = true;
        motor.jumpCd = 0.5f;
        motor.phaseTime = 0.4f;
        motor.phaseForce = new Vector2(0, -3);
        motor.autoStop = true;
        motor.stopTime = 0.2f;
        motor.stoppingPower = 2;
        motor.maxSpeedClamp = true;
        GameObject energy = Obj("Energy", player);
        // Both ropes draw on this 50-point pool at 10 per throw, so a full pool pays for five
        // throws before regeneration.
        UnitResource resource = Add<UnitResource>(energy, r => { r.resourceName = "energy"; r.amount = 50; r.maxAmount = 50; });
        Add<ResourceRegeneration>(energy, r => r.regenRate = 5);
        var ropes = new[] { "Rope 1", "Rope 2" }.Select(name =>
        {
            GameObject rope = Obj(name, player);
            Add<LineRenderer>(rope);
            DamageAction strike = Add<DamageAction>(rope, d => { d.user = hero; d.damage = 10; d.radius = 0.5f; });
            RopeAction action = Add<RopeAction>(rope, r => r.damage = strike);
            // The Ability lists only the RopeAction; the DamageAction is reached through the
            // rope's damage field. Each rope has a 0.3 second cooldown.
            Add<Ability>(rope, a => { a.actions = new List<AbilityAction> { action }; a.cooldown = 0.3f; a.resource = resource; a.cost = 10; });
            return action;
        }).ToArray();
        PlayerUnitController controller = parts.controller = Add<PlayerUnitController>(player, c =>
        {
            c.user = hero;
            c.movement = motor;
            c.isFacingRight = true;
            c.ropeA1 = ropes[0];
            c.ropeA2 = ropes[1];
            // Each Ability is taken from the same object as its RopeAction, so controller pairs
            // stay matched.
            c.rope1 = ropes[0].GetComponent<Ability>();
            c.rope2 = ropes[1].GetComponent<Ability>();
        });
        Add<ContinuousLocomotion>(player, c => c.motor = motor);
        // The hero's death ends the game as a loss; the boss uses victory true.
        Add<GameOverOnDeath>(player, g => { g.target = hero; g.victory = false; });
        Add<PlayerUpgrader>(player, u =>
        {
            u.mainSprites = HeroSprites(player);
            u.playerControl = controller;
            u.player = hero;
            u.rope1 = ropes[0];
            u.rope2 = ropes[1];
            u.ropeLr1 = ropes[0].GetComponent<LineRenderer>();
            u.ropeLr2 = ropes[1].GetComponent<LineRenderer>();
        });
        overseer.hero = hero;
        overseer.trackerPosition = player.transform;
        // The camera starts at (4, 2), follows with offset (4, 1, -10), and its y stays between -1
        // and 6.
        Add<CameraFollow>(Obj("Main Camera", null, 4, 2), c =>
        {
            c.target = player.transform;
            c.offset = new Vector3(4, 1, -10);
            c.dontGoBack = true;
            c.limitedYPos = true;
            c.upperYLimit = 6;
            c.lowerYLimit = -1;
        });

        // Coins give 1 credit and credit pickups 10; health and energy pickups give 20 each.
        GameObject coin = Pickup<CreditPickup>("Coin", p => { p.creditAmount = 1; p.messageColor = Color.yellow; });
        GameObject credits = Pickup<CreditPickup>("Credit pickup", p => { p.creditAmount = 10; p.messageColor = Color.yellow; });
        GameObject health = Pickup<HealthPickup>("Health pickup", p => { p.healthAmount = 20; p.messageColor = Color.green; });
        GameObject power = Pickup<ResourcePickup>("Energy pickup", p => { p.resourceAmount = 20; p.resourceName = "energy"; p.messageColor = Color.white; });
        GameObject wave = Engine.Prefab(Obj("Shockwave"));
        Add<SpriteRenderer>(wave);
        Add<Shockwave>(wave);
        // Drop order is credits, health, energy; the pickup tile places them at x 3, 6 and 9.
        var drops = new[] { credits, health, power };
        GameObject environment = Obj("Environment");
        parts.builder = Add<EnvironmentBuilder>(environment, b =>
        {
            // Block order matters: the tutorial removes indexes 1 to 3, leaving only the flat
            // tile. The platform spans x 3 to 9 with its top at y 2 on layer 9, and each enemy
            // tile holds one 20 hp enemy at x 8.
            b.blocks = new List<TileSpawnInfo>
            {
                Tile("Flat tile", 2, null),
                Tile("Platform tile", 1, t => Add<BoxCollider2D>(Obj("Platform", t, 3, 2, 9), c => { c.size = new Vector2(6, 0.3f); c.offset = new Vector2(3, -0.15f); })),
                Tile("Enemy tile", 2, t => Enemy("Enemy", t, 8, 20, drops, wave)),
                Tile("Pickup tile", 1, t => { for (int i = 0; i < 3; i++) Instantiate(drops[i], t, 3 + 3 * i); }),
            };
            // The bonus tile places ten coins at x 1 to 10 and carries a spawn delay of 20.
            b.specialBlocks = new List<TileSpawnInfo> { Tile("Bonus tile", 1, t => { for (int i = 0; i < 10; i++) Instantiate(coin, t, 1 + i); }, 20) };
            b.spawningPool = new List<TileSpawnInfo>();
            // The tracker rides 20 units ahead of the player; generation begins from lastSpawnX
            // -8, with random gaps from 1 to 2.
            b.trackerPosition = Obj("Tracker", player, 20, 0).transform;
            b.environmentTransform = environment.transform;
            b.coin = coin;
            b.lastSpawnX = -8;
            b.minGap = 1;
            b.maxGap = 2;
            b.randomGaps = true;
        });

        GameObject hudObject = Obj("HUD");
        parts.hud = Add<UIDataDisplayer>(hudObject, h =>
        {
            h.scoreText = Label("Score", "", hudObject);
            h.timeText = Label("Time", "", hudObject);
            h.creditsText = Label("Credits", "", hudObject);
            h.objectiveDesc = Label("Objective", "", hudObject);
        });
        // The HP bar links to the player object and the energy bar to the Energy object holding
        // the UnitResource.
        Bar("HP bar", hudObject, player, 25);
        Bar("Energy bar", hudObject, energy, 10);
        GameObject touchArea = Obj("Touch area", hudObject);
        // Host's touch command takes the first TouchArea and forwards to controller.Rope only
        // while this object's Button is enabled; that Button is parts.touch.
        Add<TouchArea>(touchArea, t => t.controller = controller);
        parts.touch = Add<Button>(touchArea);
        Btn("Quit", overseer.QuitGame, hudObject);
        Messages();
        GameObject pauseObject = Obj("Pause");
        // The panel starts hidden, with Paused and Resume inside it and the Pause button outside.
        PauseManager pause = Add<PauseManager>(pauseObject, p => p.pausePanel = Hidden(Obj("Pause panel", pauseObject)));
        parts.pause = Btn("Pause", pause.Pause, pauseObject);
        Label("Paused", "Paused", pause.pausePanel);
        Btn("Resume", pause.UnPause, pause.pausePanel);

        GameObject over = Obj("Game over");
        overseer.GOMan = Add<GameOverManager>(over, g =>
        {
            // The panel starts hidden and holds both the endless and mission sub-panels, plus the
            // buttons shared by both.
            g.gameOverPanel = Hidden(Obj("Game over panel", over));
            g.endlessPanel = Obj("Endless panel", g.gameOverPanel);
            g.scoreText = Label("Final score", "", g.endlessPanel);
            g.timeText = Label("Final time", "", g.endlessPanel);
            g.highScoreText = Label("New high", "New high!", g.endlessPanel).gameObject;
            g.missionPanel = Obj("Mission panel", g.gameOverPanel);
            g.missionEndTitle = Label("Mission title", "", g.missionPanel);
            g.completionBonus = Hidden(Obj("Completion bonus", g.missionPanel));
            g.completionBonusAmount = Label("Bonus amount", "", g.completionBonus);
            // Next is hidden inside the mission panel and leads to the level select, the same as
            // the Level select button.
            g.nextButton = Hidden(Btn("Next", overseer.LevelSelect, g.missionPanel).gameObject);
            Btn("Restart", overseer.Restart, g.gameOverPanel);
            Btn("Main menu", overseer.MainMenu, g.gameOverPanel);
            Btn("Level select", overseer.LevelSelect, g.gameOverPanel);
            Btn("Shop", overseer.Shop, g.gameOverPanel);
            g.gameOverDelay = 1;
            // Both sequencers sit on the same object, each fading one sub-panel.
            g.GOSeqEndless = Sequencer(over, Fade(Add<CanvasGroup>(g.endlessPanel), 0.5f, 0));
            g.GOSeqMission = Sequencer(over, Fade(Add<CanvasGroup>(g.missionPanel), 0.5f, 0));
        });
        // Extras run last, so they see the filled tile lists, HUD and buttons.
        extras?.Invoke(parts);
    }

    /// <summary>
    /// Clones the prefab under the parent at local (x, 0).
    /// </summary>
    static void Instantiate(GameObject prefab, GameObject parent, float x) =>
        UnityEngine.Object.Instantiate(prefab, parent.transform).transform.localPosition = new Vector3(x, 0);

    static void Objective(RunParts parts, Objective objective)
    {
        parts.overseer.objectives.Add(objective);
        // Only the first objective added becomes the HUD's primary, so Mission1 shows the
        // three-kill objective, while survival is also tracked.
        parts.hud.primaryObjective ??= objective;
    }

    static void Mission1(RunParts parts)
    {
        GameObject objectives = Obj("Objectives");
        Objective(parts, Add<ExterminateObjective>(objectives, o => o.requiredKills = 3));
        Objective(parts, Add<SurvivalObjective>(objectives, o => o.requiredTime = 30));
    }

    static void Mission2(RunParts parts)
    {
        // The boss is a 60 hp enemy placed at world x 14 with no drops and no removal effect; its
        // extra GameOverOnDeath ends the game as a win.
        BasicUnit boss = Enemy("Boss", null, 14, 60, new GameObject[0], null);
        Add<GameOverOnDeath>(boss.gameObject, g => { g.target = boss; g.victory = true; });
        Objective(parts, Add<DefeatObjective>(Obj("Objectives"), o => o.boss = boss));
    }

    static void Tutorial(RunParts parts)
    {
        // Removes the platform, enemy and pickup tiles, and below the bonus tile, so only flat
        // ground spawns.
        parts.builder.blocks.RemoveRange(1, 3);
        parts.builder.specialBlocks.Clear();
        GameObject tutorialObject = Obj("Tutorial");
        TutorialOverseer tutorial = Add<TutorialOverseer>(tutorialObject);
        Button next = Btn("Continue", tutorial.ContinueTutorial, tutorialObject);
        GameObject jumpHint = Label("Jump hint", "W: jump, S: drop, D/A: faster/slower", tutorialObject).gameObject;
        GameObject ropeHint = Label("Rope hint", "Touch a point to throw a rope", tutorialObject).gameObject;
        // The Continue button and both hints are the objects the tutorial manages.
        tutorial.tutorialObjects = new List<GameObject> { next.gameObject, jumpHint, ropeHint };
        // The touch and pause buttons and the controller are the controls the tutorial manages.
        tutorial.buttonControls = new List<Button> { parts.touch, parts.pause };
        tutorial.otherControls = new List<MonoBehaviour> { parts.controller };
        tutorial.tutorialText = Label("Tutorial text", "", tutorialObject);
        // Each trigger is a 1 by 20 trigger column at x. Its TutorialSet and TutorialTrigger share
        // one list of shown objects: Continue plus the hint, or none when hint is null.
        void Trigger(string name, float x, string text, GameObject hint, MonoBehaviour control, bool finish = false)
        {
            GameObject g = Obj(name, tutorialObject, x, 0);
            Add<BoxCollider2D>(g, c => { c.isTrigger = true; c.size = new Vector2(1, 20); });
            TutorialSet set = Add<TutorialSet>(g, s => s.displayedObjects = hint == null ? new List<GameObject>() : new List<GameObject> { next.gameObject, hint });
            Add<TutorialTrigger>(g, t =>
            {
                t.displayText = text;
                t.shownObjects = set.displayedObjects;
                t.enabledControls = control == null ? new List<MonoBehaviour>() : new List<MonoBehaviour> { control };
                t.finishTutorial = finish;
            });
        }
        // Triggers at x 6, 20 and 34; the last one finishes the tutorial and enables no control.
        Trigger("Move trigger", 6, "Jump, drop and change speed with the keys", jumpHint, parts.controller);
        Trigger("Rope trigger", 20, "Throw ropes at enemies", ropeHint, parts.touch);
        Trigger("Finish trigger", 34, "Well done!", null, null, true);
    }
}
