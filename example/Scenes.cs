// The game's scenes, built in code as Unity would load them: objects with the project's
// components, their serialized fields set (by reflection where private), buttons and sliders wired
// to the scripts' handlers. Art and sound are blank named placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
    /// <summary>
    /// Level_1 and Level_2 share one builder that takes no arguments, so both scenes get the same
    /// objects; only the registered name differs.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("Level_1", Level);
        SceneManager.Register("Level_2", Level);
    }

    private static void Menu()
    {
        // The ads, analytics and sound managers are built only here in Menu; Level builds none of
        // them.
        var ads = Obj("AdsManager", null).AddComponent<AdsManager>();
        ads.AppKey = "appodeal-app-key";
        ads.UnityId = "unity-game-id";
        Obj("AnalyticManager", null).AddComponent<AnalyticManager>();
        var sound = Obj("SoundManager", null).AddComponent<SoundManager>();
        // Music and effects get two separate AudioSources on one object, so SoundManager can pause
        // and resume them as a pair while they play independently.
        sound.MusicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.Gameclip = new AudioClip { name = "GameMusic" };
        // _sounds is built from SoundName's names in value order, so the clip at index n is named
        // for the member with value n. Click, value 0, lands at index 0, as PlaySound's indexing
        // needs.
        sound.Set("_soundSource", sound.gameObject.AddComponent<AudioSource>())
            .Set("_sounds", Enum.GetNames(typeof(SoundManager.SoundName)).Select(n => new AudioClip { name = n }).ToArray());

        var canvas = Ui("Canvas", null);
        var menu = Obj("MenuManager", null).AddComponent<MenuManager>();

        // Both panels start inactive. The main menu's Play and Cases buttons only switch them on,
        // and each panel's Back button switches it off.
        var cases = Ui("CasesPanel", canvas, false).AddComponent<CasesPanel>();
        var levels = Ui("LevelsPanel", canvas, false).AddComponent<LevelsPanel>();
        var main = Ui("MainMenu", canvas);
        Btn(main, "Play", () => levels.gameObject.SetActive(true));
        Btn(main, "Cases", () => cases.gameObject.SetActive(true));

        cases.CasesCountText = Label(cases.gameObject, "CasesCount");
        cases.KeysCountText = Label(cases.gameObject, "KeysCount");
        // Only the open button is kept on CasesPanel; AddKeys and BackCases are wired to handlers
        // but not stored.
        cases.OpenButton = Btn(cases.gameObject, "Open", cases.OnOpen);
        Btn(cases.gameObject, "AddKeys", cases.ShowAdditionalKeysPanel);
        Btn(cases.gameObject, "BackCases", () => cases.gameObject.SetActive(false));
        // Case is an Image whose object also carries the Animator that CasesPanel holds as
        // CaseAnim.
        cases.CaseAnim = Add<Image>(cases.gameObject, "Case").gameObject.AddComponent<Animator>();
        cases.WinPanel = Ui("WinPanel", cases.gameObject, false);
        cases.WinItemImage = Add<Image>(cases.WinPanel, "WinItem");
        cases.WinItemText = Label(cases.WinPanel, "WinItemText");
        Btn(cases.WinPanel, "TakeIt", cases.DisableWinPanel);

        var roulette = Ui("Roulette", canvas, false).AddComponent<OpenCaseScript>();
        // Sprites, localized names and colors are all built from this one list, so index i means
        // the same prize in all three arrays. Enum.Parse throws if a name is not a TextItems
        // member. Mp5, M16 and Aug keep WeaponType's order.
        var prizes = new[] { "Score1", "Score2", "Score3", "Key", "Case", "Mp5", "M16", "Aug" };
        roulette.ItemSprites = prizes.Select(p => new Sprite { name = p }).ToArray();
        roulette.ItemNames = prizes.Select(p => Enum.Parse<LocalizationManager.TextItems>(p)).ToArray();
        // Color runs from blue to red along the list: prize 0 gets (0, 0.5, 1), prize 4 gets (0.5,
        // 0.5, 0.5), prize 7 gets (0.875, 0.5, 0.125).
        roulette.ItemColors = prizes.Select((p, i) => new Color(i / 8f, 0.5f, 1 - i / 8f)).ToArray();
        // The mask is 500 wide at x -250. Each roller is 600 wide: Roller1 sits at -250 and
        // Roller2 at -850, exactly one roller width further left, so the two sit end to end.
        var mask = Rect(Ui("Mask", roulette.gameObject), -250, 500);
        var rollers = new[] { Rect(Ui("Roller1", mask.gameObject), -250, 600), Rect(Ui("Roller2", mask.gameObject), -850, 600) };
        // Six 100-wide items per roller, at x 50, 150, up to 550, fill its 600 width.
        foreach (var roller in rollers)
            for (int i = 0; i < 6; i++)
            {
                var item = Add<Image>(roller.gameObject, "CaseItem");
                Rect((RectTransform)item.transform, 50 + 100 * i, 100);
                // Each CaseItem's background is the item's own Image, with a Prize image and a
                // PrizeName label as children.
                item.gameObject.AddComponent<CaseItem>().Set("_backImage", item)
                    .Set("_image", Add<Image>(item.gameObject, "Prize"))
                    .Set("_nameText", Label(item.gameObject, "PrizeName"));
            }
        roulette.Set("_contentMask", mask).Set("_rouletteRollers", rollers)
            .Set("_startButton", Btn(roulette.gameObject, "Start", roulette.StartRoulette));

        levels.Set("_levelText", Label(levels.gameObject, "Level"));
        // foreach gives each lambda its own copy of level, so each button passes its own name to
        // LoadLevel.
        foreach (var level in new[] { "Level_1", "Level_2", "Secret" })
            Btn(levels.gameObject, level, () => levels.LoadLevel(level));
        // The info panel starts hidden; LevelsPanel reaches it and its text only through private
        // fields.
        var info = Ui("InfoPanel", levels.gameObject, false);
        levels.Set("_infoPanel", info).Set("_infoText", Label(info, "Info"));
        Btn(levels.gameObject, "BackLevels", () => levels.gameObject.SetActive(false));

        menu.VideoAdPanel = VideoPanel<RewardedAdPanelScript>(canvas, "VideoAdPanel", "Watch", "CloseVideo");
        var stats = Ui("StatsPanel", canvas, false);
        // The stats panel starts hidden. MenuManager.Start fills its two labels and shows it when
        // PlayerData.ShowStats is set.
        menu.Set("_casesPanel", cases).Set("_roulette", roulette).Set("_statsPanel", stats)
            .Set("_scoreText", Label(stats, "StatsScore")).Set("_killsText", Label(stats, "StatsKills"));
        Btn(stats, "CloseStats", () => stats.SetActive(false));
        // Each scene builds its own PromoManager and its own promo panel.
        Promo(canvas);
    }

    private static void Level()
    {
        // GameManager's private references are set in several steps below, each once the objects
        // it points to exist.
        var game = Obj("GameManager", null).AddComponent<GameManager>();

        var player = Obj("Player", null);
        player.AddComponent<PlayerController>();
        // The player's health is 100, against 35 for a bot.
        player.AddComponent<PlayerDamagable>().Set("_maxHealth", 100f).Set("_hitSound", new AudioClip { name = "Hit" });
        player.AddComponent<AttackSource>();
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        // The camera is a child of the player, placed at height 1.6.
        Obj("Camera", player).AddComponent<Camera>().transform.position = new Vector3(0, 1.6f, 0);
        // Weapons are built in WeaponType order, so weapons[0] is the knife handed to
        // ButtonChoseWeapon, and weapons[i].Type equals (WeaponType)i for i from 0 to 4. The knife
        // reaches 2.5 and each gun 100; all start inactive until Weapon.Enable shows one.
        var weapons = new[] { WeaponType.Knife, WeaponType.Deagle, WeaponType.Mp5, WeaponType.M16, WeaponType.Aug }
            .Select(t => WeaponModel(player, t, t == WeaponType.Knife ? 2.5f : 100f)).ToArray();
        player.AddComponent<ChangeWeapon>().Set("_weapons", weapons);
        var chose = player.AddComponent<ButtonChoseWeapon>();
        chose.weapon = weapons[0].gameObject;
        chose.handBone = Obj("HandBone", player);
        chose.weaponSelect = Obj("WeaponSelect", player, false);

        // The ammo box is the only item a bot's DropItem is given.
        var drop = Engine.Prefab(() => Obj("AmmoBox", null));
        var bot = Engine.Prefab(() => Bot(drop));
        var spawner = Obj("Spawner", null).AddComponent<Spawner>();
        // Two spawn points, SpawnPoint1 at (0, 0, 12) and SpawnPoint2 at (8, 0, 20), are made
        // children of the spawner. Spawner.Start puts one bot on each, so a round starts with two
        // bots.
        var points = new[] { new Vector3(0, 0, 12), new Vector3(8, 0, 20) }.Select((p, i) =>
        {
            var point = Obj("SpawnPoint" + (i + 1), spawner.gameObject).transform;
            point.position = p;
            return point;
        }).ToArray();
        spawner.Set("_botPrefab", bot).Set("_spawnPoints", points);

        var canvas = Ui("Canvas", null);
        var hint = Label(canvas, "Hint");
        hint.text = "Tap to hide this hint";
        hint.gameObject.AddComponent<HideOnAnyTap>();
        var shop = Ui("ShopPanel", canvas);
        Btn(shop, "CloseShop", game.OnShopClosed);

        var hud = Ui("GamePanel", canvas);
        game.Set("_roundText", Label(hud, "Round")).Set("_enemyCountText", Label(hud, "Enemies"))
            .Set("_healthText", Label(hud, "Health")).Set("_armorText", Label(hud, "Armor")).Set("_bulletsText", Label(hud, "Bullets"));
        // Each button is named after its weapon, such as KnifeButton. Btn gets no handler because
        // the WeaponButton whose OnClick is the handler only exists after the button is made; the
        // listener is added once it does.
        var buttons = weapons.Select(w =>
        {
            var button = Btn(hud, w.Type + "Button", null).gameObject.AddComponent<WeaponButton>();
            button.Type = w.Type;
            button.GetComponent<Button>().onClick.AddListener(button.OnClick);
            return button;
        }).ToArray();
        // Fire has no listener: AttackSource reads the held virtual button named Fire from
        // CrossPlatformInputManager instead.
        Btn(hud, "Fire", null);
        game.Set("_weaponButtons", buttons).Set("_touchPad", Ui("TouchPad", hud).AddComponent<TouchPad>());
        // SwitchState takes ints, so Pause is passed as 2 and Resume passes Game as 0.
        Btn(hud, "Pause", () => game.SwitchState((int)GameState.Pause));

        var pause = Ui("PausePanel", canvas);
        Btn(pause, "Resume", () => game.SwitchState((int)GameState.Game));
        Btn(pause, "Settings", () => game.ShowSettings(true));
        Btn(pause, "Menu", game.Menu);
        // Settings starts hidden; ShowSettings(true) and ShowSettings(false) toggle it.
        var settings = Ui("SettingsPanel", canvas, false);
        // Slider values go straight to GameManager.SenseChanged.
        Add<Slider>(settings, "Sensitivity").onValueChanged.AddListener(game.SenseChanged);
        Btn(settings, "CloseSettings", () => game.ShowSettings(false));

        // The end panel starts hidden, with EndMain inside it shown and NewCasePanel hidden, so
        // showing the panel brings up the main part first.
        var end = Ui("EndPanel", canvas, false).AddComponent<EndPanel>();
        var endMain = Ui("EndMain", end.gameObject);
        var newCase = Ui("NewCasePanel", end.gameObject, false);
        // The new-case text is localized once, when the scene is built.
        Label(newCase, "NewCase").text = LocalizationManager.GetText(LocalizationManager.TextItems.NewCase);
        Btn(newCase, "TakeCase", () => end.ShowNewCasePanel(false));
        // The filler Image sits beside LevelProgress under EndMain, not inside it.
        var progress = Ui("LevelProgress", endMain).AddComponent<CustomSlider>().Set("_filler", Add<Image>(endMain, "Filler"));
        end.Set("_endLabel", Label(end.gameObject, "Result")).Set("_levelProgressSlider", progress)
            .Set("_levelText", Label(endMain, "EndLevel")).Set("_scoreText", Label(endMain, "EndScore"))
            .Set("_newCasePanel", newCase).Set("_mainPanel", endMain);
        Btn(endMain, "EndMenu", game.Menu);

        // The end delay is 2 and a kill is worth 100 score.
        game.Set("_gamePanel", hud).Set("_pausePanel", pause).Set("_shopPanel", shop).Set("_settingPanel", settings)
            .Set("_endPanel", end).Set("_endDelay", 2f).Set("_scoreByKill", 100);
        game.VideoAdPanel = VideoPanel<RewardedAdPanelScript>(canvas, "VideoAdPanel", "Watch", "CloseVideo");
        // DoubleRewardPanel is wired like the video panel and then gets two extra labels for the
        // points.
        game.DoubleRewardPanel = VideoPanel<DoubleRewardPanelScript>(canvas, "DoubleRewardPanel", "WatchDouble", "CloseDouble");
        game.DoubleRewardPanel.PointsText = Label(game.DoubleRewardPanel.gameObject, "Points");
        game.DoubleRewardPanel.DoublePointsText = Label(game.DoubleRewardPanel.gameObject, "DoublePoints");
        Promo(canvas);
    }

    private static Weapon WeaponModel(GameObject owner, WeaponType type, float range)
    {
        // Every weapon object starts inactive under its owner. The range, a private field, is set
        // by reflection; the type is public.
        var weapon = Obj(type.ToString(), owner, false).AddComponent<Weapon>().Set("_range", range);
        weapon.Type = type;
        return weapon;
    }

    private static GameObject Bot(GameObject drop)
    {
        // The bot is built once inside the prefab builder, and Spawner instantiates a copy of it
        // at each spawn point.
        var bot = Obj("Bot", null);
        bot.AddComponent<BotController>();
        var damagable = bot.AddComponent<BotDamagable>();
        // A bot carries only a knife, in a one-element array.
        bot.AddComponent<ChangeWeapon>().Set("_weapons", new[] { WeaponModel(bot, WeaponType.Knife, 2.5f) });
        bot.AddComponent<AttackSource>().Set("_reach", 2f);
        var agent = bot.AddComponent<NavMeshAgent>();
        // The agent stops at 1.5, inside the attack reach of 2. A bot that halts near the player
        // is therefore still close enough for AttackSource to report it attacking.
        agent.stoppingDistance = 1.5f;
        bot.AddComponent<Animator>();
        bot.AddComponent<CharacterController>();
        bot.AddComponent<AudioSource>();
        bot.AddComponent<EnemyAttack>();
        bot.AddComponent<DropItem>().items = new[] { drop };
        // The health bar is a UI child of the bot, with its Slider on the same object. It reads
        // from the bot's BotDamagable, which in turn holds the bar.
        var barObject = Ui("HealthBar", bot);
        var bar = barObject.AddComponent<HealthBar>().Set("_heathBar", barObject.AddComponent<Slider>()).Set("_infoSource", damagable);
        damagable.Set("_maxHealth", 35f).Set("_hpBar", bar)
            .Set("_hitSound", new AudioClip { name = "Hit" }).Set("_dieSound", new AudioClip { name = "Die" });
        return bot;
    }

    /// <summary>
    /// Constraining T to RewardedAdPanelScript gives both panel kinds the same title, text, watch
    /// and close wiring. Labels are named after the panel, such as VideoAdPanelTitle, and the panel
    /// stays hidden until ShowPanel activates it.
    /// </summary>
    private static T VideoPanel<T>(GameObject canvas, string name, string watch, string close) where T : RewardedAdPanelScript
    {
        var panel = Ui(name, canvas, false).AddComponent<T>();
        panel.PanelTitle = Label(panel.gameObject, name + "Title");
        panel.PanelText = Label(panel.gameObject, name + "Text");
        Btn(panel.gameObject, watch, panel.OnWatchClick);
        Btn(panel.gameObject, close, panel.OnCloseClick);
        return panel;
    }

    private static void Promo(GameObject canvas)
    {
        // The panel starts hidden; PromoManager.ShowPromo reveals it.
        var panel = Ui("PromoPanel", canvas, false);
        var promo = Obj("PromoManager", null).AddComponent<PromoManager>()
            .Set("_promoPanel", panel).Set("_promoUrl", "https://example.com/promo");
        Btn(panel, "Promo", promo.OnPromoClick);
        Btn(panel, "ClosePromo", promo.OnPromoClose);
    }

    private static GameObject Obj(string name, GameObject parent, bool active = true, params Type[] components)
    {
        // Components are attached when the object is created; Ui uses this to give UI objects a
        // RectTransform.
        var go = new GameObject(name, components);
        if (parent != null)
            go.transform.parent = parent.transform;
        // Activity is set last, after parenting, so an object made with active false starts
        // hidden.
        go.SetActive(active);
        return go;
    }

    private static GameObject Ui(string name, GameObject parent, bool active = true) => Obj(name, parent, active, typeof(RectTransform));

    /// <summary>
    /// Each component gets a fresh child object of its own, so two Adds on one parent never land on
    /// the same object.
    /// </summary>
    private static T Add<T>(GameObject parent, string name) where T : Component => Ui(name, parent).AddComponent<T>();

    private static Text Label(GameObject parent, string name) => Add<Text>(parent, name);

    /// <summary>
    /// Height is fixed at 100 and y at 0; only x and width vary.
    /// </summary>
    private static RectTransform Rect(RectTransform rect, float x, float width)
    {
        rect.anchoredPosition = new Vector2(x, 0);
        rect.sizeDelta = new Vector2(width, 100);
        return rect;
    }

    /// <summary>
    /// The cast needs a RectTransform, so only objects made by Ui can be passed.
    /// </summary>
    private static RectTransform Rect(GameObject go, float x, float width) => Rect((RectTransform)go.transform, x, width);

    /// <summary>
    /// A button with a ClickSound, as every button has.
    /// </summary>
    private static Button Btn(GameObject parent, string name, Action onClick)
    {
        var button = Add<Button>(parent, name);
        button.gameObject.AddComponent<ClickSound>();
        // A null handler leaves the button with no listener, as with the weapon and Fire buttons.
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Sets a serialized field, private or inherited, as Unity's scene loader does.
    /// </summary>
    private static T Set<T>(this T target, string field, object value)
    {
        var type = target.GetType();
        FieldInfo f;
        // DeclaredOnly plus the walk up BaseType is what reaches private fields declared in a base
        // class, which GetField on the derived type alone does not return. A name that no class
        // declares ends in an exception once the walk passes object.
        while ((f = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) == null)
            type = type.BaseType;
        // The value must fit the field's type or SetValue throws. Returning target lets calls
        // chain.
        f.SetValue(target, value);
        return target;
    }
}
