/*
 * Keeps one persistent object that sets up the Soomla store once per app run and subscribes the
 * purchase and balance handlers. On first setup it also moves old PlayerPrefs progress into store
 * inventory, but only while the RESIMPORTED pref is zero. Purchase handlers grant the bundled
 * characters or the ad-block item, and the purchase and balance handlers report social
 * achievements.
 */
using System.Collections.Generic;
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Analytics;

public class SoomlaInit : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key that is set to 1 once the legacy import has finished.
    /// </summary>
    private const string RESIMPORTED = "RESIMPORTED";

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // The shared flag is cleared first, so a second instance's Start skips setup and does not
        // subscribe the handlers again.
        if (RandomProvider.isFirstTime)
        {
            RandomProvider.isFirstTime = false;
            SoomlaStore.Initialize(new MinikAssets());

            StoreEvents.OnMarketPurchase += onMarketPurchase;
            StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
            StoreEvents.OnItemPurchased += onItemPurchased;
            StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;

            if (PlayerPrefs.GetInt(RESIMPORTED, 0) == 0)
            {
                ResourceImport();
            }
        }
    }

    private void ResourceImport()
    {
        //Money
        var coins = PlayerPrefs.GetInt("CoinsCount", 0);
        // Turns the legacy coin count into store currency; with no saved count, 0 is given.
        StoreInventory.GiveItem("currency_crystal", coins);

        //MiniMans
        // buyed miniks
        var buyedMans = MinimanMarket.Instance.LoadManPurchases();

        // Index i of the saved purchase flags is cast to MINIKS; for example, a true flag at index
        // 3 grants NOMADY's id.
        for (var i = 0; i < buyedMans.Length; i++)
            if (buyedMans[i])
                StoreInventory.GiveItem(MinikAssets.minikIds[(MINIKS) i], 1);

        var manIndex = PrefsManager.MinimanIndex();

        StoreInventory.EquipVirtualGood(MinikAssets.minikIds[(MINIKS) manIndex]);

        // Written only after every grant and the equip have run.
        PlayerPrefs.SetInt(RESIMPORTED, 1);
    }

    private void DebugStore()
    {
        Debug.Log("Store items:");
        foreach (var good in StoreInfo.Goods)
        {
            Debug.Log(good.Name);
        }
        Debug.Log("END Store items.");
    }

    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        // The miniks pack grants every character; the small, medium and large packs each grant
        // KIARIK; medium and large also grant the ad block.
        Debug.LogFormat("Purchase: {0}", pvi.ItemId);
        // package with miniks
        if (pvi.ItemId == MinikAssets.packIds[PACKS.MINIKS])
            MinikAssets.GiveAllMiniks();
        else if (pvi.ItemId == MinikAssets.packIds[PACKS.SMALL] 
            || pvi.ItemId == MinikAssets.packIds[PACKS.MEDIUM] 
            || pvi.ItemId == MinikAssets.packIds[PACKS.LARGE])
            StoreInventory.GiveItem(MinikAssets.minikIds[MINIKS.KIARIK], 1);

        // package without ads
        if(pvi.ItemId == MinikAssets.packIds[PACKS.MEDIUM] || pvi.ItemId == MinikAssets.packIds[PACKS.LARGE])
            StoreInventory.GiveItem(MinikAssets.PIC_ADS_BLOCK_ID, 1);
    }
    #region Обработчики успешных покупок

    public void onRestoreTransactionsFinished(bool success)
    {
        Debug.Log("Restore market transacion");
        // On restore, only ownership of the miniks pack re-grants characters.
        if (StoreInventory.GetItemBalance(MinikAssets.packIds[PACKS.MINIKS]) > 0)
            MinikAssets.GiveAllMiniks();
    }
    #endregion


    #region Обработчики триггеров социалочки

    private void onItemPurchased(PurchasableVirtualItem item, string payload)
    {
        // Only purchases tagged with the boughtMinik payload trigger the reports and analytics.
        if (payload == "boughtMinik")
        {
            SocialProvider.ReportNewFriend();
            Analytics.CustomEvent("soomlaBuyMiniman",
                new Dictionary<string, object>
                {
                    {"manId", item.ItemId}
                });

            if (!MinikAssets.haveUnBoughtMiniks())
                SocialProvider.ReportShopaholic();
        }
    }
    #endregion

    private void onGoodBalanceChanged(VirtualGood good, int arg2, int arg3)
    {
        // Runs on every balance change of any good, so the collect-all report can fire many times.
        if (MinikAssets.boughtAllMiniks())
            SocialProvider.ReportCollectAll();
    }


}
