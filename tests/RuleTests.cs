/*
 * Tests single scripts in isolation. Each test calls Fresh to reset the engine, the save folder
 * and the statics, builds only the objects a script needs with the helpers at the end, advances
 * time with Engine.Frame and Engine.Run, and checks fields, prefs and store balances. Singletons
 * such as Challenger and MinimanMarket are cleared through SetStatic so that their Instance loads
 * again from the save, which shows what was persisted. Log captures Console.Error to check what
 * the game wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on, in process on the engine stand-in: each test lays out the few objects
/// it needs, with a fresh save folder and the scripts' static state reset.
/// </summary>
public class RuleTests
{
    // ---- RandomProvider ----

    [Fact]
    public void RandomNumbersDoNotRepeatOnlyWhenAsked()
    {
        // RandomInit(0, 3, true, 20) draws from 0 to 2 without repeating the previous number. 200
        // draws must cover all three values and never give the same number twice in a row.
        Fresh();
        RandomProvider random = NewRandom();
        random.RandomInit(0, 3, true, 20);
        int[] drawn = Enumerable.Range(0, 200).Select(i => random.Range()).ToArray();
        Assert.All(drawn, n => Assert.InRange(n, 0, 2));
        Assert.Equal(3, drawn.Distinct().Count());
        for (int i = 1; i < drawn.Length; i++)
        {
            Assert.NotEqual(drawn[i - 1], drawn[i]);
        }

        // With the no-repeat flag off, 50 draws from two values are expected to include at least
        // one immediate repeat.
        random.RandomInit(0, 2, false, 10);
        int[] free = Enumerable.Range(0, 50).Select(i => random.Range()).ToArray();
        Assert.Contains(Enumerable.Range(1, 49), i => free[i] == free[i - 1]);
    }

    [Fact]
    public void RevertReplaysTheRememberedNumbersUpToTheMemory()
    {
        Fresh();
        RandomProvider random = NewRandom();
        random.RandomInit(0, 5, true, 20);
        // 30 numbers, so the memory of 20 has wrapped; the last one is a forced pick.
        List<int> drawn = Enumerable.Range(0, 29).Select(i => random.Range()).ToList();
        drawn.Add(random.Range(-1));

        // Revert(20) rewinds over the last 20 numbers. While they are replayed isNew is false, and
        // even the forced Range(7) at the end returns the remembered value, so the replay equals
        // draws 10 to 29.
        random.Revert(20);
        Assert.False(random.isNew());
        int[] replay = Enumerable.Range(0, 20).Select(i => i == 19 ? random.Range(7) : random.Range()).ToArray();
        Assert.Equal(drawn.Skip(10), replay);
        Assert.True(random.isNew());

        // Reverting further than the memory of 20 throws.
        Assert.Throws<IndexOutOfRangeException>(() => random.Revert(21));
    }

    // ---- LandBaron and CaveLand ----

    [Fact]
    public void LandSetsJoinThePoolAfterTheirCounts()
    {
        // With enable2SetAfter 50 and enable3SetAfter 100, the first 50 lands come only from set
        // A, B joins after them, and C never appears before the 101st land.
        Fresh();
        LandBaron baron = Baron(50, 100, 10000, 3);
        string[] lands = Enumerable.Range(0, 200).Select(i => baron.GrantLand().name).ToArray();
        Assert.All(lands.Take(50), n => Assert.StartsWith("A", n));
        Assert.Contains(lands.Skip(50).Take(50), n => n.StartsWith("B"));
        Assert.DoesNotContain(lands.Take(100), n => n.StartsWith("C"));
        Assert.Contains(lands.Skip(100), n => n.StartsWith("C"));
    }

    [Fact]
    public void CavesStartRunThroughMiddlePartsAndEnd()
    {
        // A cave every 3rd land after the last one ends, 4 lands long.
        Fresh();
        // Sets B and C are held back past the 14 lands drawn, so every ordinary land comes from A.
        // The pattern repeats: two ordinary lands, the cave start, two middle parts, then the end,
        // for a cave four lands long.
        LandBaron baron = Baron(1000, 1000, 3, 4);
        string[] lands = Enumerable.Range(0, 14).Select(i => baron.GrantLand().name).ToArray();
        string kinds = new string(lands.Select(n => n == "Cave0" ? 's' : n == "Cave1" ? 'e'
            : n == "Cave2" || n == "Cave3" ? 'm' : n.StartsWith("A") ? 'o' : '?').ToArray());
        Assert.Equal("oosmmeoosmmeoo", kinds);
        // Both middle pieces appear among the lands.
        Assert.Contains("Cave2", lands);
        Assert.Contains("Cave3", lands);
    }

    // ---- Challenger ----

    [Fact]
    public void ChallengeGoalsAndRewardsGrowWithTheNumber()
    {
        // Each case is (type, saved number, goal, reward, text). Goal and reward depend on the
        // type and the number, and the challenge shown is the saved number plus one.
        Fresh();
        var cases = new[]
        {
            (CHALLENGE.COINS, 5, 3, 5, "Get {0} crystal in single game."),
            (CHALLENGE.DISTANCE, 5, 400, 5, "Run {0} meters in single game."),
            (CHALLENGE.JUMPS, 3, 12, 5, "Jump {0} times in single game."),
            (CHALLENGE.TOTALDISTANCE, 10, 3500, 10, "Run {0} meters in total."),
            (CHALLENGE.PLAYS, 29, 34, 15, "Play {0} times."),
            (CHALLENGE.TOTALCOINS, 30, 35, 20, "Earn {0} crystal in total.")
        };
        foreach (var (type, number, goal, reward, text) in cases)
        {
            Challenger challenge = NewChallenger(number, type);
            Assert.Equal(goal, challenge.Goal());
            Assert.Equal(reward, challenge.Reward());
            Assert.Equal(text, challenge.Text());
            Assert.Equal(number + 1, challenge.GetChallangeNumber());
        }
    }

    [Fact]
    public void CompletedChallengePaysItsRewardAndMovesToAnotherType()
    {
        Fresh();
        // At challenge 0 of the coin type, one coin falls short: TryComplete then changes nothing
        // and pays nothing.
        Challenger challenge = NewChallenger(0, CHALLENGE.COINS);
        challenge.AddCoin();
        challenge.TryComplete();
        Assert.Equal(0, PrefsManager.CurrentCoinCount());
        Assert.Equal(1, challenge.GetChallangeNumber());

        // The second coin completes the challenge: the 5-crystal reward goes to the coin count,
        // the number moves to 2, the type changes and progress restarts at 0.
        challenge.AddCoin();
        challenge.TryComplete();
        Assert.Equal(5, PrefsManager.CurrentCoinCount());
        Assert.Equal(2, challenge.GetChallangeNumber());
        Assert.NotEqual("Get {0} crystal in single game.", challenge.Text());
        Assert.Equal(0, challenge.Progress());

        string next = challenge.Text();
        // Clearing the singleton makes Instance load again from the prefs, which shows that the
        // new number and type were saved.
        SetStatic(typeof(Challenger), "instance", null);
        Assert.Equal(2, Challenger.Instance.GetChallangeNumber());
        Assert.Equal(next, Challenger.Instance.Text());
    }

    [Fact]
    public void ChallengeTotalsAreSavedAndGameCountsRestartOnlyOnANewGame()
    {
        Fresh();
        // StartGame with rebornCount 1 counts as a reborn and keeps the game's 3 jumps; with 0 it
        // counts as a new game and the count drops to 0.
        Challenger challenge = NewChallenger(0, CHALLENGE.JUMPS);
        Game.StartGame();
        challenge.AddJump();
        challenge.AddJump();
        challenge.AddJump();
        challenge.SetDistance(120);
        challenge.AddCoin();
        challenge.AddPlay();
        RandomProvider.rebornCount = 1;
        Game.StartGame();
        Assert.Equal(3, challenge.Progress());
        RandomProvider.rebornCount = 0;
        Game.StartGame();
        Assert.Equal(0, challenge.Progress());
        Assert.False(challenge.isChallengeComplite());

        // The totals went to the save: new challengers of the total types read back 3 jumps, 120
        // m, 1 coin and 1 play.
        Assert.Equal(3, NewChallenger(0, CHALLENGE.TOTALJUMP).Progress());
        Assert.Equal(120, NewChallenger(0, CHALLENGE.TOTALDISTANCE).Progress());
        Assert.Equal(1, NewChallenger(0, CHALLENGE.TOTALCOINS).Progress());
        Assert.Equal(1, NewChallenger(0, CHALLENGE.PLAYS).Progress());
    }

    /// <summary>Guards Challenger.AddCoin: a coin's cost counts toward the total.</summary>
    [Fact]
    public void CoinWorthTwoCountsTwoTowardTheTotalChallenge()
    {
        Fresh();
        Challenger challenge = NewChallenger(0, CHALLENGE.TOTALCOINS);
        // At challenge 0 the total-coin goal is 5. Coins worth 2 give 2, then 4, then 6, which
        // passes the goal only on the third coin.
        Assert.Equal(5, challenge.Goal());
        challenge.AddCoin(2);
        challenge.AddCoin(2);
        Assert.Equal(4, challenge.Progress());
        Assert.False(challenge.isChallengeComplite());
        challenge.AddCoin(2);
        Assert.True(challenge.isChallengeComplite());
    }

    // ---- ScoreManager ----

    [Fact]
    public void ScoresKeepTheTopTenTotalsAndTheBestScore()
    {
        Fresh();
        // Twelve runs use index i as the character and record a fire death on every third run (i =
        // 0, 3, 6, 9). IsHiScore is true only when a run beats every earlier one.
        float[] runs = { 120, 40, 300, 75, 500, 10, 220, 90, 60, 410, 30, 250 };
        ScoreManager scores = new ScoreManager();
        for (int i = 0; i < runs.Length; i++)
        {
            scores.SaveHiScore(runs[i], i, i % 3 == 0);
            Assert.Equal(runs[i] == runs.Take(i + 1).Max(), scores.IsHiScore);
        }

        // A new ScoreManager reads the table back from the save: the ten best runs in descending
        // order, without 30 and 10, each with the character that ran it.
        List<HiScore> table = new ScoreManager().HiScoreList;
        Assert.Equal(new float[] { 500, 410, 300, 250, 220, 120, 90, 75, 60, 40 }, table.Select(s => s.distance));
        Assert.Equal(new[] { 4, 9, 2, 11, 6, 0, 7, 3, 8, 1 }, table.Select(s => s.manIndex));
        Assert.Equal(runs.Sum(), ScoreManager.TotalDistance());
        // Four fire deaths and twelve plays: each SaveHiScore counts one play and adds its
        // distance to the total.
        Assert.Equal(4, ScoreManager.TotalFireDeaths());
        Assert.Equal(12, ScoreManager.TotalPlays());
        Assert.Equal(500f, ScoreManager.LoadMaxHighScore());

        // 450 is below the best, so it is not a high score, but it enters the table at index 1 and
        // pushes 40 out, which leaves 60 last.
        scores.SaveHiScore(450, 1, false);
        Assert.False(scores.IsHiScore);
        Assert.Equal(500f, ScoreManager.LoadMaxHighScore());
        Assert.Equal(450f, new ScoreManager().HiScoreList[1].distance);
        Assert.Equal(60f, new ScoreManager().HiScoreList[9].distance);
    }

    // ---- MinimanMarket ----

    [Fact]
    public void ProgressCharactersUnlockAtTheirTotalsCoinCharactersOnlyWhenBought()
    {
        // The totals start just below the marks: 99 fire deaths, 298 plays plus the one
        // SaveHiScore adds, and 1999.4 m. Mini is priced in coins, and the 1000 coins only make it
        // buyable.
        Fresh();
        const int Mini = 1, Pyro = 15, Smoky = 16, Electro = 17;
        ScoreManager scores = new ScoreManager();
        scores.AddFireDeath(99);
        scores.AddPlay(298);
        scores.SaveHiScore(1999.4f, 0, false);
        PrefsManager.AddCoin(1000);
        MinimanMarket market = MinimanMarket.Instance;
        foreach (int man in new[] { Pyro, Smoky, Electro })
        {
            Assert.False(market.isMinimanBought(man));
            Assert.Equal(MANSTATUS.NOFUNDS, market.GetManStatus(man));
        }
        Assert.False(market.isMinimanBought(Mini));
        Assert.Equal(MANSTATUS.CANBUY, market.GetManStatus(Mini));

        // One more fire death, play and run (3999 m in total) cross every mark. After UpdateData
        // the three characters count as bought, though none is selected.
        scores.AddFireDeath();
        scores.SaveHiScore(1999.6f, 0, false);
        market.UpdateData();
        foreach (int man in new[] { Pyro, Smoky, Electro })
        {
            Assert.True(market.isMinimanBought(man));
            Assert.Equal(MANSTATUS.NOTSELECTED, market.GetManStatus(man));
        }
        Assert.False(market.isMinimanBought(Mini));

        // BuyMiniman persists the purchase: a reloaded market sees Mini as bought and the next
        // character as not bought.
        market.BuyMiniman(Mini);
        SetStatic(typeof(MinimanMarket), "instance", null);
        Assert.True(MinimanMarket.Instance.isMinimanBought(Mini));
        Assert.False(MinimanMarket.Instance.isMinimanBought(Mini + 1));
    }

    // ---- MenuManager: reborn price ----

    [Fact]
    public void RebornCostsHundredFirstMoreLaterAndNothingAfterAnAd()
    {
        Fresh();
        // With 150 coins, the first reborn costs 100, both price labels show it, and the reborn
        // button is shown because the balance covers it.
        MenuManager menu = Menu();
        PrefsManager.AddCoin(150);
        menu.ShowLoseMenu();
        Assert.Equal("REBORN  100", menu.rebornPriceText1.text);
        Assert.Equal("REBORN  100", menu.rebornPriceText2.text);
        Assert.True(menu.RebornButton.activeSelf);

        // The first reborn is counted, then charged when the run starts again.
        RandomProvider.rebornCount = 1;
        // With rebornCount 1, ClaimRebornMoney charges 100 (150 → 50). The next price rises to
        // 150, which 50 can't pay, so the button is hidden.
        menu.ClaimRebornMoney();
        Assert.Equal(50, PrefsManager.CurrentCoinCount());
        menu.ShowLoseMenu();
        Assert.Equal("REBORN  150", menu.rebornPriceText1.text);
        Assert.False(menu.RebornButton.activeSelf);

        // A reborn for an ad in a new game is free; the next one costs 100 again.
        RandomProvider.adForReborn = true;
        // With adForReborn set, the claim charges nothing and the price falls back to 100.
        menu.ClaimRebornMoney();
        Assert.Equal(50, PrefsManager.CurrentCoinCount());
        menu.ShowLoseMenu();
        Assert.Equal("REBORN  100", menu.rebornPriceText1.text);
    }

    // ---- AdManager ----

    /// <summary>Also guards ShowNormalAd: the interstitial shown sets showedAdLastTime.</summary>
    [Fact]
    public void InterstitialEverySeventhGameNeverWithNoAdsNorARewardedAdRightAfter()
    {
        // adsCounter stands for the game number. The interstitial shows only on multiples of 7
        // (games 7 and 14 of the 15), and the rewarded-ad button is hidden exactly on those games.
        Fresh();
        MenuManager menu = Menu();
        for (int game = 1; game <= 15; game++)
        {
            RandomProvider.adsCounter = game;
            bool shown = Log(menu.ShowLoseMenu).Contains("interstitial shown");
            Assert.Equal(game % 7 == 0, shown);
            Assert.Equal(!shown, menu.AdButton.activeSelf);
        }

        // The no-ads item stops the interstitial even on game 21, and the ad button stays visible.
        StoreInventory.GiveItem(MinikAssets.PIC_ADS_BLOCK_ID, 1);
        RandomProvider.adsCounter = 21;
        Assert.DoesNotContain("interstitial shown", Log(menu.ShowLoseMenu));
        Assert.True(menu.AdButton.activeSelf);
    }

    // ---- Spawner and MeteorSpawner ----

    /// <summary>Guards Spawner.StopSpawning: before the first spawn the time left is offset - passed.</summary>
    [Fact]
    public void SpawnersStoppedBeforeTheFirstSpawnLeaveTheRestOfTheOffset()
    {
        // Offset 2 s and period 3 s: stopped after 1 s, both spawners report 1 s left.
        Fresh();
        Spawner spawner = NewSpawner(2f, 3f);
        MeteorSpawner meteors = NewMeteorSpawner(2f, 3f);
        Engine.Frame();
        spawner.StartSpawning();
        meteors.StartSpawning();
        Engine.Run(1f);
        float left = spawner.StopSpawning();
        Assert.Equal(1f, left, 2);
        Assert.Equal(1f, meteors.StopSpawning(), 2);

        // A reborn resumes with the time left: the first rock falls 1 s later, not 2.
        spawner.StartSpawning(left);
        // Resumed with 1 s left, the spawner has made no rock at 0.9 s and one rock by 1.1 s.
        Engine.Run(0.9f);
        Assert.Equal(0, Clones("Rock"));
        Engine.Run(0.2f);
        Assert.Equal(1, Clones("Rock"));
    }

    [Fact]
    public void SpawnersStoppedAfterASpawnLeaveTheRestOfThePeriod()
    {
        Fresh();
        // In 6 s the spawners fired at 2 s and 5 s, two clones each, and 2 s remain until the next
        // one at 8 s. Once stopped, 4 more seconds spawn nothing.
        Spawner spawner = NewSpawner(2f, 3f);
        MeteorSpawner meteors = NewMeteorSpawner(2f, 3f);
        Engine.Frame();
        spawner.StartSpawning();
        meteors.StartSpawning();
        Engine.Run(6f);
        Assert.Equal(2, Clones("Rock"));
        Assert.Equal(2, Clones("Meteor"));
        Assert.Equal(2f, spawner.StopSpawning(), 2);
        Assert.Equal(2f, meteors.StopSpawning(), 2);
        Engine.Run(4f);
        Assert.Equal(2, Clones("Rock"));
        Assert.Equal(2, Clones("Meteor"));
    }

    // ---- PowerUpButton ----

    [Fact]
    public void UpgradablePowerUpShowsEachLevelsPriceUntilTheLast()
    {
        // Coin-chance prices go 50, 100, 150, 200, 250 by level. With no coins, a tap opens no
        // dialog.
        Fresh();
        PowerUpButton chance = PowerUps(out PowerUpSelectPanel panel, POWERUPS.COIN_CHANCE)[0];
        string id = MinikAssets.powerUpIds[POWERUPS.COIN_CHANCE];
        Assert.Equal("50", chance.priceText.text);
        Assert.Equal("Current:  + 0 %  Next: + 10 %", chance.statusText.text);
        Assert.True(chance.upgStatusPanel.activeSelf);
        Assert.False(Opens(chance, panel));

        PrefsManager.AddCoin(50);
        chance.UpdateStatus();
        Assert.True(Opens(chance, panel));
        // BuyItem1 buys the item, closes the dialog and refreshes the button to price 100 and + 10
        // %. With 0 coins left, the dialog stays shut again.
        panel.BuyItem1();
        Assert.False(panel.buyDialog1.activeSelf);
        Assert.Equal(1, StoreInventory.GetItemBalance(id));
        Assert.Equal("100", chance.priceText.text);
        Assert.StartsWith("Current: + 10 %", chance.statusText.text);
        Assert.False(Opens(chance, panel));

        // 700 more coins pay exactly 100 + 150 + 200 + 250. Each level lights one more level image
        // green, and after the last level the price is hidden.
        PrefsManager.AddCoin(700);
        chance.UpdateStatus();
        string[] prices = { "150", "200", "250" };
        for (int level = 1; level <= 4; level++)
        {
            Assert.True(Opens(chance, panel));
            panel.BuyItem1();
            Assert.Equal(level, StoreInventory.GetGoodUpgradeLevel(id));
            Assert.StartsWith("Current: + " + (level + 1) * 10 + " %", chance.statusText.text);
            Image[] pics = chance.upgStatusPanel.GetComponentsInChildren<Image>();
            Assert.Equal(level + 1, pics.Count(p => p.color.Equals(Color.green)));
            if (level < 4)
            {
                Assert.Equal(prices[level - 1], chance.priceText.text);
            }
        }
        Assert.Equal(0, PrefsManager.CurrentCoinCount());
        Assert.False(chance.priceText.gameObject.activeSelf);

        // At the top level, no coin amount opens the dialog.
        PrefsManager.AddCoin(1000);
        chance.UpdateStatus();
        Assert.False(Opens(chance, panel));
    }

    [Fact]
    public void SingleUseAndLifetimePowerUpsShowWhatIsOwned()
    {
        // The magnet is single-use and counted as "You have: n"; triple jump is bought once and
        // kept.
        Fresh();
        PowerUpButton[] buttons = PowerUps(out PowerUpSelectPanel panel, POWERUPS.COIN_MAGNET, POWERUPS.TRIPLE_JUMP);
        PowerUpButton magnet = buttons[0], triple = buttons[1];
        Assert.Equal("30", magnet.priceText.text);
        Assert.Equal("You have: 0", magnet.statusText.text);
        Assert.False(magnet.upgStatusPanel.activeSelf);
        Assert.Equal("5000", triple.priceText.text);
        Assert.Equal("Buy this item", triple.statusText.text);
        Assert.False(Opens(magnet, panel));

        // 60 coins buy two magnets at 30 each. With 0 left the dialog stays shut, while the price
        // is still shown.
        PrefsManager.AddCoin(60);
        magnet.UpdateStatus();
        for (int n = 1; n <= 2; n++)
        {
            Assert.True(Opens(magnet, panel));
            panel.BuyItem1();
            Assert.Equal("You have: " + n, magnet.statusText.text);
        }
        Assert.False(Opens(magnet, panel));
        Assert.True(magnet.priceText.gameObject.activeSelf);

        // Once triple jump is owned, it can't be bought again, even with 5000 coins.
        PrefsManager.AddCoin(5000);
        triple.UpdateStatus();
        Assert.True(Opens(triple, panel));
        panel.BuyItem1();
        Assert.Equal("You have this item", triple.statusText.text);
        PrefsManager.AddCoin(5000);
        triple.UpdateStatus();
        Assert.False(Opens(triple, panel));
    }

    // ---- Character selection, jump ray and store start-up ----

    /// <summary>Guards SelectorButton.SetManStatus: a selected character's button is inert.</summary>
    [Fact]
    public void TappingTheSelectedCharacterDoesNotRespawnTheHero()
    {
        // An old save that bought MINI: the store import gives it, MINIK stays equipped.
        string data = Game.Fresh();
        // The pref is written after Game.Fresh and before Play, so the old-save entry is in place
        // when the game starts and imports it.
        PlayerPrefs.SetInt("MinimanType_1", 1);
        Game.Session s = Game.Play(data, "wait 3", "click ShowCharacterSelectPanel", "click MINI", "click MINIK",
            "click MINIK", "click MINIK");
        // Selecting MINI, then MINIK, replaces the hero twice; the taps on the selected MINIK do not.
        Assert.Equal(2, s.Log.Split('\n').Count(l => l.Trim() == "Instan"));
    }

    /// <summary>Guards Jump.isOnGround: under reversed gravity the ray starts above the hero.</summary>
    [Fact]
    public void JumpsComeBackOnTheCeilingUnderReversedGravity()
    {
        Fresh();
        Challenger jumps = NewChallenger(0, CHALLENGE.TOTALJUMP);
        // The floor box spans y -4 to 0 and the ceiling spans 12 to 16; the hero, radius 1.7 at y
        // 1.7, rests on the floor.
        Solid(-2f);
        Solid(14f);
        // The hero's own collider is on minik_shadow, the layer its ground ray ignores.
        GameObject hero = new GameObject("circle") { layer = LayerMask.NameToLayer("minik_shadow") };
        hero.transform.position = new Vector3(0f, 1.7f, 0f);
        hero.AddComponent<Rigidbody2D>().gravityScale = 3f;
        hero.AddComponent<CircleCollider2D>().radius = 1.7f;
        hero.AddComponent<AudioSource>();
        Jump jump = hero.AddComponent<Jump>();
        jump.jumpforse = 12f;
        jump.jumpSounds = new[] { new AudioClip() };
        Engine.Run(0.2f);
        Game.StartGame();
        Engine.Run(0.2f);

        // Of three taps, the first two jump; the third, 0.05 s after the second, is not counted,
        // so progress is 2.
        Tap();
        Engine.Run(0.15f);
        Tap();
        Engine.Run(0.05f);
        Tap();
        Assert.Equal(2, jumps.Progress());

        // Gravity flips in the air: the hero falls onto the ceiling with no jumps left.
        Physics2D.gravity = new Vector2(0f, 9.81f);
        Engine.Run(2f);
        // On the ceiling the centre sits at 12 - 1.7 = 10.3. A tap then counts a third jump and
        // pushes the hero down below 10.
        Assert.Equal(10.3f, hero.transform.position.y, 1);
        Tap();
        Engine.Run(0.1f);
        Assert.Equal(3, jumps.Progress());
        Assert.True(hero.transform.position.y < 10f);
    }

    /// <summary>Guards SoomlaInit.Start: the store is initialised and its handlers subscribed once.</summary>
    [Fact]
    public void ReloadedSceneDoesNotInitialiseTheStoreAgain()
    {
        // Fresh(false) leaves the store uninitialised, so SoomlaInit's start has to initialise it.
        Fresh(false);
        new GameObject("SoomlaInit").AddComponent<SoomlaInit>();
        Engine.Frame();
        Assert.True(SoomlaStore.Initialized);
        int initialised = 0;
        StoreEvents.OnSoomlaStoreInitialized += () => initialised++;

        // The next load of the game scene brings another SoomlaInit.
        new GameObject("SoomlaInit").AddComponent<SoomlaInit>();
        // The second SoomlaInit's start must neither raise initialisation again nor add a second
        // purchase handler.
        Engine.Run(0.1f);
        Assert.Equal(0, initialised);
        Assert.Single(StoreEvents.OnMarketPurchase.GetInvocationList());

        Billing.SetPaid(true);
        // One MEDIUM purchase must log exactly one Purchase line and give KIARIK once.
        string log = Log(() => StoreInventory.BuyItem(MinikAssets.packIds[PACKS.MEDIUM]));
        Billing.SetPaid(false);
        Assert.Single(log.Split('\n'), l => l.StartsWith("Purchase: "));
        Assert.Equal(1, StoreInventory.GetItemBalance(MinikAssets.minikIds[MINIKS.KIARIK]));
    }

    // ---- Helpers ----

    /// <summary>A clean engine, a fresh save folder, the scripts' statics reset, the store started.</summary>
    private static void Fresh(bool store = true)
    {
        // Game.Fresh resets the engine, the save folder and the statics; Initialize with
        // MinikAssets defines the goods the tests buy.
        Game.Fresh();
        if (store)
        {
            SoomlaStore.Initialize(new MinikAssets());
        }
    }

    private static void SetStatic(Type type, string name, object value)
    {
        // Reflection sets the static field whether it is public or private; a wrong name makes
        // GetField return null, and the call then throws.
        type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
    }

    private static void Tap()
    {
        // The frame after the tap lets the scripts read it in their update.
        Engine.Tap();
        Engine.Frame();
    }

    /// <summary>What the game logs while the action runs.</summary>
    private static string Log(Action action)
    {
        // Console.Error is swapped for a StringWriter while the action runs and restored in
        // finally, even if the action throws.
        TextWriter old = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(old);
        }
        return log.ToString();
    }

    /// <summary>A challenger loaded from a save at that challenge.</summary>
    private static Challenger NewChallenger(int number, CHALLENGE type)
    {
        // The number and type go to the prefs first, and the singleton is cleared so that Instance
        // builds a new challenger from them.
        PlayerPrefs.SetInt("SCHALLENGENUMBER", number);
        PlayerPrefs.SetInt("SCURRENTCHALLENGE", (int)type);
        SetStatic(typeof(Challenger), "instance", null);
        return Challenger.Instance;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static Text Label(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Text>();
    }

    /// <summary>Prefabs kept under an inactive holder, named prefix0, prefix1, ...</summary>
    private static GameObject[] Pieces(string prefix, int count)
    {
        // Under the inactive holder the prefabs never run and FindObjectsOfType skips them; only
        // their clones are live.
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        return Enumerable.Range(0, count).Select(i => Child(holder, prefix + i)).ToArray();
    }

    private static int Clones(string name)
    {
        // Counts only clones of the first piece, named prefix0(Clone), among active objects.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "0(Clone)");
    }

    private static void Solid(float y)
    {
        // A 40 by 4 box centred at y, so its faces are at y - 2 and y + 2.
        GameObject block = new GameObject("Block");
        block.transform.position = new Vector3(0f, y, 0f);
        block.AddComponent<BoxCollider2D>().size = new Vector2(40f, 4f);
    }

    private static RandomProvider NewRandom()
    {
        return new GameObject("RandomProvider").AddComponent<RandomProvider>();
    }

    /// <summary>The creator's land pieces: sets A, B, C of two, caves Cave0 (start), Cave1 (end), Cave2-3.</summary>
    private static LandBaron Baron(int set2After, int set3After, int caveAfter, int caveLength)
    {
        // A RandomProvider is put in the scene before the land scripts start.
        NewRandom();
        GameObject creator = new GameObject("Creator");
        LandBaron baron = creator.AddComponent<LandBaron>();
        CaveLand cave = creator.AddComponent<CaveLand>();
        baron.groundSet1 = Pieces("A", 2);
        baron.groundSet2 = Pieces("B", 2);
        baron.groundSet3 = Pieces("C", 2);
        baron.enable2SetAfter = set2After;
        baron.enable3SetAfter = set3After;
        cave.caveSet = Pieces("Cave", 4);
        cave.enableAfterMin = caveAfter;
        cave.enableAfterMax = caveAfter + 1;
        cave.minLength = caveLength;
        cave.maxLength = caveLength + 1;
        // One frame runs the new components' start before any land is granted.
        Engine.Frame();
        return baron;
    }

    private static Spawner NewSpawner(float offset, float period)
    {
        GameObject go = new GameObject("Spawner");
        Spawner spawner = go.AddComponent<Spawner>();
        spawner.timeOffset = offset;
        spawner.timePeriod = period;
        // A single prefab named Rock0, which Clones("Rock") counts.
        spawner.objectsToSpawn = Pieces("Rock", 1);
        spawner.positionBase = go.transform;
        return spawner;
    }

    private static MeteorSpawner NewMeteorSpawner(float offset, float period)
    {
        GameObject go = new GameObject("MeteorSpawner");
        MeteorSpawner meteors = go.AddComponent<MeteorSpawner>();
        meteors.timeOffset = offset;
        meteors.timePeriod = period;
        // One Meteor0 per event, 0.1 s apart, with an Alarm child object.
        meteors.objectsToSpawn = new[] { Pieces("Meteor", 1)[0] };
        meteors.positionBase = go.transform;
        meteors.alarm = Child(go, "Alarm");
        meteors.meteorCount = 1;
        meteors.meteorTimeOffset = 0.1f;
        return meteors;
    }

    /// <summary>The lose menu's part of the game scene: music, the ad manager and the menu's objects.</summary>
    private static MenuManager Menu()
    {
        // One object per tag, Music and Music_menu, each with an AudioSource.
        foreach (string tag in new[] { "Music", "Music_menu" })
        {
            GameObject music = new GameObject(tag) { tag = tag };
            music.AddComponent<AudioSource>();
        }
        GameObject ads = new GameObject("AdManager");
        ads.AddComponent<AdManager>();
        ads.AddComponent<AppodealAd>();
        GameObject canvas = new GameObject("Canvas");
        // The canvas stays inactive while the fields are wired, so MenuManager's Awake runs only
        // on SetActive(true), with every reference set; the frame then runs Start.
        canvas.SetActive(false);
        MenuManager menu = canvas.AddComponent<MenuManager>();
        menu.meteorDefenceDisplay = Label(canvas, "MeteorDefence").gameObject;
        menu.obsticleDefenceDisplay = Label(canvas, "ObstacleDefence").gameObject;
        menu.coinAttractorDisplay = Label(canvas, "CoinMagnet").gameObject;
        menu.coinsDisplay = Label(canvas, "Coins");
        menu.rebornPriceText1 = Label(canvas, "Price");
        menu.rebornPriceText2 = Label(canvas, "RebornPrice");
        menu.HUD = Child(canvas, "HUD");
        menu.LoseMenuPanel = Child(canvas, "LoseMenu");
        menu.RebornButton = Child(canvas, "Reborn");
        menu.AdButton = Child(canvas, "WatchAdWithReword");
        menu.rebornForAdDialog = Child(canvas, "RebornForAdDialog");
        canvas.SetActive(true);
        Engine.Frame();
        return menu;
    }

    /// <summary>The power-up panel with a button for each kind, wired as the scene wires them.</summary>
    private static PowerUpButton[] PowerUps(out PowerUpSelectPanel panel, params POWERUPS[] kinds)
    {
        GameObject root = new GameObject("PowerUpSelectPanel");
        var buttons = new List<PowerUpButton>();
        foreach (POWERUPS kind in kinds)
        {
            GameObject go = Child(root, kind.ToString());
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            PowerUpButton button = go.AddComponent<PowerUpButton>();
            button.powerUp = kind;
            button.nameText = Label(go, "Name");
            button.descrText = Label(go, "Description");
            button.priceText = Label(go, "Price");
            button.statusText = Label(go, "Status");
            button.statucBgColor = Child(go, "StatusBg").AddComponent<Image>();
            button.upgStatusPanel = Child(go, "Upgrades");
            // Five level images under Upgrades; the upgradable test counts how many of them turn
            // green.
            for (int i = 0; i < 5; i++)
            {
                Child(button.upgStatusPanel, "Level" + i).AddComponent<Image>();
            }
            buttons.Add(button);
        }
        panel = root.AddComponent<PowerUpSelectPanel>();
        panel.buyDialog1 = Child(root, "BuyDialog1");
        panel.buyDialog2 = Child(root, "BuyDialog2");
        // Both buy dialogs start hidden, so Opens can read buyDialog1's state after a tap.
        panel.buyDialog1.SetActive(false);
        panel.buyDialog2.SetActive(false);
        Engine.Frame();
        return buttons.ToArray();
    }

    /// <summary>Taps the power-up button: true when it opened the buy dialog.</summary>
    private static bool Opens(PowerUpButton button, PowerUpSelectPanel panel)
    {
        // Invokes the button's onClick directly, as a tap would, and reports whether the first buy
        // dialog is now active.
        button.GetComponent<Button>().onClick.Invoke();
        return panel.buyDialog1.activeSelf;
    }
}
