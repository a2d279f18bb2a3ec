/*
 * A store panel button that either sells a virtual currency pack or shows a rewarded video ad,
 * depending on packType. Awake caches the Button. Start fills in the pack's name, description and
 * price and wires a purchase click, or for the AD type wires an ad click. OnEnable runs the ad
 * setup again each time the panel is shown, so the button's interactable state follows the current
 * ad readiness.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class CrystalButton : MonoBehaviour
{

    public PACKS packType;
    public Text descrText;
    public Text nameText;
    public Text priceText;

    /// <summary>
    /// Cached in Awake, which runs before OnEnable, so the first OnEnable call can already use it.
    /// </summary>
    Button thisButton;

    string packID;
    VirtualCurrencyPack pack;

    private void Awake()
    {
        thisButton = GetComponent<Button>();
    }

    private void Start()
    {
        if (packType != PACKS.AD)
        {
            LoadData();
            UpdateData();
        }
        else
        {
            InitAdButton();
        }
    }

    void OnEnable()
    {
        // Ad Button dependence of video reward
        if (packType == PACKS.AD)
        {
            InitAdButton();
        }
    }

    void InitAdButton()
    {
        // The button can only be clicked while a rewarded ad is ready.
        thisButton.interactable = AdManager.Instance.isRewardedAdReadyRaw(false);
        // Start and OnEnable both call this method, so old listeners are removed first to keep a
        // single ad handler.
        thisButton.onClick.RemoveAllListeners();
        thisButton.onClick.AddListener(delegate
        {
            AdManager.Instance.ShowRewardedAd(false);
            // Readiness is checked again after showing, because the ad that was just used is
            // usually no longer available.
            thisButton.interactable = AdManager.Instance.isRewardedAdReadyRaw(false);
        });
    }

    void LoadData()
    {
        // packType is mapped to a store item id, and that id is used to look up the pack in the
        // store catalogue.
        packID = MinikAssets.packIds[packType];
        pack = StoreInfo.GetItemByItemId(packID) as VirtualCurrencyPack;
        nameText.text = pack.Name;
        descrText.text = pack.Description;
        // The displayed price comes from the market item, so this code expects a pack bought with
        // real money.
        priceText.text = (pack.PurchaseType as PurchaseWithMarket).MarketItem.MarketPriceAndCurrency;
        thisButton.onClick.AddListener(delegate {
            // The enum name is passed to Buy as the payload string.
            pack.Buy(packType.ToString());
        });
    }

    void UpdateData()
    {

    }

}
