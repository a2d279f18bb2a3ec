/*
 * Drives the whole game scene through text commands, with one xUnit test per job. Each test builds
 * or reuses a save folder, runs commands such as wait, click, tap, back and look, and then checks
 * the printed screens, the saved prefs and store lines, and the log. Game.Play returns a session:
 * Looks holds the output split at each look, and Screen, Prefs, Store, Log and Data give the state
 * after the run. Game.Scene and Game.Do keep the scene open instead, so a test can read live
 * objects and statics between batches of commands. Shown pulls one object's text out of a printed
 * screen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, 1 to 15: the player's scene, driven by the player's commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Looks[0] is taken at start and is not checked. The look at 2.4 s still shows only the logo,
    /// and the look at 2.6 s shows the start panel, so the switch falls between those two instants.
    /// </summary>
    [Fact]
    public void Job01_LogoLoadsTheGameSceneAfterTwoAndAHalfSeconds()
    {
        Game.Session s = Game.Play(null, "look", "wait 2.4", "look", "wait 0.2", "look");
        Assert.Contains("Logo: STUDIO LOGO", s.Looks[1]);
        Assert.DoesNotContain("StartPanel", s.Looks[1]);
        // Once the game scene is up, the logo no longer appears anywhere on the printed screen.
        Assert.DoesNotContain("Logo", s.Looks[2]);
        Assert.Contains("StartPanel/TapText: TAP   TO   PLAY", s.Looks[2]);
    }

    /// <summary>
    /// The save holds old-style prefs (250 coins and an old character entry) and a store line with
    /// two coin magnets. The first start must move the coins and the character into the store, mark
    /// the import with RESIMPORTED and equip the imported character.
    /// </summary>
    [Fact]
    public void Job02_StoreStartsAndImportsTheOldSaveOnce()
    {
        string data = Game.Save(new[] { "i CoinsCount 250", "i MinimanType_3 1", "i Miniman_ 3" }, "balance coinMagnetPwr 2");
        // wait 3 passes the logo-to-game switch timed in Job01 before the look.
        Game.Session first = Game.Play(data, "wait 3", "look");
        Assert.Contains("HUD/Coins: 250", first.Screen);
        Assert.Contains("HUD/CoinMagnet/Count: 2", first.Screen);
        Assert.Contains("i RESIMPORTED 1", first.Prefs);
        Assert.Contains("balance nomady_character 1", first.Store);
        Assert.Contains("equipped nomady_character", first.Store);
        // Only the imported character is granted at the first start; pyro is not part of that
        // import.
        Assert.DoesNotContain("balance pyro_character 1", first.Store);

        // The all-characters pack bought on the market: the restore at start-up replays it.
        File.AppendAllText(Path.Combine(data, "store.txt"), "balance\tminiks_pack_id\t1\n");
        // The coins stay at 250 on the second start, so the old coins were not added to the store
        // a second time.
        Game.Session second = Game.Play(data, "wait 3", "look");
        Assert.Contains("HUD/Coins: 250", second.Screen);
        // The pack line appended to store.txt is expanded into its characters at start-up, so pyro
        // and spidy appear without any purchase in this run.
        Assert.Contains("balance pyro_character 1", second.Store);
        Assert.Contains("balance spidy_character 1", second.Store);
    }

    /// <summary>
    /// Game.Scene keeps the scene open, so AudioListener.pause can be read between command batches.
    /// The switch button is replaced by its opposite, and the choice is written to the prefs as
    /// SOUND 0 or 1.
    /// </summary>
    [Fact]
    public void Job03_SoundSwitchIsKeptAcrossStarts()
    {
        string data = Game.Scene();
        Assert.False(AudioListener.pause);
        string screen = Game.Do("click sound_off", "look");
        Assert.True(AudioListener.pause);
        Assert.Contains("sound_on [button]", screen);
        Assert.DoesNotContain("sound_off", screen);
        Assert.Contains("i SOUND 0", Game.Prefs(data));

        // Reopening the scene on the same folder must restore the pause from the saved SOUND 0
        // before any command runs.
        Game.Scene(data);
        Assert.True(AudioListener.pause);
        screen = Game.Do("click sound_on", "look");
        Assert.False(AudioListener.pause);
        Assert.Contains("sound_off [button]", screen);
        Assert.DoesNotContain("sound_on", screen);
        Assert.Contains("i SOUND 1", Game.Prefs(data));
    }

    /// <summary>
    /// Each look records the visible panels after a group of clicks; the asserts below follow the
    /// six looks in order.
    /// </summary>
    [Fact]
    public void Job04_MenuPanelsShowAndHideAndTheCrystalPanelReturns()
    {
        Game.Session s = Game.Play(null, "wait 3",
            "click ShowAboutPanel", "look", "click HideAboutPanel", "look",
            "click ShowPowerUpPanel", "click ShowCrystalPanel", "look", "click HideCrystalPanel", "look",
            "click HidePowerUpPanel", "click ShowCharacterSelectPanel", "click ShowCrystalPanel", "click HideCrystalPanel", "look",
            "click HideCharacterSelectorPanel", "look");
        // The about panel replaces both the start panel and the HUD.
        Assert.Contains("AboutPanel/Text", s.Looks[0]);
        Assert.DoesNotContain("StartPanel/", s.Looks[0]);
        Assert.DoesNotContain("HUD/", s.Looks[0]);
        Assert.DoesNotContain("AboutPanel/", s.Looks[1]);
        Assert.Contains("StartPanel2/ButtonPanel/ShowPowerUpPanel", s.Looks[1]);
        Assert.Contains("CrystalSelector/SMALL", s.Looks[2]);
        Assert.DoesNotContain("PowerUpSelectPanel/", s.Looks[2]);
        // Hiding the crystal panel brings back the power-up panel it was opened from.
        Assert.DoesNotContain("CrystalSelector/", s.Looks[3]);
        Assert.Contains("PowerUpSelectPanel/TRIPLE_JUMP", s.Looks[3]);
        // Opened from the character selector, the crystal panel returns to the character selector,
        // not to the power-up panel opened earlier.
        Assert.Contains("CharacterSelector/MINI", s.Looks[4]);
        Assert.DoesNotContain("PowerUpSelectPanel/", s.Looks[4]);
        Assert.DoesNotContain("CrystalSelector/", s.Looks[4]);
        // Closing the character selector returns to both start panels.
        Assert.DoesNotContain("CharacterSelector/", s.Looks[5]);
        Assert.Contains("StartPanel/TapText", s.Looks[5]);
        Assert.Contains("StartPanel2/ButtonPanel/ShowCharacterSelectPanel", s.Looks[5]);
    }

    /// <summary>
    /// The save holds 150 crystals, 100 fire deaths, and MINIK owned and equipped. The looks are:
    /// [0] start, [1] character panel, [2] MINI tapped, [3] after buying, [4] back on the start
    /// panels after MINIK is picked again.
    /// </summary>
    [Fact]
    public void Job05_CharactersAreBoughtSelectedAndUnlocked()
    {
        string data = Game.Save(new[] { "i RESIMPORTED 1", "i FieryDeath 100" },
            "balance currency_crystal 150", "balance minik_character 1", "equipped minik_character");
        Game.Session s = Game.Play(data, "wait 3", "look", "click ShowCharacterSelectPanel", "look",
            "click MINI", "look", "click BuyMiniMan", "look", "click MINIK", "click HideCharacterSelectorPanel", "look");
        // At start the character button carries the NEW! alert; in the last look, after MINI is
        // bought, it is gone.
        Assert.Contains("ShowCharacterSelectPanel/BuyAlert: NEW!", s.Looks[0]);
        Assert.Contains("CharacterSelector/MINI/Price: 100", s.Looks[1]);
        Assert.Contains("CharacterSelector/HIPSTER/Price: 200", s.Looks[1]);
        // ELECTRO is locked behind plays: its status shows the plays so far over the 300 needed.
        Assert.Contains("CharacterSelector/ELECTRO/Status: 0 / 300", s.Looks[1]);
        Assert.Contains("CharacterSelector/ELECTRO/Description: Play 300 times", s.Looks[1]);
        // PYRO's price is 100 deaths in fire, which the save holds: it is unlocked.
        Assert.DoesNotContain("CharacterSelector/PYRO/Status", s.Looks[1]);
        Assert.Contains("CharacterSelector/BuyDialog/BuyMiniMan [button]: BUY", s.Looks[2]);
        Assert.DoesNotContain("CharacterSelector/MINI/Price", s.Looks[3]);
        Assert.DoesNotContain("BuyDialog", s.Looks[3]);
        // 150 - 100 = 50 after buying MINI; the HUD coin counter shows the crystal balance.
        Assert.Contains("HUD/Coins: 50", s.Looks[3]);
        Assert.DoesNotContain("BuyAlert", s.Looks[4]);
        Assert.Contains("balance currency_crystal 50", s.Store);
        Assert.Contains("balance mini_character 1", s.Store);
        // pyro reaches the store through its fire-death total, not through a purchase.
        Assert.Contains("balance pyro_character 1", s.Store);
        Assert.Contains("equipped minik_character", s.Store);
        Assert.DoesNotContain("equipped mini_character", s.Store);
        // The hero is replaced on each selection: MINI when bought, MINIK when picked again.
        Assert.Equal(2, s.Log.Split('\n').Count(l => l == "Instan"));
    }

    /// <summary>
    /// 7400 crystals pay for coin chance twice (50, then 100) and one each of double coin, magnet,
    /// meteor defence, obstacle defence, no-time and triple jump, which leaves 60. The looks are:
    /// [0] panel open, [1] after all buys, [2] after tapping coin chance once more.
    /// </summary>
    [Fact]
    public void Job06_PowerUpsAreBoughtAndActAtGameStart()
    {
        string data = Game.Save(new string[0], "balance currency_crystal 7400");
        var commands = new List<string> { "wait 3", "click ShowPowerUpPanel", "look" };
        // Each power-up is tapped to open its buy dialog and then bought with BuyItem1.
        // COIN_CHANCE comes twice, for two upgrade levels.
        foreach (string p in new[] { "COIN_CHANCE", "COIN_CHANCE", "DOUBLE_COIN", "COIN_MAGNET", "METEOR_DEFENCE", "OBSTICLE_DEFENCE", "NOTIME", "TRIPLE_JUMP" })
            commands.AddRange(new[] { "click " + p, "click BuyItem1" });
        commands.AddRange(new[] { "look", "click COIN_CHANCE", "look" });
        Game.Session s = Game.Play(data, commands.ToArray());
        Assert.Contains("PowerUpSelectPanel/COIN_CHANCE/Price: 50", s.Looks[0]);
        // At level 0 the status reads + 0 % now and + 10 % next; after two levels it reads + 20 %
        // and + 30 %.
        Assert.Contains("PowerUpSelectPanel/COIN_CHANCE/Status: Current:  + 0 %  Next: + 10 %", s.Looks[0]);
        Assert.Contains("PowerUpSelectPanel/TRIPLE_JUMP/Status: Buy this item", s.Looks[0]);
        Assert.Contains("PowerUpSelectPanel/COIN_CHANCE/Price: 150", s.Looks[1]);
        Assert.Contains("PowerUpSelectPanel/COIN_CHANCE/Status: Current: + 20 %  Next: + 30 %", s.Looks[1]);
        Assert.Contains("PowerUpSelectPanel/DOUBLE_COIN/Status: Current: 800 m  Next: 600 m", s.Looks[1]);
        Assert.Contains("PowerUpSelectPanel/COIN_MAGNET/Status: You have: 1", s.Looks[1]);
        Assert.Contains("PowerUpSelectPanel/TRIPLE_JUMP/Status: You have this item", s.Looks[1]);
        Assert.Contains("HUD/Coins: 60", s.Looks[1]);
        // The next coin-chance upgrade costs 150 of the 60 left: its button opens no dialog.
        Assert.DoesNotContain("BuyDialog1", s.Looks[2]);
        // The store records the coin-chance upgrade moving from its first level to its second.
        Assert.Contains("upgrade coinChancePwr0 coinChancePwr1", s.Store);

        // Reopening the scene starts a run with the bought goods; the checks read the scripts'
        // statics and components after one second of play.
        Game.Scene(data);
        Game.Do("click StartPanel", "wait 1");
        // 55 is the coin chance with both upgrade levels in force, and 800 matches the double-coin
        // distance printed in the status.
        Assert.Equal(55, Instantiator.coinChance);
        Assert.Equal(800, Creator.doubleCoinDistance);
        Assert.True(GetCoin.isMagnetActive);
        Spawner[] spawners = Object.FindObjectOfType<Creator>().GetComponents<Spawner>();
        // With these power-ups the speed spawner has no Spawn scheduled and the other spawner is
        // disabled.
        Assert.False(spawners.Single(x => x.isSpeedSpawner).IsInvoking("Spawn"));
        Assert.False(spawners.Single(x => !x.isSpeedSpawner).enabled);
        Assert.True(Object.FindObjectsOfType<DefenceEnabler>().Single(d => d.isMeteorDefense).component.enabled);
        AudioSource jumps = Object.FindObjectOfType<Jump>().GetComponent<AudioSource>();
        // With triple jump, four quick taps play three jump sounds; without it, Job09 gets two.
        Game.Do("tap", "wait 0.05", "tap", "wait 0.05", "tap", "wait 0.05", "tap");
        Assert.Equal(3, jumps.PlayCount);

        // Back ends the run. The magnet and both defences are used up by it (balance 0), while the
        // triple jump is kept (balance 1).
        Game.Do("back", "wait 0.1");
        Assert.Equal(0, StoreInventory.GetItemBalance("coinMagnetPwr"));
        Assert.Equal(0, StoreInventory.GetItemBalance("meteorDefencePwr"));
        Assert.Equal(0, StoreInventory.GetItemBalance("obsticleDefencePwr"));
        Assert.Equal(1, StoreInventory.GetItemBalance("tripleJumpPwr"));
    }

    /// <summary>
    /// Market packs show dollar prices. While billing is unpaid, clicks on SMALL and LARGE grant
    /// nothing.
    /// </summary>
    [Fact]
    public void Job07_MarketPacksAreGrantedOnlyWhenPaid()
    {
        Game.Scene();
        string screen = Game.Do("click ShowCharacterSelectPanel", "look", "click ShowCrystalPanel", "look", "click SMALL", "click LARGE");
        Assert.Contains("CharacterSelector/MINIKS/Price: $2.99", screen);
        Assert.Contains("CrystalSelector/SMALL/Price: $0.99", screen);
        Assert.Contains("CrystalSelector/MEDIUM/Price: $1.99", screen);
        Assert.Contains("CrystalSelector/LARGE/Price: $2.99", screen);
        Assert.Contains("CrystalSelector/LARGE/Name: Large pack", screen);
        Assert.Equal(0, StoreInventory.GetItemBalance("currency_crystal"));
        Assert.Equal(0, StoreInventory.GetItemBalance("kiarik_character"));

        // Billing.SetPaid(true) makes every market purchase from here on succeed.
        Billing.SetPaid(true);
        Game.Do("click SMALL");
        // SMALL gives 2000 crystals and the KIARIK character, but no no-ads item.
        Assert.Equal(2000, StoreInventory.GetItemBalance("currency_crystal"));
        Assert.Equal(1, StoreInventory.GetItemBalance("kiarik_character"));
        Assert.Equal(0, StoreInventory.GetItemBalance("no_ads"));
        Game.Do("click LARGE");
        // LARGE adds 10000 (2000 + 10000 = 12000) and grants no_ads.
        Assert.Equal(12000, StoreInventory.GetItemBalance("currency_crystal"));
        Assert.Equal(1, StoreInventory.GetItemBalance("no_ads"));
        // no_ads is taken back so that MEDIUM's own grant can be seen: 12000 + 5000 = 17000, and
        // no_ads returns to 1.
        StoreInventory.TakeItem("no_ads", 1);
        Game.Do("click MEDIUM");
        Assert.Equal(17000, StoreInventory.GetItemBalance("currency_crystal"));
        Assert.Equal(1, StoreInventory.GetItemBalance("no_ads"));

        Assert.Equal(0, StoreInventory.GetItemBalance("diablo_character"));
        // MINIKS grants characters including DIABLO and SPIDY. A progress-locked character loses
        // its status line, and a bought one loses its price.
        screen = Game.Do("click HideCrystalPanel", "click MINIKS", "look");
        Assert.Equal(1, StoreInventory.GetItemBalance("diablo_character"));
        Assert.Equal(1, StoreInventory.GetItemBalance("spidy_character"));
        Assert.DoesNotContain("CharacterSelector/MINIKS/Price", screen);
        Assert.DoesNotContain("CharacterSelector/DIABLO/Status", screen);
        Assert.DoesNotContain("CharacterSelector/SPIDY/Price", screen);

        // A reload of the level leaves one handler of each on the store's static events.
        int purchaseHandlers = StoreEvents.OnMarketPurchase.GetInvocationList().Length;
        // LoadLevel(1) reloads the game scene, and one frame lets the new objects start before the
        // handlers are counted.
        Application.LoadLevel(1);
        Engine.Frame();
        Game.Do("click ShowCharacterSelectPanel");
        // After the reload the purchase handler count is unchanged, exactly one MenuManager
        // listens for store initialisation, and SoomlaInit still listens for balance changes.
        Assert.Equal(purchaseHandlers, StoreEvents.OnMarketPurchase.GetInvocationList().Length);
        Assert.Single(StoreEvents.OnSoomlaStoreInitialized.GetInvocationList(), d => d.Target is MenuManager);
        Assert.Contains(StoreEvents.OnGoodBalanceChanged.GetInvocationList(), d => d.Target is SoomlaInit);
    }

    /// <summary>
    /// 40 crystals plus 30 for the ad in the crystal panel make 70. The looks are: [0] after that
    /// ad, [1] the lose menu, [2] after the rewarded ad in the lose menu.
    /// </summary>
    [Fact]
    public void Job08_AnAdGivesThirtyCrystalsAndRechecksTheRebornButton()
    {
        Game.Session s = Game.Play(Game.Save(new string[0], "balance currency_crystal 40"), "wait 3",
            "click ShowPowerUpPanel", "click ShowCrystalPanel", "click AD", "look", "click HideCrystalPanel", "click HidePowerUpPanel",
            "click StartPanel", "wait 40", "click ShowLoseMenu", "look", "click WatchAdWithReword", "wait 0.1", "look");
        Assert.Contains("HUD/Coins: 70", s.Looks[0]);
        // With 70 crystals the 100-crystal reborn can't be paid, so the lose menu offers the ad
        // button instead.
        Assert.Contains("LoseMenu/WatchAdWithReword [button]", s.Looks[1]);
        Assert.DoesNotContain("LoseMenu/Reborn [button]", s.Looks[1]);
        // The rewarded ad adds 30 more, which reaches the reborn price; the menu checks again and
        // swaps the ad button for the paid reborn button.
        Assert.Contains("LoseMenu/Reborn [button]", s.Looks[2]);
        Assert.DoesNotContain("LoseMenu/WatchAdWithReword", s.Looks[2]);
        // Two rewarded videos are shown: one from the crystal panel and one from the lose menu.
        Assert.Equal(2, s.Log.Split('\n').Count(l => l == "Appodeal stand-in: rewarded video shown"));
    }

    /// <summary>
    /// The saved easy-mode high score of 500 is marked by a line placed at x = 500 in the world.
    /// </summary>
    [Fact]
    public void Job09_HeroRunsJumpsAndCollectsOnGeneratedLand()
    {
        Game.Scene(Game.Save(new[] { "f EasyModeHighScore 500" }));
        Game.Do("click StartPanel", "wait 1");
        Assert.Equal(500f, GameObject.Find("HiScoreLine(Clone)").transform.position.x, 0);
        jumping hero = Object.FindObjectOfType<jumping>();
        float ground = hero.transform.position.y;
        // Without triple jump, four taps give two jump sounds, and 0.2 s later the hero is still
        // more than one unit above where it stood.
        Game.Do("tap", "wait 0.05", "tap", "wait 0.05", "tap", "wait 0.05", "tap", "wait 0.2");
        Assert.Equal(2, hero.GetComponent<AudioSource>().PlayCount);
        Assert.True(hero.transform.position.y > ground + 1);

        // After 5.3 s more of running, the hero is past x = 50, and the HUD distance tracks its x
        // within -2 to +1.
        string screen = Game.Do("wait 5.3", "look");
        Assert.True(hero && hero.transform.position.x > 50, "the hero runs");
        Assert.InRange(int.Parse(Shown(screen, "HUD/Distance")), hero.transform.position.x - 2, hero.transform.position.x + 1);
        Assert.NotEqual("0", Shown(screen, "HUD/Coins"));
        Assert.Contains("HUD/MeteorAlarm: METEORS!", screen);
        // Each kind of generated piece has at least one live clone by now.
        foreach (string piece in new[] { "Flat(Clone)", "Gap(Clone)", "CaveStart(Clone)", "CaveMiddle(Clone)", "Obstacle(Clone)", "Meteor(Clone)" })
            Assert.True(GameObject.Find(piece), piece);
    }

    /// <summary>
    /// The save holds one earlier score (100 m with character 5), 1000 m in total, 3 plays, both
    /// defences and an ad counter of 6.
    /// </summary>
    [Fact]
    public void Job10_DeathSavesScoresAndShowsTheLoseMenu()
    {
        // With both defences the hero first meets the fire, at 212.5 m.
        string data = Game.Save(new[] { "f Distance_0 100", "i ManIdex_0 5", "f EasyModeHighScore 100", "f TotalDistance 1000", "i Plays 3" },
            "balance meteorDefencePwr 1", "balance obsticleDefencePwr 1", "value adsCounter 6");
        Game.Session s = Game.Play(data, "wait 3", "click StartPanel", "wait 30", "click ShowLoseMenu", "look");
        // The lose menu shows 213 for the 212.5 m run, while the leaderboard is sent 212.
        Assert.Contains("LoseMenu/Distance: 213", s.Screen);
        Assert.Contains("LoseMenu/RebornPrice: REBORN  100", s.Screen);
        Assert.Contains("PlayGames stand-in: score LEADERBOARD_SCORE_ID 212", s.Log);
        string[] prefs = s.Prefs;
        // The new run goes to the top of the table at index 0 with character 0, and the earlier
        // 100 m run moves down to index 1.
        Assert.Contains(prefs, l => l.StartsWith("f Distance_0 212."));
        Assert.Contains("i ManIdex_0 0", prefs);
        Assert.Contains("f Distance_1 100", prefs);
        Assert.Contains("i ManIdex_1 5", prefs);
        Assert.Contains(prefs, l => l.StartsWith("f EasyModeHighScore 212."));
        // 1000 + 212.5 makes a total that starts with 1212.
        Assert.Contains(prefs, l => l.StartsWith("f TotalDistance 1212."));
        Assert.Contains("i Plays 4", prefs);
        Assert.Contains("i FieryDeath 1", prefs);
        // The seventh game shows an interstitial ...
        Assert.Contains("value adsCounter 7", s.Store);
        Assert.Contains("Appodeal stand-in: interstitial shown", s.Log);

        // ... but not to a player who bought no-ads.
        string store = Path.Combine(data, "store.txt");
        // The counter is set to 13, so this run makes it 14, again a multiple of 7, and a no_ads
        // balance is added.
        File.WriteAllText(store, File.ReadAllText(store).Replace("adsCounter\t7", "adsCounter\t13") + "balance\tno_ads\t1\n");
        s = Game.Play(data, "wait 3", "click StartPanel", "wait 30", "click ShowLoseMenu", "look");
        Assert.Contains("LoseMenu/Distance:", s.Screen);
        // The counter still advances with no-ads; only the interstitial is left out.
        Assert.Contains("value adsCounter 14", s.Store);
        Assert.DoesNotContain("interstitial", s.Log);
    }

    [Fact]
    public void Job11_RebornIsFreeAfterAnAdAndChargedFromTheLoseMenu()
    {
        Game.Scene(Game.Save(new string[0], "balance currency_crystal 300"));
        // An invincible character runs past 1000 m, where the reborn-for-ad offer always comes.
        jumping first = Object.FindObjectOfType<jumping>();
        first.invincibleMinik = true;
        Creator creator = Object.FindObjectOfType<Creator>();
        // After 105 s and a tap, two looks 2 s apart catch the reborn-for-ad dialog while the time
        // scale is 0 and the meteor spawner is stopped.
        string screen = Game.Do("click StartPanel", "wait 105", "tap", "wait 2", "look", "wait 2", "look");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(creator.GetComponent<MeteorSpawner>().IsInvoking("SpawnEvent"));
        // The dialog's timer counts down in real time while the world stands still.
        int[] timer = screen.Split('\n').Where(l => l.StartsWith("RebornForAdDialog/Timer: ")).Select(l => int.Parse(l.Substring(25))).ToArray();
        Assert.Equal(2, timer.Length);
        Assert.Equal(2, timer[0] - timer[1]);

        // Reborn for the ad spawns a new hero object, costs no crystals and sets the time scale
        // back to 1.
        screen = Game.Do("click ShowAdAndReborn", "wait 0.1", "look");
        jumping hero = Object.FindObjectOfType<jumping>();
        Assert.NotSame(first, hero);
        Assert.Equal(300, StoreInventory.GetItemBalance("currency_crystal"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("RebornText: Start in 3 / or tap", screen);
        // The new hero's collider stays off while the "Start in 3 / or tap" text shows; a tap
        // removes the text and turns the collider on.
        Assert.False(hero.GetComponent<Collider2D>().enabled);
        Assert.True(creator.GetComponent<MeteorSpawner>().IsInvoking("SpawnEvent"));
        // Every spawner on the creator is scheduled again after the reborn.
        Assert.True(creator.GetComponents<Spawner>().All(x => x.IsInvoking("Spawn")));
        screen = Game.Do("tap", "wait 0.2", "look");
        Assert.DoesNotContain("RebornText", screen);
        Assert.True(hero.GetComponent<Collider2D>().enabled);

        // Dying again and paying in the lose menu costs 100 (300 - 100 = 200), and a hero exists
        // again.
        screen = Game.Do("wait 40", "click ShowLoseMenu", "look");
        Assert.Contains("LoseMenu/Reborn/Price: REBORN  100", screen);
        Game.Do("click Reborn", "wait 0.1");
        Assert.Equal(200, StoreInventory.GetItemBalance("currency_crystal"));
        Assert.True(Object.FindObjectOfType<jumping>());
    }

    /// <summary>
    /// Looks[0] after Restart and Looks[1] after back during a run both show a fresh level with
    /// distance 0 and no lose menu.
    /// </summary>
    [Fact]
    public void Job12_RestartReloadsTheLevelAndBackRestartsOrQuits()
    {
        Game.Session s = Game.Play(null, "wait 3", "click StartPanel", "wait 40", "click ShowLoseMenu", "click RestartGame", "wait 0.1", "look",
            "click StartPanel", "wait 2", "back", "wait 0.1", "look", "back", "look", "wait 1");
        foreach (string screen in s.Looks.Take(2))
        {
            Assert.Contains("StartPanel/TapText: TAP   TO   PLAY", screen);
            Assert.Contains("HUD/Distance: 0", screen);
            Assert.DoesNotContain("LoseMenu/", screen);
        }
        // Three "Cave start Index" lines appear: one for the first load and one for each of the
        // two reloads, restart and back during a run.
        Assert.Equal(3, s.Log.Split('\n').Count(l => l.StartsWith("Cave start Index")));
        // The back key in the menu ended the player: the last look printed nothing.
        Assert.Equal(new[] { "" }, s.Looks.Skip(2));
    }

    /// <summary>
    /// The save is at challenge 12 (shown as 13) with a play challenge and 16 plays, so this run
    /// reaches the goal of 17.
    /// </summary>
    [Fact]
    public void Job13_ChallengeIsShownCompletedRewardedAndReplaced()
    {
        string data = Game.Save(new[] { "i SCHALLENGENUMBER 12", "i SCURRENTCHALLENGE 3", "i PLAYS 16" });
        Game.Session s = Game.Play(data, "wait 3", "look", "click StartPanel", "wait 9.3", "look", "wait 30", "look",
            "click ShowLoseMenu", "click RestartGame", "wait 0.1", "look");
        Assert.Contains("StartPanel/ChallengeWidget/Title: CHALLENGE 13", s.Looks[0]);
        Assert.Contains("StartPanel/ChallengeWidget/Challenge: Play 17 times.", s.Looks[0]);
        Assert.Contains("StartPanel/ChallengeWidget/Progress: 16 / 17", s.Looks[0]);
        Assert.Contains("StartPanel/ChallengeWidget/Reward: REWARD:  10", s.Looks[0]);
        // The run is over before the completion panel comes, which pays the reward.
        Assert.DoesNotContain("ChallengePanel/", s.Looks[1]);
        Assert.Contains("ChallengePanel/Title: CHALLENGE 13  COMPLETE!", s.Looks[2]);
        Assert.Contains("ChallengePanel/Reward: REWARD:  +10", s.Looks[2]);
        // The completion panel pays the 10-crystal reward, so the HUD coin count rises by exactly
        // 10 between the two looks.
        Assert.Equal(int.Parse(Shown(s.Looks[1], "HUD/Coins")) + 10, int.Parse(Shown(s.Looks[2], "HUD/Coins")));
        // After the restart, challenge 14 is of another type and its progress starts at 0.
        Assert.Contains("StartPanel/ChallengeWidget/Title: CHALLENGE 14", s.Looks[3]);
        Assert.DoesNotContain("Play ", Shown(s.Looks[3], "StartPanel/ChallengeWidget/Challenge"));
        Assert.StartsWith("0 / ", Shown(s.Looks[3], "StartPanel/ChallengeWidget/Progress"));
        // The save now holds 13, which is shown as challenge 14.
        Assert.Contains("i SCHALLENGENUMBER 13", s.Prefs);
    }

    /// <summary>
    /// The save brings plays and total distance near their marks. The commands sign in, open the
    /// achievements and leaderboard views, buy the last character, play a run and take a reborn.
    /// </summary>
    [Fact]
    public void Job14_SignInShowsAndReportsReachThePlatform()
    {
        // Every MINIKS name except SPIDY becomes a store balance line, lower-cased and with the
        // _character suffix.
        string[] store = System.Enum.GetNames(typeof(MINIKS)).Where(m => m != "SPIDY")
            .Select(m => "balance " + m.ToLowerInvariant() + "_character 1").Append("balance currency_crystal 1400").ToArray();
        Game.Session s = Game.Play(Game.Save(new[] { "i Plays 300", "f TotalDistance 199990" }, store), "wait 3",
            "click ShowAchivements", "click ShowLeaderboard", "click ShowCharacterSelectPanel", "click SPIDY", "click BuyMiniMan",
            "click HideCharacterSelectorPanel", "click StartPanel", "wait 40", "click ShowLoseMenu", "click Reborn", "wait 1");
        Assert.Contains("PlayGames stand-in: signed in", s.Log);
        Assert.Contains("PlayGames stand-in: achievements UI", s.Log);
        Assert.Contains("PlayGames stand-in: leaderboard UI", s.Log);
        // The run's score reaches the leaderboard, and each achievement listed below is reported
        // at 100.
        Assert.Contains("PlayGames stand-in: score LEADERBOARD_SCORE_ID 81", s.Log);
        foreach (string id in new[] { "NEW_FRIEND", "SHOPAHOLIC", "COLLECT_THEM_ALL", "BLINGBLING", "WAKE_UP", "APPRENTICE",
            "JOURNEYMAN", "MASTER", "MARATHON", "SECOND_CHANCE" })
            Assert.Contains("PlayGames stand-in: achievement ACHIEVEMENT_" + id + "_ID 100", s.Log);
    }

    /// <summary>
    /// ClearAll wipes the save, and each test button then adds a fixed amount, as the statuses
    /// show: 100 coins, 1000 m of distance, 50 fire deaths and 50 plays. ChallengetoOneCheat sets
    /// the challenge number to 1.
    /// </summary>
    [Fact]
    public void Job15_TestButtonsChangeTheSaveAndLinksOpen()
    {
        Game.Session s = Game.Play(null, "wait 3", "click ClearAllCheat", "click Add100Coins", "click AddDistanceCheat",
            "click AddFireDeathsCheat", "click AddPlaysCheat", "click ChallengetoOneCheat", "click ShowCharacterSelectPanel", "look",
            "click HideCharacterSelectorPanel", "click URLFacebook", "click URLVK", "click URLWeb", "click URLtweeter",
            "click URLCommute", "click URLTheDot", "click URLTestCheat");
        Assert.Contains("CharacterSelector/PYRO/Status: 50 / 100", s.Looks[0]);
        Assert.Contains("CharacterSelector/ELECTRO/Status: 50 / 300", s.Looks[0]);
        Assert.Contains("CharacterSelector/DIABLO/Status: 1000 / 200000", s.Looks[0]);
        // Looks[1] is what was printed after the only look: one Open URL line per link click, in
        // click order. The seventh link equals the third.
        Assert.Equal(new[] { "https://www.facebook.com/examplestudio/", "http://vk.com/examplestudio", "http://www.studio.example/",
            "https://twitter.com/ExampleStudio/", "https://play.google.com/store/apps/details?id=com.examplestudio.traffic",
            "https://play.google.com/store/apps/details?id=com.examplestudio.thedot", "http://www.studio.example/" },
            s.Looks[1].Split('\n').Where(l => l.StartsWith("Open URL: ")).Select(l => l.Substring(10)));
        Assert.Contains("HUD/Coins: 100", s.Looks[0]);
        string[] prefs = s.Prefs;
        // ClearAll removed RESIMPORTED, and the challenge number 1 is shown as CHALLENGE 2 at the
        // next start.
        Assert.DoesNotContain("i RESIMPORTED 1", prefs);
        Assert.Contains("i SCHALLENGENUMBER 1", prefs);

        // Cleared, the save is imported again at the next start; the 100 coins are in the store.
        s = Game.Play(s.Data, "wait 3", "look", "click ClearCoinsCheat", "look");
        Assert.Contains("HUD/Coins: 100", s.Looks[0]);
        Assert.Contains("StartPanel/ChallengeWidget/Title: CHALLENGE 2", s.Looks[0]);
        // ClearCoinsCheat sets the store's crystal balance to 0, and the HUD follows it.
        Assert.Contains("HUD/Coins: 0", s.Looks[1]);
        Assert.Contains("balance currency_crystal 0", s.Store);
    }

    /// <summary>The text that a look shows for that object path.</summary>
    static string Shown(string screen, string path)
    {
        // Single throws unless exactly one line starts with path + ": ", and Substring skips that
        // prefix; for example, "HUD/Coins: 250" with path "HUD/Coins" returns "250".
        return screen.Split('\n').Single(l => l.StartsWith(path + ": ")).Substring(path.Length + 2);
    }
}
