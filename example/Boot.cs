// The Unity player's part: the boot scene that Unity would load and the prefabs that the scripts
// load, built as plain objects with just the parts each script looks up or binds. Scenes and
// prefabs are engine assets; nothing here is game logic.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Object = UnityEngine.Object;

/// <summary>
/// Builds, as plain GameObjects, the boot scene and every template the scripts load or the engine
/// shows. Start is the only entry point. Templates and Screens fill Opens and UFEHost.Templates,
/// and Fill and Part create a child object for each unset public field, using the game assembly to
/// tell project scripts apart from engine types.
/// </summary>
public static class Boot
{
    // What a screen, scene or the engine outside this project opens, by name.
    public static Dictionary<string, Action> Opens = new Dictionary<string, Action>();

    /// <summary>
    /// The assembly that holds the project's scripts. FreshStatics scans only its types, and Fill
    /// and Part skip fields and types declared in it, so project scripts are never created
    /// automatically as parts.
    /// </summary>
    static readonly Assembly game = typeof(MainMenuListener).Assembly;
    /// <summary>
    /// Stays null until the first FreshStatics call, which takes the snapshot; every later call
    /// restores the statics from it.
    /// </summary>
    static Dictionary<FieldInfo, object> firstStatics;

    // A new play session: fresh engine and game statics, the boot scene, the main menu open.
    public static void Start()
    {
        Host.Reset();
        UFEHost.Reset();
        Advertisement.Reset();
        // Statics are restored before the config, Opens and templates are rebuilt, so anything
        // those steps store in static fields is not overwritten by the restore.
        FreshStatics();
        Opens.Clear();
        UFE.config = Config();
        // Templates runs inside the disposable scope that Host.Assets returns, and that scope is
        // disposed before Scene makes the persistent objects.
        using (Host.Assets())
        {
            Templates();
        }
        Scene();
        // The path matches the one Templates registers the main menu prefab under, so this loads
        // the MainMenuListener template built above and creates a copy of it.
        Object.Instantiate(Resources.Load("Menus/MainMenu"));
        Host.Step();
    }

    // Unity starts each play session with the scripts' static fields as declared.
    static void FreshStatics()
    {
        // Only static fields that are neither const nor readonly are taken, because those two
        // kinds could not be written back. Open generic type definitions are skipped because their
        // fields cannot be read.
        IEnumerable<FieldInfo> fields = game.GetTypes().Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        // On the first call the current values are only recorded and nothing is written, so the
        // first session runs with whatever the statics hold at that point.
        if (firstStatics == null)
        {
            // Each value goes through Copy, so an ICloneable value such as an array is stored as a
            // clone. Values that do not implement ICloneable, such as List<T> or Dictionary, are
            // kept as the same object.
            firstStatics = fields.ToDictionary(f => f, f => Copy(f.GetValue(null)));
            return;
        }
        foreach (KeyValuePair<FieldInfo, object> kv in firstStatics)
        {
            // Restoring also goes through Copy, so the snapshot's own clones stay untouched for
            // the next session.
            kv.Key.SetValue(null, Copy(kv.Value));
        }
    }

    static object Copy(object value)
    {
        // Strings and delegates are excluded even though they are ICloneable, so they are kept as
        // they are. Arrays get Array.Clone, which is a shallow copy: the elements are shared.
        return value is ICloneable c && !(value is string) && !(value is Delegate) ? c.Clone() : value;
    }

    static UFE3D.GlobalInfo Config()
    {
        // Adds one CharacterInfo per name, 31 in all, in list order. Only characterName is set on
        // each.
        UFE3D.GlobalInfo config = new UFE3D.GlobalInfo();
        string[] names = { "Rocky", "Ivan", "Apollo", "Clubber", "Tommy", "Mason", "Duke", "Leo", "Kid", "Spider", "Butch", "Gunn", "Viktor", "Marco", "Jax",
            "Rico", "Sal", "Adonis", "Ricky", "Danny", "Amir", "Tony", "Felix", "Omar", "Bruno", "Nico", "Sergio", "Hugo", "Pablo", "Yuri", "Zeke" };
        foreach (string name in names)
        {
            config.characters.Add(new UFE3D.CharacterInfo { characterName = name });
        }
        return config;
    }

