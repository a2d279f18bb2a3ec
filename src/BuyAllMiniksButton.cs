/*
 * Shows the lifetime miniks pack's description and market price on a store button. The button
 * either buys the pack or shows the bought look, depending on the pack's balance. Start reads the
 * item once, then UpdateData picks the button's state. Any market purchase refreshes the parent
 * CharacterSelector's buttons and then this button.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;

public class BuyAllMiniksButton : MonoBehaviour {
    public Text priceText;
    public Text descrText;    
    public Sprite notBoughtBgImage;
    public Sprite boughtBgImage;

    Image bgImage;
    Button thisButton;
    LifetimeVG miniksPack;
    CharacterSelector minikSelector;

    void Start () {
        thisButton = GetComponent<Button>();
        minikSelector = GetComponentInParent<CharacterSelector>();
        bgImage = GetComponent<Image>();
		// OnDestroy removes this handler. It fires on any market purchase, not only on a purchase
		// of this pack.
		StoreEvents.OnMarketPurchase += onMarketPurchase;
        LoadData();
        UpdateData();
    }

    void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        minikSelector.ResetButtonStatus();
        UpdateData();
    }

    void OnDestroy() {
        StoreEvents.OnMarketPurchase -= onMarketPurchase;
    }

    void LoadData() {
        string packId = MinikAssets.packIds[PACKS.MINIKS];
        miniksPack = (LifetimeVG)StoreInfo.GetItemByItemId(packId);
        descrText.text = miniksPack.Description;
        PurchaseWithMarket marketPurchase = (PurchaseWithMarket)miniksPack.PurchaseType;
        priceText.text = marketPurchase.MarketItem.MarketPriceAndCurrency;
    }

    void UpdateData() {
        // Clearing the listeners first stops repeated refreshes from stacking several Buy calls on
        // one click. In the bought state the button is left with no listener.
        thisButton.onClick.RemoveAllListeners();
        if (miniksPack.GetBalance() == 0)
        {
            thisButton.onClick.AddListener(() => {
                miniksPack.Buy("miniks_pack_purchase");
            });
            bgImage.sprite = notBoughtBgImage;
            priceText.enabled = true;
        }
        else {
            bgImage.sprite = boughtBgImage;
            priceText.enabled = false;            
        }       
    }
	
}
