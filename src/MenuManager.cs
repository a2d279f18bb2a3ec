/*
 * Manages a run's menus and life cycle: start, death, the ad reborn offer, the lose and challenge
 * screens, a paid reborn and a restart. Store events keep the HUD coin and power-up counters in
 * step with the Soomla store. The static menuManager lets gameplay objects report coins, distance
 * and death. A death pauses time and saves the score. Reborn resumes time and raises
 * gameStartEvent again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
    public GameObject LoseMenuPanel;
    public GameObject StartPanel;
    public GameObject StartPanel2;
    public GameObject ChallangePanel;
    public GameObject HUD;
    public GameObject RebornButton;
    public GameObject AdButton;
    public GameObject rebornTextPanel;
    public Text rebornPriceText1;
    public Text rebornPriceText2;
    public GameObject meteorDefenceDisplay;
    public GameObject obsticleDefenceDisplay;
    public GameObject coinAttractorDisplay;

    public static MenuManager menuManager;
    public static PrefsManager prefsManager;

    public Text distanceText;
    public Text distanceTextPause;
    public Text distanceDisplay;
    public Text coinsDisplay;
    public Animator coinsAnimation;

    bool isGameStarted;

    float savedTimeScale;
    public Creator creator;

    AudioSource music;
    AudioSource music_menu;
    public GameObject buttonBloker;

    public GameObject rebornForAdDialog;

    Text meteorDefenceDisplayText;
    Text obsticleDefenceDisplayText;
    Text coinAttractorDisplayText;

    /// <summary>
    /// Raised by both StartGame and Reborn, so subscribers run on the first start and again on
    /// every reborn.
    /// </summary>
    public static event GameStartEvent gameStartEvent;
    public delegate void GameStartEvent();

    void Awake()
    {
        menuManager = this;
        prefsManager = new PrefsManager();
        ResetParameters();
        music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        music_menu = GameObject.FindGameObjectWithTag("Music_menu").GetComponent<AudioSource>();
        // The store events are static: OnDestroy takes these handlers off again.
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanded;
        StoreEvents.OnSoomlaStoreInitialized += UpdateDisplays;

        obsticleDefenceDisplayText = obsticleDefenceDisplay.GetComponentInChildren<Text>();
        meteorDefenceDisplayText = meteorDefenceDisplay.GetComponentInChildren<Text>();
        coinAttractorDisplayText = coinAttractorDisplay.GetComponentInChildren<Text>();
        isGameStarted = false;
    }

    // Use this for initialization
    void Start () {
        // If the store finished initializing before this object woke, the event subscribed in
        // Awake has already fired, so the displays are filled here instead.
        if (SoomlaStore.Initialized)
        {
            UpdateDisplays();
        }
    }

    void OnDestroy()
    {
        StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanded;
        StoreEvents.OnSoomlaStoreInitialized -= UpdateDisplays;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isGameStarted)
            {
                RestartGame();
            }
            else
            {
                Application.Quit();
            }
        }
    }

    void UpdateDisplays()
    {
        coinsDisplay.text = PrefsManager.CurrentCoinCount().ToString();
        obsticleDefenceDisplayText.text = StoreInventory.GetItemBalance(MinikAssets.powerUpIds[POWERUPS.OBSTICLE_DEFENCE]).ToString();
        meteorDefenceDisplayText.text = StoreInventory.GetItemBalance(MinikAssets.powerUpIds[POWERUPS.METEOR_DEFENCE]).ToString();
        coinAttractorDisplayText.text = StoreInventory.GetItemBalance(MinikAssets.powerUpIds[POWERUPS.COIN_MAGNET]).ToString();
    }

    void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        // Only the crystal currency drives the coin display. The new balance is also reported to
        // the social provider.
        if (virtualCurrency.ItemId == "currency_crystal")
        {
            coinsDisplay.text = balance.ToString();
            SocialProvider.ReportBling(balance);
        }
    }

    void onGoodBalanceChanded(VirtualGood virtualGood, int balance, int arg3)
    {
        UpdateDisplays();
    }

    private void PauseGame()
    {
        // Saving the scale lets UnPauseGame bring back a slowed or sped-up game instead of forcing
        // 1.
        savedTimeScale = Time.timeScale;
        Debug.LogFormat("Saved timescale: {0}", savedTimeScale);
        Time.timeScale = 0;
    }

    private void UnPauseGame()
    {
        // A saved 0, from pausing while already paused, would freeze the game on resume, so 1 is
        // used in that case.
        if (savedTimeScale != 0f)
        {
            Time.timeScale = savedTimeScale;
        }
        else {
            Time.timeScale = 1;
        }
    }

    void ResetParameters()
    {   
        // Time scale and gravity are global engine state that outlives level loads, so they are
        // reset before each run.
        Time.timeScale = 1;
        Physics2D.gravity = new Vector2(0, -9.81f);
        Physics.gravity = new Vector3(0, -9.81f, 0);
    }
    
    public void WatchAdWithReword()
    {
        AdButton.SetActive(false);
        AdManager.Instance.ShowRewardedAd(false);
    }

    public void CheckRebornButtonEnable()
    {
        RebornButton.SetActive(PrefsManager.CurrentCoinCount() >= GetRebournPrice());
    }

    public void ShowChallangeComplete()
    {
        ChallangePanel.SetActive(true);
    }

    public void MinimanDeathEvent(float dist, float pos, bool diedByFire)
    {
        // The challenge receives the rounded distance on every death. A play is counted only on
        // the first death of a run, not after a reborn.
        Challenger.Instance.SetDistance(Mathf.RoundToInt(dist));

        if (RandomProvider.rebornCount == 0)
        {
            Challenger.Instance.AddPlay();
        }

        RandomProvider.lastXPos = pos;
        RandomProvider.lastScore = dist;
        PauseGame();
        SaveData(dist, diedByFire);

        // chance is 0..99 and distFactor is distance per 1000 times 100. At distance 350 the
        // factor is 35, so 36 of 100 rolls qualify. At 1000 or more every roll qualifies. The
        // offer is made only before any reborn and only when a rewarded ad is ready.
        int chance = Random.Range(0, 100);
        float distFactor = Mathf.RoundToInt(dist) / 1000f * 100;
        if (RandomProvider.rebornCount == 0 && AdManager.Instance.isRewardedAdReady(true) && chance <= distFactor)
        {
            ShowRebornForAdDialog();
        }
        else
        {
            ShowChallengeAndLoseMenu();
        }
    }

    private void ShowRebornForAdDialog() {
        rebornForAdDialog.SetActive(true);
    }

    public void ShowAdAndReborn() {
        // This flag takes one step off GetRebournPrice and makes ClaimRebornMoney skip the charge
        // for the first reborn.
        RandomProvider.adForReborn = true;
        AdManager.Instance.ShowRewardedAd(true);
        rebornForAdDialog.SetActive(false);
    }

    public void ShowChallengeAndLoseMenu()
    {
        rebornForAdDialog.SetActive(false);
        
        if (Challenger.Instance.isChallengeComplite())
        {
            ShowChallangeComplete();
        }
        else
        {
            ShowLoseMenu();
        }
    }
    
    public void SaveData(float distance, bool isDiedByFire)
    {
        int minIndex = PrefsManager.MinimanIndex();
        ScoreManager scoreManager = new ScoreManager();
        scoreManager.SaveHiScore(distance, minIndex, isDiedByFire);
        DisplayHighScore(scoreManager.CurrentHiScore, distance, scoreManager.IsHiScore);
    }

    //вывод на экран окна проигрыша
    public void ShowLoseMenu()
    {
        rebornForAdDialog.SetActive(false);

        AdManager.Instance.ShowNormalAd();
        // The first-game analytics event is sent once, guarded by the static
        // RandomProvider.sendAdData.
        if (!RandomProvider.sendAdData)
        {
            UnityEngine.Analytics.Analytics.CustomEvent("firstGame", new Dictionary<string, object>());
            RandomProvider.sendAdData = true;
        }

        // The default isBeforeRestart gives the price of the next reborn, which is the price the
        // button needs.
        rebornPriceText1.text = "REBORN  " + GetRebournPrice();
        rebornPriceText2.text = "REBORN  " + GetRebournPrice();
        HUD.SetActive(false);
        AdButton.SetActive(AdManager.Instance.isRewardedAdReady(false));
        RebornButton.SetActive(PrefsManager.CurrentCoinCount() >= GetRebournPrice());
        LoseMenuPanel.SetActive(true);
        

    }

    private void DisplayHighScore(HiScore highScore, float distance, bool isHiScore)
    {
        distanceText.text = distance.ToString("0");
    }

    /// <summary>
    /// A unit is taken only when the player owns some, so a restart never pushes a balance below
    /// zero.
    /// </summary>
    private void TakeSingleUseItem(POWERUPS powerUp) {
        string id = MinikAssets.powerUpIds[powerUp];
        if (StoreInventory.GetItemBalance(id) > 0)
        {
            StoreInventory.TakeItem(id, 1);
        }
    }

    //перезапуск игры
    public void RestartGame()
    {     
        TakeSingleUseItem(POWERUPS.COIN_MAGNET);
        TakeSingleUseItem(POWERUPS.METEOR_DEFENCE);
        TakeSingleUseItem(POWERUPS.OBSTICLE_DEFENCE);

        ResetParameters();
        RandomProvider.rebornCount = 0;
        RandomProvider.adForReborn = false;
        Application.LoadLevel(Application.loadedLevel);

    }

    public void StartGame()
    {
        buttonBloker.SetActive(true);
        SocialProvider.ReportGameStartAchivements();

        gameStartEvent();

        isGameStarted = true;
        StartPanel.SetActive(false);
        StartPanel2.SetActive(false);
        music_menu.Stop();
        music.Play();
        StartCoroutine(soundEaseIn());
        RandomProvider.adsCounter++;
        Soomla.KeyValueStorage.SetValue("adsCounter", RandomProvider.adsCounter.ToString());
    }

    /// <summary>
    /// Raises music volume by 0.03 every 0.1 s until it reaches 0.6, about 20 steps from silence.
    /// WaitForSeconds uses scaled time, so the fade stalls while time scale is 0.
    /// </summary>
    IEnumerator soundEaseIn()
    {
        while (music.volume < 0.6F)
        {
            music.volume += 0.03F;
            yield return new WaitForSeconds(0.1F);
        }
    }
    

    public void Reborn()
    {
        rebornForAdDialog.SetActive(false);
        // Incremented before gameStartEvent so that subscribers see a nonzero count and treat this
        // start as a reborn.
        RandomProvider.rebornCount++;
        StartCoroutine(soundEaseIn());
        HUD.SetActive(true);
        LoseMenuPanel.SetActive(false);
        creator.InstantiateMiniman();
        SocialProvider.ReportSecondChance();
        UnityEngine.Analytics.Analytics.CustomEvent("useReborn", new Dictionary<string, object> { { "rebornClick", 1 } });
        UnPauseGame();
        gameStartEvent();
    }

    public void ClaimRebornMoney()
    {
        // The first reborn paid for by an ad is free. Any other reborn is charged with
        // isBeforeRestart false, because Reborn has already incremented rebornCount.
        if (RandomProvider.adForReborn && RandomProvider.rebornCount == 1) {
            Debug.Log("NO reborn charge");
        }
        else
        {
            PrefsManager.AddCoin(-GetRebournPrice(false));
        }
    }

    private int GetRebournPrice (bool isBeforeRestart = true){
        int restartOffset = isBeforeRestart ? 1 : 0;
        int adOffset = RandomProvider.adForReborn ? 1 : 0;
        // Each step costs 50 on top of a base of 50. Before the first reborn (count 0, no ad):
        // (0+1-0)*50+50 = 100. Charging that reborn at count 1: (1+0-0)*50+50 = 100 again. After
        // an ad reborn at count 1: (1+1-1)*50+50 = 100.
        return (RandomProvider.rebornCount + restartOffset - adOffset) * 50 + 50;
    }

    public void UpdateGotCoin(int coinCost = 1)
    {     
        PrefsManager.AddCoin(coinCost);
        coinsAnimation.SetTrigger("Get");
    }

    public void UpdateDistance(float distance)
    {
        distanceDisplay.text = distance.ToString("0");
        distanceTextPause.text = distance.ToString("0");
        SocialProvider.ReportRunAchivements(distance);
    }

    public void EnableRebornText()
    {
        rebornTextPanel.SetActive(true);
    }

    public void SetRebornText(int time)
    {
        // For example, time 3 gives "Start in 3" with "or tap" on a second line.
        rebornTextPanel.GetComponent<Text>().text = string.Format("Start in {0}\nor tap", time);
    }

    public void DisableRebornText()
    {
        rebornTextPanel.SetActive(false);
    }
}