    // The persistent objects of the boot scene, with the project's managers.
    static void Scene()
    {
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        GameObject canvas = Make("Canvas", null, "Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        Make("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
        Make("GroundPos", null, "GroundPos").AddComponent<AudioSource>();

        GameObject header = Make("Header", null, "Header");
        // Fill gives the header script a child object for each of its unset public fields.
        Fill(header.AddComponent<HeaderMenuListener>(), header.transform);
        GameObject ui = Make("UI", null, "UI");
        ui.AddComponent<AdController>();
        ui.AddComponent<PluginCallBacksManager>();
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        BackgroundMusicController controller = music.AddComponent<BackgroundMusicController>();
        Fill(controller, music.transform);
        // Fill runs first, so any part it created for MapMenus is dropped here and the controller
        // starts with none.
        controller.MapMenus = null;
        Make("LevelSelection").AddComponent<LevelSelectionManager>();
        GameObject bridge = Make("UFEBridge");
        Fill(bridge.AddComponent<UFEBridgeScript>(), bridge.transform);
        // Relies on UFEBridgeScript.instance having been assigned by the time AddComponent on the
        // line above returns.
        UFEBridgeScript.instance.HeaderMenu = header;
        // Only these six objects are kept across scene loads. EventSystem, GroundPos and
        // LevelSelection are left out.
        foreach (GameObject go in new[] { camera, canvas, header, ui, music, bridge })
        {
            Object.DontDestroyOnLoad(go);
        }
    }

    static void Templates()
    {
        // Registers 14 fighter templates and 14 avatars under "Players/1" to "Players/14" and
        // "Avatars/1" to "Avatars/14", matching the 14 selection cells that PlayerSelection
        // builds.
        for (int i = 1; i <= 14; i++)
        {
            Host.Register("Players/" + i, Fighter("Fighter " + i));
            Host.Register("Avatars/" + i, new Sprite { name = "Avatar " + i });
        }
        Host.Register("Players/Karatte", new RuntimeAnimatorController { name = "Karatte" });
        Host.Register("MC_ControllerNew", new RuntimeAnimatorController { name = "MC_ControllerNew" });
        foreach (string blank in new[] { "Menus/ComboSelectionMenu", "Menus/MapMenu", "Menus/StatsMenu", "Menus/SuddenDeathTournament", "SubMenus/VersusMenu" })
        {
            // The object is named after the text following the first slash, so
            // "SubMenus/VersusMenu" gives "VersusMenu". With no slash, IndexOf returns -1 and
            // Substring(0) keeps the whole path.
            Host.Register(blank, Make(blank.Substring(blank.IndexOf('/') + 1)));
        }
        Prefab<LevelsMenuListener>("Menus/LevelsMenu");
        Prefab<FloatingText>("Prefabs/PopUpTextParentLight");
        Prefab<FloatingText>("Prefabs/PopUpTextParentHeavy");

        MainMenuListener main = Prefab<MainMenuListener>("Menus/MainMenu");
        // Both images are children of the toggle, which Fill has already created as a part.
        Make("Background", main.musicToggle.transform).AddComponent<Image>();
        Make("SoundOn", main.musicToggle.transform).AddComponent<Image>();
        // The toggle's onValueChanged is bound to SoundOnOff. Commands.Tap drives a Toggle by
        // setting isOn rather than by invoking the event.
        Host.Bind(main.musicToggle.onValueChanged, main, "SoundOnOff");
        main.PlayButton.AddComponent<Animator>();
        // Hide dereferences each object, so these fields must already hold GameObjects that Fill
        // created.
        Hide(main.settingsCanvas, main.TutorialImage, main.arrow);
        Bind(main.settingsCanvas, main, "Menu");
        Bind(main.PlayButton, main, "PressPlay");
        Bind(main.DisableAdButton, main, "AdsBlock");
        // Each handler gets its own child button named after it. Tap finds buttons by target type
        // and method name, not by object name.
        Buttons(main, "exitButton", "quickStartButtonClicked", "GoToCareerModeScreen", "editPlayerButtonClicked", "settingButtonClicked", "clearAllClicked",
            "RateUsButtonClicked", "moreGames", "YoutubeLink", "FacebookLink", "WatchVideoAdsClicked", "multiEnemiesButtonClicked", "Settings", "PressStats",
            "RestorePurchase", "CoinsVideoClicked");
        // The same object also stays registered as "Menus/MainMenu", so both lookups return one
        // template.
        UFEHost.Templates["MainMenu"] = main.gameObject;

        EpisodeMenuScript episode = Prefab<EpisodeMenuScript>("Menus/EpisodeMenu");
        episode.dailyChallengeButton.AddComponent<Image>();
        Bind(episode.dailyChallengeButton, episode, "playDailyChallengeButton");
        episode.layer.AddComponent<Image>();
        episode.remainingTime.gameObject.AddComponent<Animator>();
        episode.PlayButton.AddComponent<Animator>();
        Hide(episode.TutorialImage, episode.arrow);
        Bind(episode.unlockModesBtn, episode, "UnlockAllModes2");
        Buttons(episode, "Back", "quickStartButtonClicked", "GoToCareerModeScreen", "multiEnemiesButtonClicked", "ComingSoon");
        // Mode 1 to 4 each pass their number as the bound argument. Tap compares that argument
        // with its text case-insensitively, so "tap EpisodeMenuScript.comboSelectionMenu 3"
        // presses the "Mode 3" button.
        for (int mode = 1; mode <= 4; mode++)
        {
            Bind(Make("Mode " + mode, episode.transform), episode, "comboSelectionMenu", mode);
        }

        PlayerSelection();
        PlayerPreviewMenuListener preview = Prefab<PlayerPreviewMenuListener>("Menus/PlayerPreviewMenu");
        Bind(preview.buybutton, preview, "buy");
        Buttons(preview, "back");
        Hide(preview.updatePanel);
        // These buttons sit under updatePanel, which was just hidden. Tap only looks at objects
        // active in the hierarchy, so they cannot be pressed until the panel is shown.
        Bind(Make("Power", preview.updatePanel.transform), preview, "addPower");
        Bind(Make("Stamina", preview.updatePanel.transform), preview, "addStamina");
        WatchAddAlertDialogEditePlayer unlock = Prefab<WatchAddAlertDialogEditePlayer>("SubMenus/UnlockCharacterDialog");
        // maxValue is set after Prefab's Fill has created the TotalAdds part.
        unlock.TotalAdds.maxValue = 2;
        Bind(unlock.DisableAdButton, unlock, "AdsBlock");
        Buttons(unlock, "UnlockPlayerWithAdds", "UnlockPlayerWithCoins", "Closed");

        AlertDialogManager alert = Prefab<AlertDialogManager>("SubMenus/AlertDialog");
        Bind(alert.closeButton, alert, "closeButtonClicked");
        Hide(alert.coinSound);
        Buttons(alert, "okButtonClicked");
        CoinsVideoDialogManager coinsVideo = Prefab<CoinsVideoDialogManager>("SubMenus/CoinsVideoDialog");
        Bind(coinsVideo.closeButton, coinsVideo, "closeButtonClicked");
        Buttons(coinsVideo, "okButtonClicked", "WatchVideoAdsClicked");
        Buttons(Prefab<CoinsAlertDialog>("SubMenus/CoinsAlertDialog"), "okButtonClicked");
        KnockoutManager knockout = Prefab<KnockoutManager>("SubMenus/KnockoutEndSummary");
        // The summary script shares the knockout's object and transform, so its parts and its ok
        // button become siblings of the knockout's own parts.
        KnockoutSummaryManager summary = knockout.gameObject.AddComponent<KnockoutSummaryManager>();
        Fill(summary, knockout.transform);
        Buttons(summary, "okButtonClicked");
        Bind(knockout.nextLevelBtn, knockout, "playNextLevelBtnClicked");
        Bind(knockout.quitBtn, knockout, "quitBtnClicked");
        // Size 5 applies to every engine-typed array field of the script, not only stars.
        GiveStarDialogManager rating = Prefab<GiveStarDialogManager>("SubMenus/5StarRatingDialog", 5);
        for (int i = 0; i < rating.stars.Length; i++)
        {
            // Each star is renamed "0" to "4" and passed itself as the bound argument. Same
            // compares Objects by name, so "tap GiveStarDialogManager.starButtonClicked 2" presses
            // the third star.
            rating.stars[i].name = i.ToString();
            Make("Lit", rating.stars[i].transform).AddComponent<Image>();
            Bind(rating.stars[i], rating, "starButtonClicked", rating.stars[i]);
        }
        Bind(rating.OkButton, rating, "okClicked");
        Buttons(rating, "exitButtonClicked");
        // With a null path the object is named after its type and is not registered. It can be
        // reached only through Opens["NoVideoAlertDialog"].
        NoVideoAlertDialogManager noVideo = Prefab<NoVideoAlertDialogManager>(null);
        Buttons(noVideo, "okButtonClicked");
        Opening("NoVideoAlertDialog", noVideo.gameObject);

        Screens();
        GameObject warmUp = WarmUp();
        // Each open selects both fighters through the bridge first, and only then creates a copy
        // of the warm-up template.
        Opens["WarmUp"] = () =>
        {
            // The versus menu puts both fighters in before the entrance.
            UFEBridgeScript.instance.selectMyPlayer();
            UFEBridgeScript.instance.selectEnemy();
            Object.Instantiate(warmUp);
        };
        // The battle GUI's pause button, the engine's own.
        Opens["Pause"] = () => UFE.PauseGame(true);
        UFEHost.Templates["Battle"] = Battle();
        DemoSceneRun demo = Prefab<DemoSceneRun>(null);
        Buttons(demo, "MainMenu", "SideMenu", "VSMenu", "YouWon", "Reset");
        Opening("Demo", demo.gameObject);
    }

    static void Opening(string name, GameObject template)
    {
        // Every call creates a new copy, and the template itself is left in place for the next
        // open.
        Opens[name] = () => Object.Instantiate(template);
    }

    static void PlayerSelection()
    {
        // Size 0 gives every array field an empty array. SelectCells and locks are then replaced
        // below.
        PlayerSelectionMenuListener select = Prefab<PlayerSelectionMenuListener>("Menus/PlayerSelectionMenu", 0);
        Transform content = Make("content", select.transform).transform;
        select.SelectCells = new GameObject[14];
        select.locks = new GameObject[13];
        for (int i = 0; i < 14; i++)
        {
            // The fighter item inside each cell is named "1" to "14". Commands.Drag uses that name
            // to find the item to drag.
            select.SelectCells[i] = Cell("Cell " + (i + 1), content, (i + 1).ToString(), select);
            if (i > 0)
            {
                // Cell creates Frame, then Lock, then the item, so child index 1 is always the
                // lock. Cell 1 has no lock entry: for example i = 3 stores Cell 4's lock at
                // locks[2], which is why the array holds 13 entries.
                select.locks[i - 1] = select.SelectCells[i].transform.GetChild(1).gameObject;
            }
        }
        Transform team = Make("team", select.transform).transform;
        // The two final cells get no fighter item and start empty.
        select.finalCells = new[] { Cell("Final 1", team, null, select), Cell("Final 2", team, null, select) };
        select.scrolRect = Make("Scroll", select.transform).AddComponent<ScrollRect>();
        Bind(select.DoneButton, select, "DoneButtonClicked");
        Bind(select.backButton, select, "back");
        Bind(select.unlockAllBtn, select, "UnlockAllPlayersButtonByinApp");
        Buttons(select, "RightScrollClicked", "LeftScrollClicked");
        // Done and Back start hidden, so Tap cannot press them until the menu shows them.
        Hide(select.TutorialImage, select.DoneButton, select.backButton);
        // Fill named this part after its field, so it is renamed here afterwards.
        select.TutorialImage.name = "tutorialMask";
    }

    // A fighter cell: frame, lock, then the fighter item that is dragged between cells.
    static GameObject Cell(string name, Transform parent, string item, PlayerSelectionMenuListener select)
    {
        GameObject cell = Make(name, parent);
        cell.AddComponent<DragAndDropPlayerCell>();
        Make("Frame", cell.transform);
        Make("Lock", cell.transform);
        if (item != null)
        {
            GameObject fighter = Make(item, cell.transform);
            fighter.AddComponent<Image>();
            fighter.AddComponent<DragAndDropPlayer>();
            // The bound argument is the fighter object itself, so "tap
            // PlayerSelectionMenuListener.PlayerCellClicked 5" matches the item named "5".
            Bind(fighter, select, "PlayerCellClicked", fighter);
        }
        return cell;
    }

    static GameObject Fighter(string name)
    {
        GameObject fighter = Make(name);
        fighter.AddComponent<Animator>();
        // Builds the bone chain Hips, then Spine, then LeftHand, using the exact names given here.
        Transform spine = Make("mixamorig:Spine", Make("mixamorig:Hips", fighter.transform).transform).transform;
        Make("mixamorig:LeftHand", spine);
        return fighter;
    }

    // The engine's screens that this project scripts; the rest are blank.
    static void Screens()
    {
        foreach (string blank in new[] { "Options", "CharacterSelection", "StageSelection", "NextBattle", "StoryModeOpening", "StoryModeGameOver", "NetworkGame" })
        {
            // Each blank screen is named after its key with "Screen" appended, for example
            // "OptionsScreen".
            UFEHost.Templates[blank] = Make(blank + "Screen");
        }
        // The engine shows the loading screen itself, once the fighters are chosen; `open` leaves it out.
        Screen<LoadingBattleScreen>("LoadingBattle", "StartBattle");
        Opens.Remove("LoadingBattle");
        Screen<IntroScreen>("Intro", "GoToMainMenu");
        Screen<CreditsScreen>("Credits", "GoToMainMenuScreen");
        Screen<ConnectionLostScreen>("ConnectionLost", "GoToMainMenu", "GoToNetworkGameScreen");
        Screen<StoryModeScreen>("StoryMode", "GoToNextScreen");
        Screen<StoryModeContinueScreen>("StoryModeContinue", "RepeatBattle", "GoToGameOverScreen");
        DefaultVersusModeScreen versus = Screen<DefaultVersusModeScreen>("VersusMode");
        // The Fight button is given a Button but no binding, so Tap cannot press it.
        Make("Fight", versus.transform).AddComponent<Button>();
        Bind(Make("Back", versus.transform), versus, "GoToMainMenu");

        // Size 3 gives every engine-typed array field of the screen three items.
        DefaultVersusModeAfterBattleScreen after = Prefab<DefaultVersusModeAfterBattleScreen>(null, 3);
        Hide(after.replayButton, after.starsSpawner);
        Fill(after.starsSpawner.AddComponent<StarSpawnManager>(), after.starsSpawner.transform, 3);
        after.coins.AddComponent<AudioSource>();
        after.levelSuccessButtons.name = "LevelSuccessButtons";
        // Creates four choices under levelSuccessButtons, which Fill has just made with no
        // children, so child indices 0 to 3 are Choice 0 to 3. Only the first two get a
        // CoinCollectFx with a Coin child.
        for (int i = 0; i < 4; i++)
        {
            Transform button = Make("Choice " + i, after.levelSuccessButtons.transform).transform;
            GameObject fx = Make("Coins", button);
            fx.AddComponent<AudioSource>();
            if (i < 2)
            {
                Fill(fx.AddComponent<CoinCollectFx>(), fx.transform);
                Make("Coin", fx.transform);
            }
        }
        // Choice 3 starts hidden. Choice 0 collects coins and Choice 1 asks for a video ad, while
        // Choice 2 is left unbound.
        Hide(after.levelSuccessButtons.transform.GetChild(3).gameObject);
        Bind(after.levelSuccessButtons.transform.GetChild(0).gameObject, after, "CollectCoins");
        Bind(after.levelSuccessButtons.transform.GetChild(1).gameObject, after, "WatchVideoAdsClicked");
        Bind(after.coinButton, after, "CoinsVideoClicked");
        Bind(after.nextBattleButton, after, "NextBattle");
        Bind(after.repeatBattleButton, after, "RepeatBattle");
        Bind(after.mainMenuButton, after, "GoToMainMenu");
        Bind(after.DisableAdButton, after, "AdsBlock");
        Buttons(after, "RateUsButtonClicked", "GoToCharacterSelectionScreen", "GoToStageSelectionScreen");
        // All three labels start at "0", so Commands.Screen shows them in the screen's texts.
        after.coinLabel.text = after.multipleCoinLabel.text = after.tripleCoins.text = "0";
        // These three buttons are moved under MainButtons with worldPositionStays set to false, so
        // each keeps its local position.
        after.nextBattleButton.transform.SetParent(after.MainButtons.transform, false);
        after.repeatBattleButton.transform.SetParent(after.MainButtons.transform, false);
        after.mainMenuButton.transform.SetParent(after.MainButtons.transform, false);
        UFEHost.Templates["VersusModeAfterBattle"] = after.gameObject;
    }

    static GameObject WarmUp()
    {
        // Size 4 gives every engine-typed array field of the warm-up four items.
        WarmUpPlayersMenuListenerBoxing warm = Prefab<WarmUpPlayersMenuListenerBoxing>(null, 4);
        warm.player1Name.transform.SetParent(Make("Name 1", warm.transform).transform, false);
        warm.player2Name.transform.SetParent(Make("Name 2", warm.transform).transform, false);
        warm.EndTunnelPos.transform.position = new Vector3(0, 5, 200);
        Bind(warm.Button1, warm, "WarmupPlayer2Button");
        Bind(warm.Button2, warm, "StartGame");
        // Both buttons are bound first and then hidden, so they can be tapped only once the
        // warm-up activates them.
        Hide(warm.Button1, warm.Button2);
        // Four fighters are made, each named and tagged the same, and placed under the warm-up so
        // every copy of it carries them.
        foreach (string tag in new[] { "Player1", "Player2", "PlayerPartner", "EnemyPartner" })
        {
            GameObject fighter = Fighter(tag);
            fighter.tag = tag;
            fighter.transform.SetParent(warm.transform, false);
        }
        return warm.gameObject;
    }

    // The fight as the engine shows it: battle GUI, HUD, touch buttons and the two fighters.
    static GameObject Battle()
    {
        DefaultBattleGUI gui = Prefab<DefaultBattleGUI>(null);
        Transform root = gui.transform;
        Make("HUD", root, "HUD");
        Make("Controls", root, "GameController");
        GameObject combos = Make("ComboButtons", root, "ComboButton");
        for (int i = 0; i < 3; i++)
        {
            Make("ComboButton", combos.transform);
        }
        Make("Glow", Make("ObjectComboBtn", root, "ObjectComboBtn").transform);
        Make("Glow", Make("TagBtn", root, "TagBtn").transform);
        Make("Glow", Make("BlockButton", root, "BlockButton").transform);
        // The two fighters are named Player1 and Player2 but, unlike the warm-up's, are not
        // tagged.
        GameObject[] fighters = { Fighter("Player1"), Fighter("Player2") };
        foreach (GameObject fighter in fighters)
        {
            fighter.transform.SetParent(root, false);
            fighter.AddComponent<ControlsScript>();
        }
        GameObject combo = Make("Combo", root);
        Fill(combo.AddComponent<ComboManager>(), combo.transform, 3);
        GameObject tutorial = Make("Tutorial", root);
        TutorialManager manager = tutorial.AddComponent<TutorialManager>();
        // Size 11 applies to the tutorial's engine-typed array fields. BasicButtons is replaced
        // right after with six buttons parented to the GUI root.
        Fill(manager, tutorial.transform, 11);
        manager.BasicButtons = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Tags follow the index: Button0 has no tag, Button1 to Button4 take their own names
            // as tags, and Button5 is tagged "pauseButton".
            manager.BasicButtons[i] = Make("Button" + i, root, i >= 1 && i <= 4 ? "Button" + i : i == 5 ? "pauseButton" : null);
            Make("Glow", manager.BasicButtons[i].transform);
        }
        // manager.Block must be a GameObject that Fill created, or reading its transform fails.
        Make("Glow", manager.Block.transform);
        GameObject joystick = Make("joystick", root, "joystick");
        foreach (string part in new[] { "Base", "Stick", "Hint" })
        {
            Make(part, joystick.transform);
        }
        // The tutorial's player and opponent are the two fighters inside this same template.
        manager.Player = fighters[0];
        manager.Opponent = fighters[1];
        GameObject effects = Make("Effects", root);
        InGameEffectsMenuManager blood = effects.AddComponent<InGameEffectsMenuManager>();
        Fill(blood, effects.transform);
        // Hide dereferences each object, so all three blood fields must hold GameObjects that Fill
        // created.
        Hide(blood.ownPlayerBlood, blood.opponentPlayerBlood, blood.ownPlayerLowPowerBlood);
        DefaultPauseScreen pause = Prefab<DefaultPauseScreen>(null);
        Buttons(pause, "ResumeGame", "RestartGame", "GoToMainMenu");
        UFEHost.Templates["Pause"] = pause.gameObject;
        PinUpDialogListener pin = Prefab<PinUpDialogListener>(null);
        Buttons(pin, "StandUp", "CloseButton");
        // The Image is added to the fill part that Fill created, and its fillAmount starts at 1.
        pin.fillImg.AddComponent<Image>().fillAmount = 1;
        Opening("PinUpDialog", pin.gameObject);
        return gui.gameObject;
    }

