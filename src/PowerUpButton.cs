/*
 * Drives one power-up shop button backed by a store item. On Start it resolves the item for the
 * chosen power-up, classifies it as a lifetime good, an upgradable lifetime good or a single-use
 * good, and fills in the name and description. UpdateStatus then redraws the price, background,
 * status text and upgrade pips, and rebinds the click handler. When the next purchase is
 * affordable, a click opens the shared buy dialog with the item ID to purchase; otherwise the
 * click does nothing. For upgradable goods the base item is bought first, and later purchases walk
 * the store's upgrade chain.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class PowerUpButton : MonoBehaviour {

	public POWERUPS powerUp;
	public Text nameText;
	public Text descrText;
	public Text priceText;

	public Image statucBgColor;

	public Sprite whiteBgImage;
	public Sprite greenBgImage;

	public GameObject upgStatusPanel;
	public Text statusText;

	private GOOD_TYPE goodType;

	private string goodID;

	private VirtualGood item;
	private Image bgImage;

	private Button thisButton;

	/// <summary>
	/// Six lines indexed by base ownership plus upgrade level, which runs from 0 to 5.
	/// </summary>
	private string[] doubleCoinStatusText = new string[] {
		"Current:  1 km  Next: 800 m",
		"Current: 800 m  Next: 600 m",
		"Current: 600 m  Next: 400 m",
		"Current: 400 m  Next: 200 m",
		"Current: 200 m  Next:   0 m",
		"Current:   0 m             "
	};

	private string[] coinMagnetStatusText = new string[] {
		"Current:  + 0 %  Next: + 10 %",
		"Current: + 10 %  Next: + 20 %",
		"Current: + 20 %  Next: + 30 %",
		"Current: + 30 %  Next: + 40 %",
		"Current: + 40 %  Next: + 50 %",
		"Current: + 50 %                    "
	};

	void Start () {
		thisButton = GetComponent<Button>();
		bgImage = GetComponent<Image>();
		LoadData();
	}
	
	void LoadData(){
		goodID = MinikAssets.powerUpIds[powerUp];
		item = (VirtualGood)StoreInfo.GetItemByItemId(goodID);
		goodType = GetGoodType(goodID);
		nameText.text = item.Name;
		descrText.text = item.Description;
		UpdateStatus();
	}

	public void ChangeButtonColor(Color col){
		ColorBlock colors = thisButton.colors;
		colors.pressedColor = col;
		thisButton.colors = colors;

	}

	/// <summary>
	/// Called after Start and again by PowerUpSelectPanel after every purchase, so old listeners
	/// are cleared before a new one is added.
	/// </summary>
	public void UpdateStatus(){

		string itemToBuy = string.Empty;

		int price = GetPrice();
		priceText.text = price.ToString();
		// The price label is hidden when GetPrice returns -1, which means the upgrade chain is
		// exhausted.
		priceText.gameObject.SetActive( price!= - 1);

		bool bought = item.GetBalance() > 0;
		bgImage.sprite = bought ? greenBgImage : whiteBgImage;

		switch (goodType) {
			case GOOD_TYPE.LIFE_TIME:
				upgStatusPanel.SetActive (false) ;
				statusText.enabled = true;
				statusText.text = bought ? "You have this item" : "Buy this item";
				itemToBuy = item.ItemId;
				break;
			case GOOD_TYPE.LIFE_TIME_UPG:
				UpdateUpgradableStatus();
			    itemToBuy = GetNextUpgradeItemID();
				break;
			case GOOD_TYPE.SINGLE_USE:
				statusText.enabled = true;
				statusText.text = string.Format("You have: {0}", item.GetBalance());
				upgStatusPanel.SetActive (false) ;
			    itemToBuy = item.ItemId;
				break;
			default:
				break;
		}

		if (CanBuy()) {
            thisButton.onClick.RemoveAllListeners();
			// itemToBuy is fixed by this point, so the dialog receives the ID chosen by the switch
			// above.
			thisButton.onClick.AddListener (() => {
				PowerUpSelectPanel.Instance.ShowBuyDialog (itemToBuy);
			});
            ChangeButtonColor(Color.gray);
		} else {
            thisButton.onClick.RemoveAllListeners();
            ChangeButtonColor(Color.red);

		}

		
	}

	private void UpdateUpgradableStatus(){
		upgStatusPanel.SetActive (true);
		int upgLevel = GetUpgradeLevel ();
		int itemBalance = item.GetBalance();

		Image[] pics = upgStatusPanel.GetComponentsInChildren<Image> ();
		// The first image shows whether the base item is owned; images 1 to n turn green up to the
		// current upgrade level, so level 2 lights images 1 and 2.
		pics [0].color =  itemBalance > 0 ? Color.green : Color.black;
		for (int i =1; i < pics.Length; i++) {
						pics [i].color = i <= upgLevel ? Color.green : Color.black;
		}

		if (item.ItemId == MinikAssets.powerUpIds [POWERUPS.COIN_CHANCE]) {
			// The index is base ownership plus upgrade level; owning the base at level 2 gives
			// index 3, the "+ 30 %" line.
			statusText.text = coinMagnetStatusText[itemBalance+upgLevel];
		} else if (item.ItemId == MinikAssets.powerUpIds [POWERUPS.DOUBLE_COIN]) {
			statusText.text = doubleCoinStatusText[itemBalance+upgLevel];
		
		}
    }

	private GOOD_TYPE GetGoodType(string goodID){
		// Upgrades registered in the store make the good upgradable; this test runs before the
		// single-use type test.
		if (StoreInfo.GetUpgradesForVirtualGood(MinikAssets.powerUpIds[powerUp]) != null) {
						return GOOD_TYPE.LIFE_TIME_UPG;
				} else
				if (item.GetType () == typeof(SingleUseVG)) {
						return GOOD_TYPE.SINGLE_USE;
				}

				return GOOD_TYPE.LIFE_TIME;

	}

	private bool CanBuy(){ //Can BUY item manager checkup
		switch (goodType) {
			case GOOD_TYPE.LIFE_TIME:
				// A lifetime good can be bought only once.
				if ( item.GetBalance () >0) {
								return false;
						}
						return item.CanAfford ();
			
			case GOOD_TYPE.LIFE_TIME_UPG:
			if ( item.GetBalance () == 0) 
			{
				return item.CanAfford ();
			}
			else{
				return CanBuyUpgradable();
			}

			case GOOD_TYPE.SINGLE_USE:
			return item.CanAfford ();
			
			default:
				return false;
		}
	}

	/// <summary>
	/// With no current upgrade, the first upgrade in the chain is next. Otherwise the current
	/// upgrade's NextItemId is followed, and an empty ID ends the chain with null.
	/// </summary>
	private UpgradeVG GetNextUpgradeItem(){
		UpgradeVG currUpg=VirtualGoodsStorage.GetCurrentUpgrade (item);
		if (currUpg != null) {
			string id = currUpg.NextItemId;
			if(string.IsNullOrEmpty(id))
			{
				return null;
			}
			return (UpgradeVG) StoreInfo.GetItemByItemId( id);
		}
		return StoreInfo.GetFirstUpgradeForVirtualGood (goodID);
	}

	private string GetNextUpgradeItemID(){
		// The base item is not yet owned, so it is bought before any upgrade.
		if (item.GetBalance () == 0) {
			return item.ItemId;
		}
		UpgradeVG itemToBuy = GetNextUpgradeItem ();
		if (itemToBuy != null) {
			return itemToBuy.ItemId;
		
		}
		// Returns an empty ID when the chain is finished; CanBuy is then false, so no listener
		// uses it.
		return string.Empty;
	}

	private bool CanBuyUpgradable(){
		UpgradeVG itemToBuy= GetNextUpgradeItem ();
        if (itemToBuy == null)
        {
            return false;

        }else { 
				return itemToBuy.CanAfford ();
		      }
	}

	private int GetUpgradeLevel(){
		return StoreInventory.GetGoodUpgradeLevel (goodID);
	}

	private int GetPrice(){
		PurchaseType purchaseType;
		if (goodType == GOOD_TYPE.LIFE_TIME_UPG) {
			if (item.GetBalance() > 0) {

				var upgItem = GetNextUpgradeItem ();
				if (upgItem != null) {
					purchaseType = upgItem.PurchaseType;
				} else {
					return -1;
				}
			} else {
				purchaseType = item.PurchaseType;
			}
		
		} else {
			purchaseType = item.PurchaseType;
		}
		// Casts on the assumption that each priced item is paid with a virtual item, so the amount
		// is in that item's units.
		return ((PurchaseWithVirtualItem)purchaseType).Amount;
	}
}
