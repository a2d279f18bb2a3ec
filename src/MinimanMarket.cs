/*
 * Tracks which of the 20 mini characters the player owns, and whether each character not yet owned
 * can be obtained. A lazily created singleton fills a resource dictionary from the coin balance,
 * score totals and challenge progress, then rebuilds the owned flags. Coin-priced entries take
 * their flag from saved purchases, while every other entry counts as owned whenever its resource
 * meets the threshold in the price table. Callers query status, price and balance, and BuyMiniman
 * deducts a price and saves the purchase. Resources change only when UpdateData runs again.
 */
using UnityEngine;

public class MinimanMarket {

	const int ManCount = 20;
	private static MinimanMarket instance;
	private bool[] miniManBought;
	private int Coins;
	/// <summary>
	/// Price table indexed by character slot: slot 0 is free, slots 1 to 14 cost coins, and the
	/// last five are unlocked by reaching totals such as 100 fire deaths or 300 plays rather than
	/// by spending.
	/// </summary>
	private ManPrice [] prices = new ManPrice[ManCount]{
		new ManPrice( RESTYPE.COINS,0),
		new ManPrice( RESTYPE.COINS,100),
		new ManPrice( RESTYPE.COINS,100),
		new ManPrice( RESTYPE.COINS,100),
		new ManPrice( RESTYPE.COINS,100),
		new ManPrice( RESTYPE.COINS,100),
		new ManPrice( RESTYPE.COINS,100),
		new ManPrice( RESTYPE.COINS,100),
		new ManPrice( RESTYPE.COINS,100),
		new ManPrice( RESTYPE.COINS,100),
		new ManPrice( RESTYPE.COINS,200),
		new ManPrice( RESTYPE.COINS,200),
		new ManPrice( RESTYPE.COINS,200),
		new ManPrice( RESTYPE.COINS,200),
		new ManPrice( RESTYPE.COINS,200),
		new ManPrice( RESTYPE.FIREDEATHS,100),
		new ManPrice( RESTYPE.SPRINT,2000),
		new ManPrice( RESTYPE.PLAYS,300),
		new ManPrice( RESTYPE.CHALLENGE,50),
		new ManPrice( RESTYPE.DISTANCE,200000)
	  };
	/// <summary>
	/// Current amount of each resource type, keyed by RESTYPE; the indexer throws for a type never
	/// loaded, so every type used in the price table must be set in LoadResources.
	/// </summary>
	public System.Collections.Generic.Dictionary<RESTYPE, int> resources = new System.Collections.Generic.Dictionary<RESTYPE, int> ();

	/// <summary>
	/// Private so that Instance is the only way to create the market; the initial load happens
	/// here, once per process.
	/// </summary>
	private MinimanMarket(){

		UpdateData ();
	}

    public static MinimanMarket Instance
    {
		get
		{
			if(instance==null)
			{
				instance=new MinimanMarket();
				return instance;
			}
			return  instance;
		}
		private set {
			instance = value;
		}
	}
		
	private void LoadResources(){
		resources [RESTYPE.COINS] = PrefsManager.CurrentCoinCount();
		resources[RESTYPE.FIREDEATHS]=ScoreManager.TotalFireDeaths();
		resources[RESTYPE.DISTANCE] = Mathf.RoundToInt(ScoreManager.TotalDistance());
		resources[RESTYPE.SPRINT]=Mathf.RoundToInt(ScoreManager.MaxDistance());
		resources[RESTYPE.PLAYS]= ScoreManager.TotalPlays();
	    // Counts completed challenges as one less than the current challenge number; for example,
	    // a current number of 51 gives 50, which meets the CHALLENGE threshold.
	    resources[RESTYPE.CHALLENGE] =Challenger.Instance.GetChallangeNumber()-1;
        resources[RESTYPE.ADS] =PrefsManager.HasWatchedAnAd();

}
	private void SaveCoinsCount(){
		PrefsManager.SetCoinsCount (resources [RESTYPE.COINS]);
	}
	public void UpdateData   ()
	{
		LoadResources (); 
		LoadManPurchases ();

	}
    
	public bool[] LoadManPurchases()
	{
		// Rebuilt from scratch on each call, with slot 0 always marked owned.
		miniManBought = new bool[ManCount];
		miniManBought [0] = true;
		int boughtCount = 1;//numebr of bought mini mens
		int allCount = 1;
		int buyableMansCount = 0; //the number of mens you can buy for coins
		for (int i = 1; i < ManCount; i++) {
			miniManBought[i]= AutoBuyAndReturnBoughtStatus(i);
			if (prices[i].resType==RESTYPE.COINS)
			{
				++buyableMansCount;
			}
			if (miniManBought[i])
			{
				++allCount;
				if (prices[i].resType==RESTYPE.COINS)
				{
					++boughtCount;
				}
			}
		}
		return miniManBought;
	}
		
	/// <summary>
	/// Coin slots stay owned once bought because their flag is saved. Other slots are re-evaluated
	/// on every load, so they count as owned exactly while the resource holds; for example, the
	/// SPRINT slot is owned while the best distance rounds to 2000 or more.
	/// </summary>
	private bool AutoBuyAndReturnBoughtStatus(int manIndex){
		
		if (prices[manIndex].resType== RESTYPE.COINS ) {
			return PrefsManager.GetMinimanBought (manIndex);//if was bought once in the past
		}
		else
		{
			return CanBuyMiniman(manIndex);
			
		}

	}
	public bool CanBuyMiniman(int manIndex){
		RESTYPE res = prices [manIndex].resType;
		if (resources[res]>= prices[manIndex].price) 
		{
			return true;
		}
		return false;
	}
	
	public int GetAvailableResouces(RESTYPE resType){
		return  resources[resType];
	}
	
	public bool isMinimanBought( int manIndex){
		return miniManBought [manIndex];
	}
	
	/// <summary>
	/// Does nothing when CanBuyMiniman fails. On success the price comes off the in-memory
	/// resource, the coin count is saved, and the slot's owned flag is set both in memory and in
	/// prefs.
	/// </summary>
	public void BuyMiniman(int manIndex){
		if (CanBuyMiniman(manIndex))
        {
			RESTYPE res=prices [manIndex].resType;
            resources[res] -= prices[manIndex].price;
            SaveCoinsCount ();
			SetBoughtManStatus(manIndex);
        }
		
	}

	private void SetBoughtManStatus(int manIndex)
	{
		miniManBought [manIndex] = true;
		PrefsManager.SetMinimanBought (manIndex);
	}
	public  ManPrice GetMinimanPrice(int manIndex)
	{
		return prices [manIndex];

	}
	private static bool isMinimanSelected(int manIndex)
	{
		return PrefsManager.MinimanIndex() == manIndex;
	}
	/// <summary>
	/// Owned slots report SELECTED or NOTSELECTED by comparing against the saved selected index;
	/// slots not owned report CANBUY or NOFUNDS depending on the resource level.
	/// </summary>
	public MANSTATUS GetManStatus(int manIndex)
    {
		if (isMinimanBought (manIndex)) {
			if(isMinimanSelected(manIndex))
			{
                return MANSTATUS.SELECTED;
			}
			else
			{
                return MANSTATUS.NOTSELECTED;
			}
		}
		
		if ( CanBuyMiniman( manIndex) )
        {
            return MANSTATUS.CANBUY;
        }
        else
        {
            return MANSTATUS.NOFUNDS;
        }
	}
		
	
}