    // A prefab whose root holds script T (registered under path, if any); what its fields point
    // at becomes children named after the fields, arrays of the given size.
    static T Prefab<T>(string path, int size = 0) where T : MonoBehaviour
    {
        // Names the root after the type when there is no path, otherwise after the text following
        // the first slash: "Menus/LevelsMenu" becomes "LevelsMenu".
        GameObject root = Make(path == null ? typeof(T).Name : path.Substring(path.IndexOf('/') + 1));
        T script = root.AddComponent<T>();
        // Fill runs before Register, so the registered template already has all of its parts.
        Fill(script, root.transform, size);
        if (path != null)
        {
            Host.Register(path, root);
        }
        return script;
    }

    static void Fill(MonoBehaviour script, Transform parent, int size = 0)
    {
        // Takes public instance fields, including inherited ones. A field is skipped when its
        // declaring type is outside the game assembly, or when it already holds a live Object;
        // Unity's == treats destroyed objects as null.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.DeclaringType.Assembly != game || f.GetValue(script) is Object o && o != null)
            {
                continue;
            }
            Type t = f.FieldType;
            // Only arrays of engine Object types are filled, for example a "stars" array of size 3
            // gets "stars 0", "stars 1" and "stars 2". Arrays of project scripts or of non-Object
            // types are left untouched, and a size of 0 gives an empty array.
            if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()) && t.GetElementType().Assembly != game)
            {
                Array items = Array.CreateInstance(t.GetElementType(), size);
                for (int i = 0; i < size; i++)
                {
                    items.SetValue(Part(t.GetElementType(), f.Name + " " + i, parent), i);
                }
                f.SetValue(script, items);
            }
            else if (!t.IsArray)
            {
                object part = Part(t, f.Name, parent);
                // When Part returns null, as it does for numbers, strings or project scripts, the
                // field keeps its current value.
                if (part != null)
                {
                    f.SetValue(script, part);
                }
            }
        }
    }

    static object Part(Type t, string name, Transform parent)
    {
        if (t == typeof(GameObject))
        {
            return Make(name, parent);
        }
        if (t == typeof(Transform))
        {
            return Make(name, parent).transform;
        }
        // Engine and library components get a new child named after the field, and the component
        // is returned rather than the object.
        if (typeof(Component).IsAssignableFrom(t) && t.Assembly != game)
        {
            return Make(name, parent).AddComponent(t);
        }
        // These asset types are created through their parameterless constructors and named after
        // the field. They have no parent.
        if (t == typeof(Material) || t == typeof(Texture) || t == typeof(AudioClip) || t == typeof(Sprite))
        {
            Object asset = (Object)Activator.CreateInstance(t);
            asset.name = name;
            return asset;
        }
        return null;
    }

    public static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false to SetParent keeps the local position, so the new object sits at its
            // parent's origin.
            go.transform.SetParent(parent, false);
        }
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (GameObject go in objects)
        {
            // A null entry throws here, so every object passed in must exist.
            go.SetActive(false);
        }
    }

    // Buttons of their own on the script's object, one for each of those handlers.
    static void Buttons(MonoBehaviour script, params string[] handlers)
    {
        foreach (string handler in handlers)
        {
            // Each handler gets its own child button, named after the handler, parented to the
            // script's object.
            Bind(Make(handler, script.transform), script, handler);
        }
    }

    // An engine screen's template with its buttons; `open` shows it as the engine shows one.
    static T Screen<T>(string name, params string[] handlers) where T : UFEScreen
    {
        T screen = Prefab<T>(null);
        Buttons(screen, handlers);
        UFEHost.Templates[name] = screen.gameObject;
        // Opening this entry asks UFEHost to show the screen by name rather than creating a copy
        // directly.
        Opens[name] = () => UFEHost.Show(name);
        return screen;
    }

    // The button on that object calls the handler, as bound in the prefab.
    static void Bind(GameObject button, Object target, string method, object arg = null)
    {
        // An existing Button is reused, so a second Bind on the same object adds another
        // persistent listener to the same onClick.
        Button b = button.GetComponent<Button>() ?? button.AddComponent<Button>();
        // With no argument the handler is bound without one, and Tap then accepts any argument
        // text for it. A boxed 0 is not null, so it still takes the argument path.
        if (arg == null)
        {
            Host.Bind(b.onClick, target, method);
        }
        else
        {
            Host.Bind(b.onClick, target, method, arg);
        }
    }
}
