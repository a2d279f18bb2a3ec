/*
 * Runs the main menu scene: the sound preference, switching between the start, about, character,
 * power-up and crystal panels, social views, external links, and helpers that change saved
 * progress directly. Start restores the sound setting and creates the ScoreManager that the
 * distance, fire-death and play helpers use. It then activates the social provider and refreshes
 * the buy alert. Panel methods only toggle GameObjects, so each Show has a matching Hide that
 * brings back the start and button panels.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {

    private ScoreManager scoreManager;

    public CharacterSelector characterSelector;

    public GameObject buttonPanel;
    public GameObject sound_off;
    public GameObject sound_on;
    public GameObject loadingtext;
    public GameObject powerUpSelectorPanel;
    public GameObject AboutPanel; 
    public GameObject StartPanel;
    public GameObject HUD;
    public GameObject manBuyAlert;
    public GameObject manBuyAlertMinik;
    public GameObject crystalSelectorPanel;

    /// <summary>
    /// ShowCrystalPanel sets this so that HideCrystalPanel knows whether to reopen the power-up
    /// panel or the character panel.
    /// </summary>
    private bool returnToPowerUpSelector;

    void Start () {
        LoadSoundSettings();
        scoreManager = new ScoreManager();
        SocialProvider.Activate();        
        UpdateMinimanBuyAlert();
    }

    public void ShowAchivements()
    {
        SocialProvider.ShowAchivements();
    }

    public void ShowLeaderboard()
    {
        SocialProvider.ShowLeaderboard();
    }

    /// <summary>
    /// Market data is refreshed before the affordability check, so both alert badges follow current
    /// balances.
    /// </summary>
    public void UpdateMinimanBuyAlert() {
        MinimanMarket.Instance.UpdateData();
        bool canBuyButton = MinikAssets.canAffordMinik();
        manBuyAlert.SetActive(canBuyButton);
        manBuyAlertMinik.SetActive(canBuyButton);
    }

    public void ToggleSound(bool soundSwitch)
    {
        // The value is stored as 1 for on and 0 for off. The wiring is inverted: sound_off is
        // shown while sound is on, and sound_on while it is off.
        PlayerPrefs.SetInt("SOUND", soundSwitch ? 1 : 0);
        sound_off.SetActive(soundSwitch);
        sound_on.SetActive(!soundSwitch);

        AudioListener al = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>();
        // AudioListener.pause is static and pauses all audio at once.
        AudioListener.pause = !soundSwitch;
    }

    private void LoadSoundSettings()
    {
        // A default of 1 means sound is on when nothing has been saved yet.
        bool soundSwitch = PlayerPrefs.GetInt("SOUND", 1) == 1;
        ToggleSound(soundSwitch);
    }

    public void StartGame()
    {
        buttonPanel.SetActive(false);
        loadingtext.SetActive(true);
        // Resetting the reborn count makes a new run start from the base reborn price.
        RandomProvider.rebornCount = 0;
        Application.LoadLevel("mainlevel");
    }

    public void ShowAboutPanel()
    {
        HUD.SetActive(false);
        StartPanel.SetActive(false);
        AboutPanel.SetActive(true);
        buttonPanel.SetActive(false);
    }

    public void HideAboutPanel()
    {
        HUD.SetActive(true);
        StartPanel.SetActive(true);
        AboutPanel.SetActive(false);
        buttonPanel.SetActive(true);
    }

    public void ShowCharacterSelectPanel()
    {
        // The alert is refreshed on both opening and closing the character panel, because
        // purchases made inside it change what is affordable.
        UpdateMinimanBuyAlert();
        StartPanel.SetActive(false);
        buttonPanel.SetActive(false);
        characterSelector.ShowPanel();
    }

    public void HideCharacterSelectorPanel()
    {
        UpdateMinimanBuyAlert();
        StartPanel.SetActive(true);
        characterSelector.HidePanel();
        buttonPanel.SetActive(true);
    }

    public void ShowPowerUpPanel()
    {
        StartPanel.SetActive(false);
        buttonPanel.SetActive(false);
        powerUpSelectorPanel.SetActive(true);
    }

    public void HidePowerUpPanel()
    {
        StartPanel.SetActive(true);
        buttonPanel.SetActive(true);
        powerUpSelectorPanel.SetActive(false);
    }

    public void ShowCrystalPanel()
    {
        // Read before any panel is hidden. If the power-up panel was open, that is where the
        // player returns; otherwise the character panel is reopened.
        returnToPowerUpSelector = powerUpSelectorPanel.activeSelf;
        characterSelector.HidePanel();
        powerUpSelectorPanel.SetActive(false);
        crystalSelectorPanel.SetActive(true);

    }
    
    public void HideCrystalPanel()
    {
        crystalSelectorPanel.SetActive(false);
        if (returnToPowerUpSelector)
        {
            powerUpSelectorPanel.SetActive(true);
        }
        else {
            characterSelector.ShowPanel();
        }
    }

    public void onCharacterSelect(int ind)
    {
        PrefsManager.MinimanSet(ind);
    }

    public void Add100Coins()
    {
        PrefsManager.Add100CoinsCheat();
    }
    
    public void ClearAllCheat() {
        PrefsManager.ClearAllCheat();
    }

    public void ClearCoinsCheat() {
        PrefsManager.ClearCoinsCheat();
    }

    public void AddDistanceCheat() {
        scoreManager.UpdateTotalDistance(1000f);
    }       

    public void URLTestCheat()
    {
        Application.OpenURL("http://www.studio.example/");
    }

    public void URLFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }
    
    public void URLVK()
    {
        Application.OpenURL("http://vk.com/examplestudio");
    }

    public void URLWeb()
    {
        Application.OpenURL("http://www.studio.example/");
    }

    public void URLtweeter()
    {
        Application.OpenURL("https://twitter.com/ExampleStudio/");
    }

    public void URLCommute()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.traffic");
    }

    public void URLTheDot()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.thedot");
    }

    public void AddFireDeathsCheat()
    {
        scoreManager.AddFireDeath(50);
    }

    public void AddPlaysCheat()
    {
        scoreManager.AddPlay(50);
    }

    public void ChallengetoOneCheat()
    {
        PlayerPrefs.SetInt("SCHALLENGENUMBER", 1);
    }


}
