/*
 * Builds, in code, the objects of the two scenes that the player loads by index: a logo screen,
 * and the main level with its moving camera rig, land generator, spawners, hero prefabs and menu
 * canvas. Register hands each builder to Engine, and Program calls Register before loading index
 * 0. Each builder wires components together by setting their fields directly. Small helpers (Obj,
 * Box, Panel, Label, Btn) each create one object and return it. Names and activity matter outside
 * this file too: Program's click and look commands find the object named Canvas and walk its
 * active children by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The game's two scenes as the editor would hold them, with blank placeholders for art: scene 0
/// "logo" and scene 1 "mainlevel". Prefabs are kept under an inactive holder, so they never run.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Unity's built-in Ignore Raycast layer index. The trigger objects below use it, while the
    /// solid ground blocks, StartGround and obstacles keep layer 0.
    /// </summary>
    const int IgnoreRaycast = 2;
    /// <summary>
    /// Length of one land piece along x. Piece builds its trigger, its NormalPos marker and its
    /// full-length ground block from this value, so a piece spans local x 0 to 10 and NormalPos
    /// sits at its right edge.
    /// </summary>
    const float PieceWidth = 10f;

    /// <summary>
    /// Engine keeps each builder under its index and name. Program calls this before
    /// Application.LoadLevel(0), so the logo has to be registered at index 0 by then.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, "logo", BuildLogo);
        Engine.RegisterScene(1, "mainlevel", BuildMainLevel);
    }

    /// <summary>
    /// The logo scene is a logo component plus a Canvas with one label, so Program's look command
    /// prints "Logo: STUDIO LOGO" here.
    /// </summary>
    static void BuildLogo()
    {
        Obj("logo").AddComponent<logo>();
        Label("Logo", Obj("Canvas").transform, "STUDIO LOGO");
    }

    /// <summary>
    /// Builds the whole main level in one pass. Order matters where a later step reads an earlier
    /// object. The holder is deactivated before any prefab is made. Spawners and Creator get their
    /// prefabs only after their components exist. BuildUi runs last because it needs creator,
    /// meteors and the Canvas.
    /// </summary>
    static void BuildMainLevel()
    {
        // Kept objects: each destroys its own copy when a reload brings another.
        Obj("SoomlaInit").AddComponent<SoomlaInit>();
        Obj("RandomProvider").AddComponent<RandomProvider>();
        GameObject ads = Obj("AdManager");
        ads.AddComponent<AdManager>();
        ads.AddComponent<AppodealAd>();
        // Music is created with volume 0 and is not played, while MusicMenu starts playing at
        // once. They are tagged Music and Music_menu.
        Obj("Music", null, 0, 0, "Music").AddComponent<AudioSource>().volume = 0f;
        AudioSource menuMusic = Obj("MusicMenu", null, 0, 0, "Music_menu").AddComponent<AudioSource>();
        menuMusic.Play();

        // The holder is deactivated before any prefab is built. Obj parents each new object before
        // any component is added, so every prefab component is attached to an object that is
        // already inactive in the hierarchy.
        Transform prefabs = Obj("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        // Camera rig: it carries the camera, the land creator, the spawners and the destroyers.
        GameObject rig = Obj("CameraRig", null, 0, 3);
        // The rig starts at (0, 3) and is given velocity (10, 0), and every child below moves with
        // it. Child positions are offsets from the rig, so the Creator at (5, -3) starts at world
        // (5, 0).
        rig.AddComponent<RelentlessMove2>().velocity = new Vector2(10f, 0f);
        GameObject cam = Obj("Main Camera", rig.transform, 0, 0, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        // Three background colours for camerafon, given as RGBA bytes.
        cam.AddComponent<camerafon>().fonColors = new Color32[] { new Color32(20, 24, 60, 255), new Color32(60, 20, 40, 255), new Color32(10, 50, 40, 255) };
        cam.AddComponent<CameraAspect>();
        // Two parallax layers that differ only in speed, 0.02 and 0.05. Both are named Background.
        foreach (float speed in new[] { 0.02f, 0.05f })
        {
            GameObject layer = Obj("Background", rig.transform, 0, 0);
            layer.AddComponent<SpriteRenderer>();
            layer.AddComponent<BackgroundParallax>().speed = speed;
        }

        // BottomDestroyer is a 300 by 2 trigger 18 below the rig, so it is at world y -15 at
        // start. DestroyerBehind is a 1 by 60 trigger 40 behind the rig. Both ride along with the
        // rig.
        GameObject bottom = Obj("BottomDestroyer", rig.transform, 0, -18, null, IgnoreRaycast);
        Box(bottom, 300f, 2f, true);
        bottom.AddComponent<Destroyer>();
        GameObject behind = Obj("DestroyerBehind", rig.transform, -40, 0, null, IgnoreRaycast);
        Box(behind, 1f, 60f, true);
        behind.AddComponent<Destroyer_object>();

        // Defences come before the creator, so they act first at game start.
        GameObject shield = Obj("MeteorDefence", rig.transform, 20, 20, null, IgnoreRaycast);
        // The shield is an 80 by 2 trigger, 20 ahead of and 20 above the rig, and its collider is
        // created disabled. Its DefenceEnabler is flagged as the meteor defence and gets that
        // collider as its component. ObstacleDefence's enabler gets its component further down,
        // once the obstacle Spawner exists.
        BoxCollider2D shieldBox = Box(shield, 80f, 2f, true);
        shieldBox.enabled = false;
        shield.AddComponent<Destroyer_object>();
        DefenceEnabler meteorDefence = shield.AddComponent<DefenceEnabler>();
        meteorDefence.isMeteorDefense = true;
        meteorDefence.component = shieldBox;
        DefenceEnabler obstacleDefence = Obj("ObstacleDefence", rig.transform).AddComponent<DefenceEnabler>();

        // Creator's 1 by 10 trigger sits at rig offset (5, -3). The land, cave, spawner, meteor
        // and sweep components all share this one object.
        GameObject creatorObj = Obj("Creator", rig.transform, 5, -3, null, IgnoreRaycast);
        Box(creatorObj, 1f, 10f, true);
        Creator creator = creatorObj.AddComponent<Creator>();
        LandBaron baron = creatorObj.AddComponent<LandBaron>();
        CaveLand cave = creatorObj.AddComponent<CaveLand>();
        // Two Spawner components sit on the same object. They differ only through the fields set
        // below, and speedUps is the one marked isSpeedSpawner.
        Spawner obstacles = creatorObj.AddComponent<Spawner>();
        Spawner speedUps = creatorObj.AddComponent<Spawner>();
        MeteorSpawner meteors = creatorObj.AddComponent<MeteorSpawner>();
        InitialSweep sweep = creatorObj.AddComponent<InitialSweep>();
        sweep.creator = creatorObj.transform;
        sweep.xmax = 60f;
        sweep.xdelta = 20f;
        sweep.speed = 30f;
        // This is set here because the obstacle Spawner is only added above, while its enabler was
        // created earlier with the other defence.
        obstacleDefence.component = obstacles;

        // Reverter and EndSwitch are children of the Creator, so they move with it. The reverter
        // sits at the Creator's position and EndSwitch 140 behind it, and both are 1 by 10
        // triggers. The reverter keeps EndSwitch's transform.
        GameObject reverter = Obj("Reverter", creatorObj.transform, 0, 0, null, IgnoreRaycast);
        Box(reverter, 1f, 10f, true);
        GameObject endSwitch = Obj("EndSwitch", creatorObj.transform, -140, 0, "Endswitch", IgnoreRaycast);
        Box(endSwitch, 1f, 10f, true);
        reverter.AddComponent<Reverter>().endSwitch = endSwitch.transform;

        // TribbleHolder is a root object, not part of the rig. Its tribble is the inactive prefab
        // that Tribble builds.
        GameObject tribbles = Obj("TribbleHolder");
        TribbleHolder holder = tribbles.AddComponent<TribbleHolder>();
        holder.tribbleObj = Tribble(prefabs);

        // Land: the start ground, the first piece that starts the chain, and the piece prefabs.
        GameObject start = Obj("StartGround", null, -15, -2, "ground");
        // StartGround's solid 50 by 4 box is centred at (-15, -2), so it spans x -40 to 10 and y
        // -4 to 0. FirstGround is placed at x 10, so the chain of pieces begins exactly at the
        // start ground's right edge, and both tops are at y 0.
        Box(start, 50f, 4f, false);
        // FirstGround is the only piece built active in the scene. Every other piece goes under
        // the inactive holder as a prefab.
        Piece("FirstGround", null, 10f, "plain");
        // Sets by kind: set 1 has two plain pieces and a gap, set 2 has fire and a plain step, and
        // set 3 has wind and a wide plain piece.
        baron.groundSet1 = new[] { Piece("Plain", prefabs, 0, "plain"), Piece("Gap", prefabs, 0, "gap"), Piece("Flat", prefabs, 0, "plain") };
        baron.groundSet2 = new[] { Piece("Fire", prefabs, 0, "fire"), Piece("Step", prefabs, 0, "plain") };
        baron.groundSet3 = new[] { Piece("Wind", prefabs, 0, "wind"), Piece("Wide", prefabs, 0, "plain") };
        baron.enable2SetAfter = 10;
        baron.enable3SetAfter = 20;
        // The cave set holds a start, an end and two middle pieces. Piece gives each of them a
        // roof block at height 10 over a span that depends on its kind.
        cave.caveSet = new[] { Piece("CaveStart", prefabs, 0, "caveStart"), Piece("CaveEnd", prefabs, 0, "caveEnd"),
            Piece("CaveMiddle", prefabs, 0, "cave"), Piece("CaveMiddle2", prefabs, 0, "cave") };
        cave.minLength = 3;
        cave.maxLength = 6;
        cave.enableAfterMin = 8;
        cave.enableAfterMax = 15;

        // The two coin prefabs differ only in coinCost, 1 and 2.
        creator.coin1 = Coin("Coin", prefabs, 1);
        creator.coin2 = Coin("Coin2", prefabs, 2);
        GameObject hiScoreLine = Obj("HiScoreLine", prefabs);
        hiScoreLine.AddComponent<SpriteRenderer>();
        creator.HiScoreLine = hiScoreLine;
        List<GameObject> heroes = new List<GameObject>();
        // Makes one hero prefab per MINIKS value. Enum.GetValues returns values in ascending
        // numeric order, so minimans follows the enum's numbers. CharacterPanel stores (int)kind
        // as manIndex, and that equals the array position when those numbers run 0, 1, 2 with no
        // gaps.
        foreach (MINIKS kind in System.Enum.GetValues(typeof(MINIKS)))
            heroes.Add(Hero(kind, prefabs));
        creator.minimans = heroes.ToArray();
        // SpawnPosition is a root object at the origin. RebornSpawnPosition rides on the rig, 5
        // behind it and 4 above it.
        creator.minimanSpawnPosition = Obj("SpawnPosition").transform;
        creator.rebornSpawnPosition = Obj("RebornSpawnPosition", rig.transform, -5, 4).transform;

        obstacles.objectsToSpawn = new[] { Obstacle(prefabs) };
        // Each spawner's base position is an object on the rig, so spawn points move along with
        // the camera. Obstacles start 35 ahead and 12 above, with a downward base force.
        obstacles.positionBase = Obj("ObstacleBase", rig.transform, 35, 12).transform;
        obstacles.positionRandomBounds = new Vector3(5f, 0f, 0f);
        obstacles.forceBase = new Vector2(0f, -5f);
        obstacles.forceRandomBounds = new Vector2(2f, 2f);
        obstacles.timeOffset = 3f;
        obstacles.timePeriod = 4f;
        // The speed-up is a tall 1 by 8 trigger tagged Destructible, with speedChange 0.05. It
        // exists only as a prefab under the holder.
        GameObject speedUp = Obj("SpeedUp", prefabs, 0, 0, "Destructible", IgnoreRaycast);
        Box(speedUp, 1f, 8f, true);
        speedUp.AddComponent<SpeedSwitch>().speedChange = 0.05f;
        speedUps.objectsToSpawn = new[] { speedUp };
        speedUps.positionBase = Obj("SpeedUpBase", rig.transform, 55, 2.5f).transform;
        speedUps.isSpeedSpawner = true;
        speedUps.timeOffset = 8f;
        speedUps.timePeriod = 10f;

        // It is named Canvas because Program finds the UI root with GameObject.Find("Canvas").
        // BuildUi hangs all the menus under it.
        GameObject canvas = Obj("Canvas");
        meteors.objectsToSpawn = new[] { Meteor(prefabs) };
        // Meteors start 40 ahead of and 30 above the rig, with a base force of (-10, -20) pointing
        // back and down. meteorCount is 3 and meteorTimeOffset is 0.5.
        meteors.positionBase = Obj("MeteorBase", rig.transform, 40, 30).transform;
        meteors.positionRandomBounds = new Vector3(8f, 0f, 0f);
        meteors.forceBase = new Vector2(-10f, -20f);
        meteors.forceRandomBounds = new Vector2(3f, 3f);
        meteors.timeOffset = 6f;
        meteors.timePeriod = 12f;
        meteors.meteorCount = 3;
        meteors.meteorTimeOffset = 0.5f;

        BuildUi(canvas.transform, creator, meteors);
    }

    /// <summary>
    /// Builds the menu canvas and wires MenuManager and MainMenuManager, both on the Canvas object,
    /// to their panels and labels. Button names here are the names Program's click command matches.
    /// Buttons under a Panel start inactive, so they cannot be clicked until that panel is active.
    /// </summary>
    static void BuildUi(Transform canvas, Creator creator, MeteorSpawner meteors)
    {
        MenuManager menu = canvas.gameObject.AddComponent<MenuManager>();
        MainMenuManager main = canvas.gameObject.AddComponent<MainMenuManager>();
        menu.creator = creator;

        // The menu title panel holds the menu buttons, so both go when a game starts.
        menu.StartPanel2 = Label("StartPanel2", canvas, "BEST RUNNER").gameObject;
        GameObject buttons = Obj("ButtonPanel", menu.StartPanel2.transform);
        main.buttonPanel = buttons;
        Transform b = buttons.transform;
        // Btn puts the label text on the button object itself. So look prints a line such as
        // "StartPanel2/ButtonPanel/ShowCharacterSelectPanel [button]: CHARACTERS". The NEW! alert
        // is a child label of this button.
        Button characters = Btn("ShowCharacterSelectPanel", b, "CHARACTERS", () => main.ShowCharacterSelectPanel());
        main.manBuyAlert = Label("BuyAlert", characters.transform, "NEW!").gameObject;
        Btn("ShowPowerUpPanel", b, "POWER-UPS", () => main.ShowPowerUpPanel());
        Btn("ShowAboutPanel", b, "ABOUT", () => main.ShowAboutPanel());
        Btn("ShowAchivements", b, "ACHIEVEMENTS", () => main.ShowAchivements());
        Btn("ShowLeaderboard", b, "LEADERBOARD", () => main.ShowLeaderboard());
        // sound_off and sound_on are both built active. Each one calls ToggleSound with the flag
        // shown, and main keeps both objects.
        main.sound_off = Btn("sound_off", b, "SOUND ON", () => main.ToggleSound(false)).gameObject;
        main.sound_on = Btn("sound_on", b, "SOUND OFF", () => main.ToggleSound(true)).gameObject;
        Btn("URLFacebook", b, "FACEBOOK", () => main.URLFacebook());
        Btn("URLVK", b, "VK", () => main.URLVK());
        Btn("URLWeb", b, "WEB", () => main.URLWeb());
        Btn("URLtweeter", b, "TWITTER", () => main.URLtweeter());
        Btn("URLCommute", b, "COMMUTE", () => main.URLCommute());
        Btn("URLTheDot", b, "THE DOT", () => main.URLTheDot());
        // The TEST buttons are built and wired like every other menu button, so they are active
        // and clickable from the start.
        Btn("URLTestCheat", b, "TEST URL", () => main.URLTestCheat());
        Btn("Add100Coins", b, "TEST +100", () => main.Add100Coins());
        Btn("ClearAllCheat", b, "TEST CLEAR ALL", () => main.ClearAllCheat());
        Btn("ClearCoinsCheat", b, "TEST CLEAR COINS", () => main.ClearCoinsCheat());
        Btn("AddDistanceCheat", b, "TEST +1000 M", () => main.AddDistanceCheat());
        Btn("AddFireDeathsCheat", b, "TEST +50 FIRE DEATHS", () => main.AddFireDeathsCheat());
        Btn("AddPlaysCheat", b, "TEST +50 PLAYS", () => main.AddPlaysCheat());
        Btn("ChallengetoOneCheat", b, "TEST CHALLENGE 1", () => main.ChallengetoOneCheat());
        // LoadingText is a direct child of the Canvas and is switched off at once.
        main.loadingtext = Label("LoadingText", canvas, "LOADING...").gameObject;
        main.loadingtext.SetActive(false);

        GameObject about = Panel("AboutPanel", canvas);
        Label("Text", about.transform, "An endless runner. Tap to jump.");
        Btn("HideAboutPanel", about.transform, "BACK", () => main.HideAboutPanel());
        main.AboutPanel = about;

        // StartPanel is a button with no text of its own, and clicking it runs StartGame. Its
        // TapText child starts empty and is handed to RebornAutoStarter. It is built with Btn, not
        // Panel, so it starts active.
        Button startPanel = Btn("StartPanel", canvas, null, () => menu.StartGame());
        Text tapText = Label("TapText", startPanel.transform, "");
        startPanel.gameObject.AddComponent<RebornAutoStarter>().text = tapText;
        // The challenge widget's four labels start empty and are children of the widget object.
        ChallengeWidget widget = Obj("ChallengeWidget", startPanel.transform).AddComponent<ChallengeWidget>();
        widget.titleText = Label("Title", widget.transform, "");
        widget.challengeText = Label("Challenge", widget.transform, "");
        widget.progressText = Label("Progress", widget.transform, "");
        widget.rewardText = Label("Reward", widget.transform, "");
        // Chained assignment gives both managers the same StartPanel object, and HUD below is
        // shared the same way, so a change either manager makes to it is seen by the other.
        main.StartPanel = menu.StartPanel = startPanel.gameObject;

        GameObject hud = Obj("HUD", canvas);
        main.HUD = menu.HUD = hud;
        menu.distanceDisplay = Label("Distance", hud.transform, "0");
        menu.coinsDisplay = Label("Coins", hud.transform, "0");
        // coinsAnimation is an Animator on the coins label's own object.
        menu.coinsAnimation = menu.coinsDisplay.gameObject.AddComponent<Animator>();
        // Each counter display field gets the holder object, not the Text; the holder's child
        // Count label starts at 0.
        menu.meteorDefenceDisplay = Counter("MeteorDefence", hud.transform);
        menu.obsticleDefenceDisplay = Counter("ObstacleDefence", hud.transform);
        menu.coinAttractorDisplay = Counter("CoinMagnet", hud.transform);
        // The meteor alarm lives in the HUD but is held by the MeteorSpawner, and it starts
        // hidden.
        meteors.alarm = Label("MeteorAlarm", hud.transform, "METEORS!").gameObject;
        meteors.alarm.SetActive(false);

        // The three shop panels come from their own helpers and start inactive like any Panel. The
        // character NEW! alert is added as a child of the selector panel.
        main.characterSelector = CharacterPanel(canvas, main);
        main.manBuyAlertMinik = Label("BuyAlertMinik", main.characterSelector.transform, "NEW!").gameObject;
        main.powerUpSelectorPanel = PowerUpPanel(canvas, main);
        main.crystalSelectorPanel = CrystalPanel(canvas, main);

        // ButtonBlocker is an inactive panel with an Image.
        menu.buttonBloker = Panel("ButtonBlocker", canvas);
        menu.buttonBloker.AddComponent<Image>();

        // LoseMenu holds two distance labels, the Reborn button with a Price label inside it, a
        // second price label beside it, the ad button and RESTART. Reborn has no text of its own,
        // so look shows it only as "LoseMenu/Reborn [button]".
        GameObject lose = Panel("LoseMenu", canvas);
        menu.LoseMenuPanel = lose;
        menu.distanceText = Label("Distance", lose.transform, "");
        menu.distanceTextPause = Label("DistancePause", lose.transform, "");
        Button reborn = Btn("Reborn", lose.transform, null, () => menu.Reborn());
        menu.RebornButton = reborn.gameObject;
        menu.rebornPriceText1 = Label("Price", reborn.transform, "");
        menu.rebornPriceText2 = Label("RebornPrice", lose.transform, "");
        menu.AdButton = Btn("WatchAdWithReword", lose.transform, "WATCH AD +30", () => menu.WatchAdWithReword()).gameObject;
        Btn("RestartGame", lose.transform, "RESTART", () => menu.RestartGame());

        // The reborn-for-ad dialog gets a RebornForAdTimer with duration 5 and an empty timer
        // label. Its two buttons call MenuManager.
        GameObject adDialog = Panel("RebornForAdDialog", canvas);
        menu.rebornForAdDialog = adDialog;
        Label("Text", adDialog.transform, "WATCH AN AD TO REBORN FOR FREE?");
        RebornForAdTimer timer = adDialog.AddComponent<RebornForAdTimer>();
        timer.duration = 5;
        timer.timerText = Label("Timer", adDialog.transform, "");
        Btn("ShowAdAndReborn", adDialog.transform, "WATCH AD", () => menu.ShowAdAndReborn());
        Btn("ShowChallengeAndLoseMenu", adDialog.transform, "NO, THANKS", () => menu.ShowChallengeAndLoseMenu());

        GameObject challenge = Panel("ChallengePanel", canvas);
        menu.ChallangePanel = challenge;
        ChallengePanel challengePanel = challenge.AddComponent<ChallengePanel>();
        challengePanel.titleText = Label("Title", challenge.transform, "");
        challengePanel.rewardText = Label("Reward", challenge.transform, "");
        Button next = Btn("ShowLoseMenu", challenge.transform, "CONTINUE", () => challengePanel.ShowLoseMenu());
        // A second listener sits beside the one Btn wires, so one click both runs ShowLoseMenu and
        // deactivates the challenge panel.
        next.onClick.AddPersistentListener(() => challenge.SetActive(false));

        // RebornText is a plain label that is kept hidden at build time.
        menu.rebornTextPanel = Label("RebornText", canvas, "").gameObject;
        menu.rebornTextPanel.SetActive(false);
    }

    /// <summary>
    /// Builds the inactive character panel. There is one button per MINIKS value, named after the
    /// value, so "click PYRO" can reach it once the panel is shown. The panel also gets a buy-all
    /// button, crystal and back buttons, and a nested buy dialog.
    /// </summary>
    static CharacterSelector CharacterPanel(Transform canvas, MainMenuManager main)
    {
        GameObject panel = Panel("CharacterSelector", canvas);
        CharacterSelector selector = panel.AddComponent<CharacterSelector>();
        foreach (MINIKS kind in System.Enum.GetValues(typeof(MINIKS)))
        {
            // Passing null leaves onClick empty, so "click NAME" on this button invokes nothing
            // unless other code adds a listener. SelectorButton gets the kind both as the enum and
            // as its int.
            Button button = Btn(kind.ToString(), panel.transform, null, null);
            SelectorButton selectorButton = button.gameObject.AddComponent<SelectorButton>();
            selectorButton.minikIndex = kind;
            selectorButton.manIndex = (int)kind;
            selectorButton.nameText = Label("Name", button.transform, kind.ToString());
            selectorButton.nameText.gameObject.AddComponent<Outline>();
            selectorButton.priceText = Label("Price", button.transform, "");
            selectorButton.statusText = Label("Status", button.transform, "");
            selectorButton.discrText = Label("Description", button.transform, "");
            selectorButton.minikImage = Obj("Image", button.transform).AddComponent<Image>();
            selectorButton.minikImageShadow = Obj("Shadow", button.transform).AddComponent<Image>();
        }
        // The buy-all button is named after PACKS.MINIKS and, like the character buttons, has no
        // listener from Btn.
        BuyAllMiniksButton all = Btn(PACKS.MINIKS.ToString(), panel.transform, null, null).gameObject.AddComponent<BuyAllMiniksButton>();
        all.descrText = Label("Description", all.transform, "");
        all.priceText = Label("Price", all.transform, "");
        Btn("ShowCrystalPanel", panel.transform, "CRYSTALS", () => main.ShowCrystalPanel());
        Btn("HideCharacterSelectorPanel", panel.transform, "BACK", () => main.HideCharacterSelectorPanel());
        // BuyDialog is a panel inside a panel. Its BUY and CANCEL buttons cannot be clicked until
        // both panels are active, because FindButton stops at any object that is not active in the
        // hierarchy.
        GameObject dialog = Panel("BuyDialog", panel.transform);
        Label("Text", dialog.transform, "BUY THIS CHARACTER?");
        Btn("BuyMiniMan", dialog.transform, "BUY", () => selector.BuyMiniMan());
        Btn("HideBuyDialog", dialog.transform, "CANCEL", () => selector.HideBuyDialog());
        selector.buyDialog = dialog;
        return selector;
    }

    /// <summary>
    /// Builds the inactive power-up panel. It has one button for each of the seven listed POWERUPS,
    /// each with four labels, a status background image and an Upgrades holder of five images,
    /// Level0 to Level4. Then come two buy dialogs and the crystal and back buttons.
    /// </summary>
    static GameObject PowerUpPanel(Transform canvas, MainMenuManager main)
    {
        GameObject panel = Panel("PowerUpSelectPanel", canvas);
        PowerUpSelectPanel select = panel.AddComponent<PowerUpSelectPanel>();
        POWERUPS[] kinds = { POWERUPS.COIN_CHANCE, POWERUPS.DOUBLE_COIN, POWERUPS.COIN_MAGNET, POWERUPS.METEOR_DEFENCE,
            POWERUPS.OBSTICLE_DEFENCE, POWERUPS.NOTIME, POWERUPS.TRIPLE_JUMP };
        foreach (POWERUPS kind in kinds)
        {
            Button button = Btn(kind.ToString(), panel.transform, null, null);
            PowerUpButton powerUp = button.gameObject.AddComponent<PowerUpButton>();
            powerUp.powerUp = kind;
            powerUp.nameText = Label("Name", button.transform, "");
            powerUp.descrText = Label("Description", button.transform, "");
            powerUp.priceText = Label("Price", button.transform, "");
            powerUp.statusText = Label("Status", button.transform, "");
            powerUp.statucBgColor = Obj("StatusBg", button.transform).AddComponent<Image>();
            powerUp.upgStatusPanel = Obj("Upgrades", button.transform);
            for (int i = 0; i < 5; i++)
                Obj("Level" + i, powerUp.upgStatusPanel.transform).AddComponent<Image>();
        }
        select.buyDialog1 = Panel("BuyDialog1", panel.transform);
        Label("Text", select.buyDialog1.transform, "BUY THIS POWER-UP?");
        Btn("BuyItem1", select.buyDialog1.transform, "BUY", () => select.BuyItem1());
        // Both dialogs contain a button named HideDialog. FindButton searches depth first and
        // returns the first active, interactable match. With one dialog shown, "click HideDialog"
        // reaches that one; with both shown, it reaches BuyDialog1's.
        Btn("HideDialog", select.buyDialog1.transform, "CANCEL", () => select.HideDialog());
        select.buyDialog2 = Panel("BuyDialog2", panel.transform);
        Label("Text", select.buyDialog2.transform, "BUY THIS POWER-UP?");
        Btn("BuyItem2", select.buyDialog2.transform, "BUY", () => select.BuyItem2());
        Btn("HideDialog", select.buyDialog2.transform, "CANCEL", () => select.HideDialog());
        Btn("ShowCrystalPanel", panel.transform, "CRYSTALS", () => main.ShowCrystalPanel());
        Btn("HidePowerUpPanel", panel.transform, "BACK", () => main.HidePowerUpPanel());
        return panel;
    }

    /// <summary>
    /// Builds the inactive crystal shop with one button per pack, named after the pack. Only the AD
    /// pack gets fixed texts; the other three start with empty labels.
    /// </summary>
    static GameObject CrystalPanel(Transform canvas, MainMenuManager main)
    {
        GameObject panel = Panel("CrystalSelector", canvas);
        panel.AddComponent<CrystalSelector>();
        foreach (PACKS pack in new[] { PACKS.AD, PACKS.SMALL, PACKS.MEDIUM, PACKS.LARGE })
        {
            CrystalButton button = Btn(pack.ToString(), panel.transform, null, null).gameObject.AddComponent<CrystalButton>();
            button.packType = pack;
            bool ad = pack == PACKS.AD;
            button.nameText = Label("Name", button.transform, ad ? "FREE CRYSTALS" : "");
            button.descrText = Label("Description", button.transform, ad ? "Watch an ad for 30 crystals" : "");
            button.priceText = Label("Price", button.transform, ad ? "AD" : "");
        }
        Btn("HideCrystalPanel", panel.transform, "BACK", () => main.HideCrystalPanel());
        return panel;
    }

    // A land piece: the GroundBox root that the Creator meets (a trigger with its Instantiator and
    // Animation), its ground blocks under Base/BaseBox, and what stands on it.
    static GameObject Piece(string name, Transform parent, float x, string kind)
    {
        // The root trigger is 10 by 4, and its offset of 5 shifts it to cover local x 0 to 10
        // instead of -5 to 5. NormalPos marks x 10, and CoinPos marks the middle, 3 above the
        // ground top.
        GameObject root = Obj(name, parent, x, 0, "GroundBox", IgnoreRaycast);
        Box(root, PieceWidth, 4f, true).offset = new Vector2(PieceWidth / 2, 0f);
        Instantiator instantiator = root.AddComponent<Instantiator>();
        instantiator.normalPos = Obj("NormalPos", root.transform, PieceWidth, 0).transform;
        instantiator.coinPos = Obj("CoinPos", root.transform, PieceWidth / 2, 3).transform;
        // The ground_rise clip carries only a name and a length of 1, and the Animation starts
        // disabled.
        Animation animation = root.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = "ground_rise", length = 1f };
        animation.enabled = false;
        Transform blocks = Obj("BaseBox", Obj("Base", root.transform).transform).transform;
        // A gap piece keeps ground only from 0 to 3 and from 7 to 10, leaving a hole 4 wide in the
        // middle. Every other kind, including unknown strings, gets one block across the full 10.
        if (kind == "gap")
        {
            Block(blocks, 0f, 3f, "ground", 0f);
            Block(blocks, 7f, 10f, "ground", 0f);
        }
        else
            Block(blocks, 0f, PieceWidth, "ground", 0f);
        // Fire adds a 2 by 1 death trigger at x 5 just above the ground. Wind adds a 2 by 4
        // trigger centred 2 up, with windCoeff 15. The cave kinds add a roof block at height 10:
        // full length for cave, 3 to 10 for caveStart and 0 to 7 for caveEnd. Plain and gap add
        // nothing.
        if (kind == "fire")
        {
            GameObject fire = Obj("Fire", root.transform, 5, 0.5f, null, IgnoreRaycast);
            Box(fire, 2f, 1f, true);
            fire.AddComponent<Destroer_player>().isDeathByFire = true;
        }
        else if (kind == "wind")
        {
            GameObject wind = Obj("Wind", root.transform, 5, 2, null, IgnoreRaycast);
            Box(wind, 2f, 4f, true);
            wind.AddComponent<Wind>().windCoeff = 15f;
        }
        else if (kind == "cave")
            Block(blocks, 0f, PieceWidth, "Cave_up", 10f);
        else if (kind == "caveStart")
            Block(blocks, 3f, PieceWidth, "Cave_up", 10f);
        else if (kind == "caveEnd")
            Block(blocks, 0f, 7f, "Cave_up", 10f);
        return root;
    }

    // A solid block from x0 to x1 of its piece, 4 high, its top at y for ground and its bottom at
    // y for a cave roof.
    static void Block(Transform parent, float x0, float x1, string tag, float y)
    {
        // For example, Block(blocks, 7, 10, "ground", 0) centres at x 8.5, y -2, so its 3 by 4 box
        // spans y -4 to 0. A Cave_up block at y 10 centres at 12 and spans 10 to 14. Any tag other
        // than ground is placed as a roof.
        GameObject block = Obj("Block", parent, (x0 + x1) / 2, tag == "ground" ? y - 2 : y + 2, tag);
        Box(block, x1 - x0, 4f, false);
        block.AddComponent<SpriteRenderer>();
    }

    static GameObject Coin(string name, Transform parent, int cost)
    {
        // The coin is a trigger circle with the default radius, plus sound and particles. GetCoin
        // is wired to its Animator, its child Image sprite, a clip named coin and the given cost.
        GameObject coin = Obj(name, parent, 0, 0, null, IgnoreRaycast);
        coin.AddComponent<CircleCollider2D>().isTrigger = true;
        coin.AddComponent<AudioSource>();
        coin.AddComponent<ParticleSystem>();
        GetCoin getCoin = coin.AddComponent<GetCoin>();
        getCoin.coinz = coin.AddComponent<Animator>();
        getCoin.coinImg = Obj("Image", coin.transform);
        getCoin.coinImg.AddComponent<SpriteRenderer>();
        getCoin.coinSound = Clip("coin");
        getCoin.coinCost = cost;
        return coin;
    }

    static GameObject Obstacle(Transform parent)
    {
        // An obstacle is a solid 2 by 2 body on layer 0, tagged Destructible. Its Spikes child
        // holds Destroer_player on a 2.2 by 2.2 trigger that reaches 0.1 past each side, so a body
        // pressed against any side of the box also overlaps the trigger.
        GameObject obstacle = Obj("Obstacle", parent, 0, 0, "Destructible");
        obstacle.AddComponent<Rigidbody2D>();
        Box(obstacle, 2f, 2f, false);
        obstacle.AddComponent<SpriteRenderer>();
        obstacle.AddComponent<DestructableObject>().deathEmitter = Particles("Debris", obstacle.transform);
        GameObject spikes = Obj("Spikes", obstacle.transform, 0, 0, null, IgnoreRaycast);
        Box(spikes, 2.2f, 2.2f, true);
        spikes.AddComponent<Destroer_player>();
        return obstacle;
    }

    static GameObject Meteor(Transform parent)
    {
        // A meteor is a trigger circle of radius 1 on the Ignore Raycast layer, tagged
        // Destructible. Its meteor_booming gets destroyRadius 3 and a clip named boom.
        GameObject meteor = Obj("Meteor", parent, 0, 0, "Destructible", IgnoreRaycast);
        meteor.AddComponent<Rigidbody2D>();
        CircleCollider2D circle = meteor.AddComponent<CircleCollider2D>();
        circle.radius = 1f;
        circle.isTrigger = true;
        meteor.AddComponent<ParticleSystem>();
        meteor.AddComponent<SpriteRenderer>();
        meteor.AddComponent<AudioSource>();
        meteor_booming booming = meteor.AddComponent<meteor_booming>();
        booming.destroyRadius = 3f;
        booming.Boom = Clip("boom");
        return meteor;
    }

    static GameObject Tribble(Transform parent)
    {
        // The tribble's radius 0.3 collider starts disabled, and TribbleCollider gets enableDelay
        // 0.2.
        GameObject tribble = Obj("Tribble", parent, 0, 0, "Tribble");
        tribble.AddComponent<Rigidbody2D>();
        CircleCollider2D circle = tribble.AddComponent<CircleCollider2D>();
        circle.radius = 0.3f;
        circle.enabled = false;
        tribble.AddComponent<TribbleCollider>().enableDelay = 0.2f;
        tribble.AddComponent<TribbleDestroy>();
        return tribble;
    }

    // A hero: the root with its death script and sounds, the jumping `circle` and the `following`
    // magnet. The spawn point is the root; the circle rests on the ground at x 0.
    static GameObject Hero(MINIKS kind, Transform parent)
    {
        // The root carries no collider and is named after the MINIKS value. The circle child at y
        // 1.7 with radius 1.7 has its bottom at the root's y. The radius 8 magnet trigger sits at
        // the same point as the circle.
        GameObject root = Obj(kind.ToString(), parent);
        root.AddComponent<AudioSource>();
        GameObject circle = Obj("circle", root.transform, 0, 1.7f, "Miniman");
        circle.AddComponent<Rigidbody2D>().gravityScale = 3f;
        circle.AddComponent<CircleCollider2D>().radius = 1.7f;
        SpriteRenderer sprite = circle.AddComponent<SpriteRenderer>();
        circle.AddComponent<AudioSource>();
        circle.AddComponent<jumping>().move = 10f;
        Jump jump = circle.AddComponent<Jump>();
        jump.jumpforse = 12f;
        jump.jumpSounds = new[] { Clip("jump") };
        GameObject magnet = Obj("following", root.transform, 0, 1.7f, "Magnet", IgnoreRaycast);
        CircleCollider2D reach = magnet.AddComponent<CircleCollider2D>();
        reach.radius = 8f;
        reach.isTrigger = true;
        magnet.AddComponent<following>().ball = circle.transform;
        // Death adds the kind's death component to the root and hands it the circle's
        // SpriteRenderer, not one on the root.
        MinimanDeath death = Death(kind, root, sprite);
        death.deathSound = new[] { Clip("death") };
        return root;
    }

    // Each of the death animations belongs to at least one character; the rest die as MINIK.
    static MinimanDeath Death(MINIKS kind, GameObject root, SpriteRenderer sprite)
    {
        // The death components have different fields, so each case fills in its own: particle
        // children, extra sprite children, a TrailRenderer or an Animator added to the root. The
        // default case catches every MINIKS value that is not listed.
        Transform t = root.transform;
        switch (kind)
        {
            case MINIKS.PYRO:
                DeathPiro piro = root.AddComponent<DeathPiro>();
                piro.sprite = sprite;
                piro.particleSystemS = Particles("Sparks", t);
                piro.particleSystemD = Particles("Flame", t);
                return piro;
            case MINIKS.SMOKY:
                DeathSmocky smoky = root.AddComponent<DeathSmocky>();
                smoky.sprite = sprite;
                smoky.particleSystemS = Particles("Trail", t);
                smoky.particleSystemD = Particles("Smoke", t);
                return smoky;
            case MINIKS.MOONKIN:
                DeathSnowy snowy = root.AddComponent<DeathSnowy>();
                snowy.sprite = sprite;
                snowy.particleSystemS = Particles("Snow", t);
                snowy.particleSystemD = Particles("Flakes", t);
                return snowy;
            case MINIKS.STEAMY:
                DeathRocky rocky = root.AddComponent<DeathRocky>();
                rocky.sprite = sprite;
                rocky.particleSystemD = Particles("Rocks", t);
                return rocky;
            case MINIKS.CATTY:
                DeathTaddy taddy = root.AddComponent<DeathTaddy>();
                taddy.sprite = sprite;
                taddy.trail = root.AddComponent<TrailRenderer>();
                taddy.particleSystemD = Particles("Confetti", t);
                return taddy;
            case MINIKS.SUNNY:
                DeathSunny sunny = root.AddComponent<DeathSunny>();
                sunny.sprite = sprite;
                sunny.anim = root.AddComponent<Animator>();
                return sunny;
            case MINIKS.GYDRO:
                DeathGydro gydro = root.AddComponent<DeathGydro>();
                gydro.sprite = sprite;
                gydro.PS = Particles("Drops", t);
                gydro.PS3 = Particles("Splash", t);
                return gydro;
            case MINIKS.MEHANICO:
                DeathMihanic mehanico = root.AddComponent<DeathMihanic>();
                mehanico.sprite = sprite;
                mehanico.sprite2 = Obj("Gear", t).AddComponent<SpriteRenderer>();
                mehanico.partsys = Particles("Bolts", t);
                return mehanico;
            case MINIKS.ELECTRO:
                DeathElectro electro = root.AddComponent<DeathElectro>();
                electro.sprite = sprite;
                electro.sprite2 = Obj("Spark1", t).AddComponent<SpriteRenderer>();
                electro.sprite3 = Obj("Spark2", t).AddComponent<SpriteRenderer>();
                electro.partsys = Particles("Sparks", t);
                electro.anim = root.AddComponent<Animator>();
                return electro;
            case MINIKS.DIABLO:
                DeathIddqd diablo = root.AddComponent<DeathIddqd>();
                diablo.sprite = sprite;
                return diablo;
            default:
                DeathMiniman minik = root.AddComponent<DeathMiniman>();
                minik.sprite = sprite;
                minik.partsys = Particles("Puff", t);
                return minik;
        }
    }

    static ParticleSystem Particles(string name, Transform parent)
    {
        // Each particle system sits on its own named child of parent.
        return Obj(name, parent).AddComponent<ParticleSystem>();
    }

    static AudioClip Clip(string name)
    {
        // Makes a clip object that carries only a name.
        return new AudioClip { name = name };
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, int layer = 0)
    {
        // SetParent with worldPositionStays false, followed by an explicit localPosition, makes x
        // and y offsets from parent, or world coordinates when there is no parent; z is always 0.
        // A null tag leaves the default tag, but the layer is always written and is 0 unless
        // given.
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null)
            go.tag = tag;
        go.layer = layer;
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        // The box stays centred on its object, because the offset keeps its default. Piece is the
        // only caller that shifts it.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Panel(string name, Transform parent)
    {
        // Deactivating a panel hides its whole subtree. Program.Print skips any object that is not
        // activeSelf, along with its children, and FindButton stops at any object that is not
        // active in the hierarchy.
        GameObject panel = Obj(name, parent);
        panel.SetActive(false);
        return panel;
    }

    static Text Label(string name, Transform parent, string text)
    {
        // A label is a new object with only a Text on it. Print lists it when that Text is
        // enabled.
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Counter(string name, Transform parent)
    {
        // A counter is a holder with one child Text named Count, set to 0.
        GameObject counter = Obj(name, parent);
        Label("Count", counter.transform, "0");
        return counter;
    }

    // A button as the editor wires it: its Image, its label (when it has one) and its click.
    static Button Btn(string name, Transform parent, string label, UnityAction click)
    {
        // The Image is always added. A null label adds no Text, so look shows only "[button]" for
        // it. A null click adds no listener.
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        if (label != null)
            go.AddComponent<Text>().text = label;
        Button button = go.AddComponent<Button>();
        if (click != null)
            button.onClick.AddPersistentListener(click);
        return button;
    }
}
