/*
 * Builds the game's scenes when the Engine asks for them: Register stores one builder per scene,
 * and each builder makes objects with Make, Add and Label and then fills script fields with Bind.
 * Engine.LoadScene runs a builder with its loading flag set, which makes Engine.Refresh do
 * nothing. As a result no Awake or OnEnable runs until the whole scene exists and LoadScene
 * refreshes every root. Objects made without a parent become roots of the scene, and the builders
 * hand the menu and game scripts their arrays in a fixed index order.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes in code, as Unity would load them: only the objects, components
/// and serialized fields that the scripts look up or bind. Art and sound are blank named placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// RegisterScene stores each builder under both its index and its name, so a script can load by
    /// either.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, "Loading", BuildLoading);
        Engine.RegisterScene(1, "MainMenu", BuildMenu);
        Engine.RegisterScene(2, "Game", BuildGame);
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the local position. An object made inactive
    /// also hides all its children from activeInHierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] types)
    {
        var g = new GameObject(name, types);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each component made this way gets its own new object, named as given.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Make(name, parent, active, typeof(T)).GetComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>Sets a serialized field, private ones too, as the scene file would.</summary>
    static void Bind(object target, string field, object value)
    {
        // The search starts at the runtime type and climbs the base types, looking only at fields
        // each type declares. A private field of a base class is therefore found, and the most
        // derived declaration of a name wins.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f == null) continue;
            // Array.Copy casts each element into a new array of the field's element type. An array
            // built with a different element type can therefore still bind, as long as every
            // element fits the field's element type.
            if (value is Array a && f.FieldType.IsArray && a.GetType() != f.FieldType)
            {
                var typed = Array.CreateInstance(f.FieldType.GetElementType(), a.Length);
                Array.Copy(a, typed, a.Length);
                value = typed;
            }
            f.SetValue(target, value);
            return;
        }
        // A misspelt field name stops the builder instead of leaving the field unset.
        throw new MissingFieldException(target.GetType().Name, field);
    }

    static void BuildLoading()
    {
        // The loading scene holds only the Loading script and the slider it reports to.
        var loading = Add<Loading>("Loading");
        Bind(loading, "loadingslider", Add<Slider>("LoadingSlider"));
    }

    static void BuildMenu()
    {
        GameObject manager = Make("MainMenuManager", null, true, typeof(AudioSource));
        var menu = manager.AddComponent<MainMenuManager>();
        Bind(menu, "click", new AudioClip("Click"));
        // The index in this array is the panel index the menu script uses, and only MainPanel
        // (index 0) starts active.
        string[] panelNames = { "MainPanel", "ShopPanel", "MissionPanel", "StoryLevelsPanel", "EndlessLevelsPanel", "QuitPanel", "LoadingPanel", "SettingsPanel" };
        GameObject[] panels = panelNames.Select((n, i) => Make(n, null, i == 0)).ToArray();
        Bind(menu, "Menupanel", panels);

        Bind(menu, "Soundbtn", Make("SoundButton", panels[0], true, typeof(Button), typeof(Image)).GetComponent<Button>());
        // The sound sprites go in the order on, then off.
        Bind(menu, "SoundOnOff", new[] { new Sprite("SoundOn"), new Sprite("SoundOff") });

        var locked = new Sprite("Locked");
        GameObject[] pages = new GameObject[2];
        for (int p = 0; p < 2; p++)
        {
            // Two pages of ten icons are made, numbered 1 to 10 and 11 to 20, and only the first
            // page starts active.
            pages[p] = Make("Page" + (p + 1), panels[3], p == 0);
            GameObject scroll = Make("Scroll" + (p + 1), pages[p], true, typeof(RectTransform), typeof(ScrollRect));
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(410, 100);
            GameObject grid = Make("Grid" + (p + 1), scroll, true, typeof(RectTransform), typeof(GridLayoutGroup), typeof(gridsnap));
            grid.GetComponent<GridLayoutGroup>().spacing = new Vector2(10, 10);
            for (int i = 0; i < 10; i++)
            {
                GameObject icon = Make("Level" + (p * 10 + i + 1), grid, true, typeof(Image), typeof(Levels));
                icon.transform.localPosition = new Vector3(i * 110, 0, 0);
                icon.GetComponent<Image>().sprite = new Sprite("LevelIcon");
                // The level number is p * 10 + i + 1. For example, page 2 (p = 1) with i = 4 gives
                // level 15.
                icon.GetComponent<Levels>().LevelNumber = p * 10 + i + 1;
                icon.GetComponent<Levels>().Locked = locked;
            }
        }
        Bind(menu, "LevelSelectedpanel", pages);

        string[] toggleNames = { "AudioToggle", "MusicToggle", "BloodToggle" };
        // Each enum member's int value picks its toggle's name, and the member's name is also the
        // menu field it binds to. A member numbered above 2 would therefore index past toggleNames
        // and throw.
        foreach (SettingPanel.btnname setting in Enum.GetValues<SettingPanel.btnname>())
        {
            Toggle toggle = Add<Toggle>(toggleNames[(int)setting], panels[7]);
            toggle.gameObject.AddComponent<SettingPanel>().currrentname = setting;
            Bind(menu, setting.ToString(), toggle);
        }
        Bind(menu, "music", Add<AudioSource>("Music"));

        string[] viewNames = { "ShopList", "UpgradeView", "GunView", "GunButtons", "HealthPackView" };
        // ShopList (index 0) and GunButtons (index 3) start active, and the other shop views start
        // hidden.
        GameObject[] views = viewNames.Select((n, i) => Make(n, panels[1], i == 0 || i == 3)).ToArray();
        Bind(menu, "GunSelection", views);
        // The gun sliders go in the order zoom, range, stability.
        Bind(menu, "gunslider", new[] { "ZoomSlider", "RangeSlider", "StabilitySlider" }.Select(n => Add<Slider>(n, views[1])).ToArray());
        Bind(menu, "Scoretext", Label("ScoreText", null));
        menu.GunPriceShow = Make("GunPriceShow", views[2]);
        Bind(menu, "GunPrice", Label("GunPrice", menu.GunPriceShow, "20000"));
        Bind(menu, "GunTextHandle", Label("GunButtonText", views[2]));
        Bind(menu, "GunUpgradeBtn", Make("UpgradeButton", views[2]));
        Bind(menu, "HealthPrice", Label("HealthPrice", views[4], "1000"));
        Bind(menu, "HealthTotal", Label("HealthTotal", views[4]));
        // The four gun sprites are named Gun1 to Gun4, and the shown image starts on the first.
        Sprite[] guns = Enumerable.Range(1, 4).Select(n => new Sprite("Gun" + n)).ToArray();
        Bind(menu, "gunimage", guns);
        GameObject gunImage = Make("GunImage", views[2], true, typeof(Image), typeof(Animation));
        gunImage.GetComponent<Image>().sprite = guns[0];
        Bind(menu, "gunimg", gunImage.GetComponent<Image>());
        Bind(menu, "loadingslider", Add<Slider>("LoadingSlider", panels[6]));

        // The message box and its two labels start hidden.
        menu.MessageBox = Make("MessageBox", null, false);
        menu.Message = Label("Message", menu.MessageBox);
        menu.AdMessage = Label("AdMessage", menu.MessageBox);
        Add<AdsManager>("AdsManager");
    }

    static void BuildGame()
    {
        GameObject manager = Make("GameManager", null, true, typeof(AudioSource));
        var game = manager.AddComponent<GameManager>();
        Bind(game, "click", new AudioClip("Click"));
        Bind(game, "HeadShotAudio", new AudioClip("HeadShot"));
        string[] panelNames = { "PausePanel", "FailPanel", "WinPanel", "StartPanel", "HUD" };
        // StartPanel, HUD and WinPanel start active, while PausePanel and FailPanel start hidden.
        // The array keeps the order of panelNames.
        GameObject[] panels = panelNames.Select(n => Make(n, null, n == "StartPanel" || n == "HUD" || n == "WinPanel")).ToArray();
        Bind(game, "panel", panels);
        Bind(game, "hideobject", new[] { Make("Crosshair"), Make("ZoomButton") });
        Bind(game, "controlfreak", Make("ControlFreak"));

        GameObject[] players = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // The ten player rigs start inactive. Each is tagged Player, has a collider of radius
            // 1 and a child Gun tagged Gun.
            players[i] = Make("Player" + (i + 1), null, false, typeof(Collider));
            players[i].tag = "Player";
            players[i].GetComponent<Collider>().radius = 1f;
            GameObject gun = Make("Gun", players[i], true, typeof(Gun), typeof(AudioSource));
            gun.tag = "Gun";
        }
        Bind(game, "player", players);
        Slider health = Add<Slider>("HealthBar", panels[4]);
        // The health bar starts full at 1.
        health.value = 1f;
        Bind(game, "HealthBar", health);

        // One set of effects is shared by every enemy in every level.
        var effects = new Effects
        {
            spark = Make("MuzzleFlash"),
            blood = Make("Blood"),
            shot = new AudioClip("AK47"),
        };
        GameObject[] levels = new GameObject[10];
        for (int l = 0; l < 10; l++)
        {
            levels[l] = Make("Level" + (l + 1), null, false);
            for (int w = 0; w < 5; w++)
            {
                GameObject wave = Make("Wave" + (w + 1), levels[l]);
                wave.tag = "LevelsEnemy";
                // Wave w gets the enemies numbered 2w + 1 and 2w + 2. For example, Wave3 (w = 2)
                // holds Enemy5 and Enemy6, so each level numbers its enemies 1 to 10.
                for (int e = 0; e < 2; e++) Enemy("Enemy" + (w * 2 + e + 1), wave, e, effects, health);
            }
            // Each level's civilian starts at (20, 0, 10) and walks to z = 30.
            GameObject civilian = Make("Civilian", levels[l], true, typeof(CivillianHit), typeof(hoMove), typeof(Animation), typeof(CapsuleCollider));
            civilian.transform.position = new Vector3(20, 0, 10);
            civilian.GetComponent<hoMove>().waypoints = new[] { new Vector3(20, 0, 30) };
            Bind(civilian.GetComponent<CivillianHit>(), "blood", effects.blood);
        }
        Bind(game, "Levels", levels);
        GameObject endless = Make("EnemyPrefabEndless");
        endless.tag = "LevelsEnemy";
        // Endless enemies get no health bar.
        for (int e = 0; e < 2; e++) Enemy("EndlessEnemy" + (e + 1), endless, e, effects, null);
        game.EnemyPrefabEndless = endless;
        // These objects were made as roots. Removing them from the roots hides them from Objects,
        // so shoot, show and raycasts cannot find them until a script instantiates a copy.
        foreach (GameObject prefab in new[] { effects.spark, effects.blood, endless }) Engine.KeepOutOfScene(prefab);

        Bind(game, "m_timerLabel", Label("TimerText", panels[4]));
        Bind(game, "ScoreText", Label("ScoreText", panels[4]));
        Bind(game, "KillText", Label("KillText", panels[4]));
        Bind(game, "HeadKillText", Label("HeadShotText", panels[4]));
        Bind(game, "healthText", Label("HealthText", panels[4]));
        Bind(game, "LevelCompleteText", Label("LevelCompleteText", panels[2]));
        Bind(game, "paneltext", new[] { "MissionCashText", "HeadShotCashText", "TotalCashText" }.Select(n => Label(n, panels[2])).ToArray());
        // There are eleven objective messages: missions 1 to 10, then the endless one.
        game.objectivemessage = Enumerable.Range(1, 10).Select(n => "Objective of mission " + n).Append("Survive the endless waves").ToArray();
        Bind(game, "objective", Label("ObjectiveText", panels[3]));
        game.HeadShotImage = Make("HeadShotImage", panels[4], false);
        Bind(game, "alltext", Make("AllText"));

        Bind(Add<AnimationEvent>("AnimationEvent"), "text", Make("EventText", null, false));
        Make("ForAudioSource", null, true, typeof(AudioSource)).tag = "ForAudioSource";
        Add<AdsManager>("AdsManager");
    }

    class Effects
    {
        public GameObject spark, blood;
        public AudioClip shot;
    }

    /// <summary>
    /// An enemy that walks from 30 m out to 20 m in front of the player, at x -3 or 3, then fires.
    /// </summary>
    static void Enemy(string name, GameObject wave, int side, Effects effects, Slider health)
    {
        GameObject enemy = Make(name, wave, true, typeof(Animator), typeof(EnemyAI), typeof(hoMove), typeof(TerroristHit), typeof(Collider));
        enemy.tag = "enemy";
        // Side 0 puts the enemy at x = -3, and any other side puts it at x = 3.
        float x = side == 0 ? -3 : 3;
        enemy.transform.position = new Vector3(x, 0, 30);
        var animator = enemy.GetComponent<Animator>();
        // The animator maps each parameter name to the state it leads to. For example,
        // SetTrigger("isDead") sets the state to "Death".
        animator.controller["isWalk"] = "Walk";
        animator.controller["isFiring"] = "Shot_Rifle";
        animator.controller["isDead"] = "Death";
        // Moving 10 m at hoMove's default 5 m/s takes 2 s, which is 120 frames at time scale 1.
        enemy.GetComponent<hoMove>().waypoints = new[] { new Vector3(x, 0, 20) };
        var ai = enemy.GetComponent<EnemyAI>();
        ai.rayPointOrigin = Make("RayPoint", enemy).transform;
        // The ray origin sits 0.5 m above the enemy's position.
        ai.rayPointOrigin.localPosition = new Vector3(0, 0.5f, 0);
        ai.muzzleflashpoint = Make("MuzzlePoint", enemy).transform;
        ai.sparkeffect = effects.spark;
        ai.HealthBar = health;
        Bind(ai, "AK47Shoot", effects.shot);
        // The hit script drives the same animator as the AI, so a death changes the state the AI
        // reads.
        Bind(enemy.GetComponent<TerroristHit>(), "EnemyAnim", animator);
    }
}
