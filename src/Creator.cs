/*
 * Spawns the equipped character skin once the store is initialized, at the reborn position after a
 * reborn. On game start it runs the spawners, places a high-score marker and turns power-up levels
 * into coin settings. Each GroundBox its trigger meets gets the next land from LandBaron, built
 * with a coin prefab chosen by distance.
 */
using UnityEngine;
using Soomla.Store;

//Controller for landing own blocks to the platform
//and generator of minkan and coins
public class Creator : MonoBehaviour
{
	public GameObject[] upperGround;
	public GameObject[] minimans;
	public GameObject coin1;
	public GameObject coin2;
	public GameObject HiScoreLine;
	public Transform minimanSpawnPosition;
	public Transform rebornSpawnPosition;
	bool gameStarted = false;
	int groundNumber;
	jumping miniMan;
	LandBaron landBaron;
	bool firstlandinreborn = true;
	public GameObject Monster;
	public MinimanDeath minimanDeath;
	public static int doubleCoinDistance;

	public bool isInitialised=false;

	void Awake () {

		StoreEvents.OnSoomlaStoreInitialized
			+= StartWDelay;
	}

	void OnDestroy()
	{
		StoreEvents.OnSoomlaStoreInitialized -= StartWDelay;
	}

	void Start()
	{
		if (SoomlaStore.Initialized) {
			StartWDelay();
		}
	}

	void StartWDelay(){
		// Setup is reached from the store event and also from Start when the store is already
		// initialized, and this flag keeps it to one run.
		if(isInitialised) return;
		isInitialised = true;
		InstantiateMiniman();  
		//here I need new instance of miniman	
		if (RandomProvider.rebornCount > 0) {
			miniMan.StopMovement();
		}
		firstlandinreborn = true;

		landBaron = GetComponent<LandBaron>();
	}

	public GameObject InstantiateMiniman()
	{
		var oldPos = Vector3.zero;
		//if miniman exits
		// we need to delete him before spawn.
		if(miniMan){
			Debug.Log("Instan");
			oldPos = miniMan.gameObject.transform.position;
			Destroy(miniMan.gameObject.transform.parent.gameObject);
		}

		//Get current sking of miniman and show it in game
		VirtualCategory minikCategory = MinikAssets.MINIKS_CATEGORY;
		string selectedGoodId = string.Empty;
		
		foreach (string goodId in minikCategory.GoodItemIds)
		{
			if (StoreInventory.IsVirtualGoodEquipped(goodId))
			{
				selectedGoodId = goodId;
				break;
			}
		}

		
		// Falls back to MINIK when no good is equipped or no key maps to the equipped id.
		MINIKS minikType = MINIKS.MINIK;
		foreach(MINIKS type in MinikAssets.minikIds.Keys)
		{
			if (MinikAssets.minikIds[type] == selectedGoodId)
			{
				minikType = type;
				break;
			}
		}
		// The enum value indexes the minimans prefab array, so the array must follow the MINIKS
		// order.
		var minikId = (int)minikType;

		var pos = RandomProvider.rebornCount>0?rebornSpawnPosition.position:minimanSpawnPosition.position;
		var mn = (GameObject)Instantiate (minimans[minikId], pos , Quaternion.identity);
		if(RandomProvider.rebornCount==0 && oldPos!=Vector3.zero)
			mn.transform.position = oldPos;

		miniMan = mn.GetComponentInChildren<jumping>(); 
		minimanDeath = mn.GetComponent<MinimanDeath>();

		return mn;
	}  
 
	
	public void GameStart()
	{
		RunSpawners();
		CreateHiScoreLine();
		gameStarted = true;

		GetCoin.isMagnetActive = StoreInventory.GetItemBalance(MinikAssets.powerUpIds[POWERUPS.COIN_MAGNET]) > 0;
		
		int level = GetUpgradeLevel(MinikAssets.powerUpIds[POWERUPS.COIN_CHANCE]);
		// Each level adds 10 to a base coin chance of 35 and takes 200 off a double-coin distance
		// of 1000, so level 2 gives 55 and 600.
		Instantiator.coinChance = 35 + level * 10;
		
		level = GetUpgradeLevel(MinikAssets.powerUpIds[POWERUPS.DOUBLE_COIN]);
		doubleCoinDistance = 1000 - level * 200;

	}

	private int GetUpgradeLevel(string itemId)
	{
		int count = StoreInventory.GetItemBalance(itemId);
		if (count > 0)
		{
			int level = StoreInventory.GetGoodUpgradeLevel(itemId);
			// Owning the item counts as level 1, so the stored upgrade level is shifted up by one,
			// and unowned items give 0.
			return level + 1;
		}

		return 0;
	}

	private void RunSpawners()
	{
		var spawners = GetComponents<Spawner>();
		var i=0;
		// On a reborn each enabled spawner resumes from the next saved time in turn, and the
		// meteor spawner takes the entry after the last one used.
		foreach(Spawner spawner in spawners){
			if(spawner.enabled)
				if (RandomProvider.rebornCount == 0)
			    {
					spawner.StartSpawning();
				}
				else
				{  
					spawner.StartSpawning(RandomProvider.lastTimes[i++]);
			 
				}  
		}  

		var meteorSpawner = GetComponent<MeteorSpawner>();
		if (RandomProvider.rebornCount == 0)
		{
			meteorSpawner.StartSpawning();
		}
		else
		{
			meteorSpawner.StartSpawning(RandomProvider.lastTimes[i]);
			Debug.Log(i);
			Debug.Log(RandomProvider.lastTimes[i]);
		} 
	}
 
	private void CreateHiScoreLine()
	{
		var pos = new Vector3(miniMan.GetXPos(),35);
		var distance = ScoreManager.LoadMaxHighScore();
		pos.x+=distance;		
		// The marker sits the saved best distance ahead of the character and is skipped for a best
		// of 10 or less.
		if(distance > 10)
			Instantiate(HiScoreLine,pos,Quaternion.identity);
	}

	bool isNormalGravity()
	{
		return Physics2D.gravity.y<0;
	}
   
	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("GroundBox"))
		{	
			CreateNextGroundBlock(other);
		} 
	}  

	private void CreateNextGroundBlock(Collider2D other)
	{
		var coin = coin1;
		if (minimanDeath)  
			coin = (int)minimanDeath.GetDistance () < doubleCoinDistance ? coin1 : coin2;
		else 
			coin = coin1;
		var box = other.gameObject.GetComponent<Instantiator> ();
		var land = landBaron.GrantLand();
		box.CreateGroundObject(land, coin);
	}

	void OnEnable()
	{
		MenuManager.gameStartEvent += GameStart;
	}

	void OnDisable()
	{   
		MenuManager.gameStartEvent -= GameStart;
	}  
	 
}
