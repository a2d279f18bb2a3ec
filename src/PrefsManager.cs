/*
 * Static wrappers over PlayerPrefs for the selected character, per-slot purchase flags and the ad
 * flag. The coin helpers read and change the store balance of the currency_crystal item, and the
 * cheat helpers adjust that balance or wipe all prefs.
 */
using UnityEngine;

public class PrefsManager {

	const string DIST = "Distance_";
	const int N = 10;
	const string MINDX = "ManIdex_";
	public const string COIN = "CoinsCount";
	const string AD = "WatchedAD";
    const string MAN = "Miniman_";
    const string MANTYPE = "MinimanType_";

    public static int MinimanIndex()
    {
		// Defaults to 0, the free character, when nothing has been saved.
		return PlayerPrefs.GetInt (MAN);
	}

    public static void MinimanSet( int index)
    {
		PlayerPrefs.SetInt (MAN, index);
	}

    public static void SetMinimanBought(int index)
    {
		PlayerPrefs.SetInt(MANTYPE+index.ToString (),1);
	}
    public static bool GetMinimanBought(int index)
    {
		// Any nonzero value counts as bought, and a missing key reads as 0.
		return PlayerPrefs.GetInt(MANTYPE+index.ToString (),0)!=0;
	}

    public static int HasWatchedAnAd()
    {
		return PlayerPrefs.GetInt (AD, 0);
	}

    public static  void WathcedAnAd()
    {
		PlayerPrefs.SetInt (AD, 1);
	}

    public static int CurrentCoinCount ()
    {
		return Soomla.Store.StoreInventory.GetItemBalance ("currency_crystal");
	}

	public static void SetCoinsCount(int coinsCount)
	{
		PlayerPrefs.SetInt (COIN, coinsCount);
	}

	public static void AddCoin(int coins=1){
		Soomla.Store.StoreInventory.GiveItem ("currency_crystal", coins);
	}

	public static void ClearCoinsCheat(){
		// Gives the negative of the current balance, which brings it to zero.
		AddCoin (-CurrentCoinCount ());
	}

	public static int Add100CoinsCheat()
    {
		// The total is computed before the grant, so it equals the balance expected afterwards.
		int total = CurrentCoinCount () + 100;
		AddCoin (100);
		return total;
	}

	public static void ClearAllCheat(){
		PlayerPrefs.DeleteAll ();
	}

}
