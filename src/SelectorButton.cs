/*
 * One character-selection tile tied to a store item for a given character. Each time it is enabled
 * it reloads the item, works out its price and status, restyles itself and sets the click action.
 * An affordable character opens a buy dialog on the parent CharacterSelector, an owned but
 * unequipped one is selected on click, and otherwise the click does nothing. Characters priced in
 * something other than crystals are granted through the store as soon as the market's matching
 * resource reaches the price. Displayed balances come from the shared MinimanMarket, which this
 * class never refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectorButton : MonoBehaviour {

	public int manIndex;
	[HideInInspector]
	public CharacterSelector characterSelector;

	public Sprite selectedBg;
    public Sprite notSelectedBg;
    public Sprite canBuyBg;

	private Image bgImage;

    private Button button;
    private ManPrice manPrice;
    private MANSTATUS manStatus;
    private bool isSelected;
    private MinimanMarket market;
	private GameObject[] manList;
	
	public Text nameText;
	public Text priceText;
	public Text statusText;
	public Text discrText;
	
	public Image minikImage;
	public Image minikImageShadow;
	
	public MINIKS minikIndex;
	
	private Soomla.Store.VirtualItem minik;

    /// <summary>
    /// The text is picked by the numeric value of the price's RESTYPE, with {0} replaced by the
    /// price.
    /// </summary>
    string[] discriptions = new string[7] { "pay {0} coins", "Die {0} times in fire", "Run {0} meters in total", "Run {0} meters in single game", "Play {0} times", "Complete 50 challendges", "Bonus for buying crystals" };

    // Use this for initialization
    void Awake () {
        market = MinimanMarket.Instance;
        characterSelector = GetComponentInParent<CharacterSelector>();
		bgImage=GetComponent<Image>();
        button = GetComponent<Button> ();
    }

    /// <summary>
    /// Order matters: LoadData sets manPrice and manStatus, which SetManStatus and DisplayPrice
    /// then read.
    /// </summary>
    void UpdateData(){
        LoadData();
        SetManStatus();
        DisplayPrice();
    }

	public void LoadData(){
		minik = Soomla.Store.StoreInfo.GetItemByItemId(MinikAssets.minikIds[minikIndex]);
		manPrice = GetPrice();
		manStatus = GetManStatus();
		discrText.text = string.Format( discriptions[(int) manPrice.resType], manPrice.price);
	}

	
	public MANSTATUS GetManStatus(){
		// Ownership comes from the store balance, and whether the item is equipped decides between
		// SELECTED and NOTSELECTED.
		if (minik.GetBalance()>0) {
						if (Soomla.Store.StoreInventory.IsVirtualGoodEquipped(minik.ItemId))
			{
                
				return MANSTATUS.SELECTED;
			}else
			{
              
				return MANSTATUS.NOTSELECTED;
			}
				}
			// Characters not priced in crystals never go through CanAfford; the threshold check
			// unlocks them, or they show NOFUNDS.
			if (manPrice.resType != RESTYPE.COINS) {
				if(AutobuyNonCoinMiniks())
				{
					return MANSTATUS.NOTSELECTED;
				}
				return MANSTATUS.NOFUNDS;
			}

        if (((Soomla.Store.PurchasableVirtualItem)minik).CanAfford())
        {
			return MANSTATUS.CANBUY;
		}
		return MANSTATUS.NOFUNDS;
    }

	private bool AutobuyNonCoinMiniks(){
		// Grants one unit of the item, so on the next reload the balance check reports it as
		// owned.
		if (market.resources [manPrice.resType] >= manPrice.price) {
			Soomla.Store.StoreInventory.GiveItem(minik.ItemId, 1);
			return true;
		}
		return false;
	}

	private ManPrice GetPrice(){
		// Casts on the assumption that the item is bought with a virtual item; the target item ID
		// decides whether the price is in coins.
		Soomla.Store.PurchaseType purchaseType = ((Soomla.Store.PurchasableVirtualItem)minik).PurchaseType;
		Soomla.Store.PurchaseWithVirtualItem purchWVirt = (Soomla.Store.PurchaseWithVirtualItem)purchaseType;
		string goodId=purchWVirt.TargetItemId;
		int price=purchWVirt.Amount;

		if (goodId == "currency_crystal") {
						return new ManPrice (RESTYPE.COINS, price);
				} else {
						// Any other target uses the per-character resource type from MinikAssets,
						// with the store amount kept as the threshold.
						return new ManPrice (MinikAssets.MinikPriceType [minikIndex], price);
				}
	}

    void OnEnable()
    {
        UpdateData();
    }

    void ShowPrice()
    {
        minikImage.enabled = false;
        minikImageShadow.enabled = true;
        nameText.color = Color.black;
        nameText.gameObject.GetComponent<Outline>().effectColor = Color.black;
        // Coin prices show the price label, while threshold prices show the description and
        // progress text instead.
        if(manPrice.resType == RESTYPE.COINS)
        {
		    priceText.gameObject.SetActive(true);
		    discrText.enabled = false;
            statusText.enabled = false;
        }
        else
        {
            priceText.gameObject.SetActive(false);
		    discrText.enabled = true;
            statusText.enabled = true;
        }
        bgImage.sprite = canBuyBg;
    }
    void ShowMinik()
    {
        minikImage.enabled = true;
        minikImageShadow.enabled = false;
        priceText.gameObject.SetActive(false);
        discrText.enabled = false;
        statusText.enabled = false;
    }

	public  void SetManStatus()
	{
		Button button = GetComponent<Button> ();
		switch (manStatus) {
				case MANSTATUS.CANBUY:
                    ShowPrice();
                        button.onClick.RemoveAllListeners();
			            // The lambda reads the minik field when clicked, so it opens the dialog
			            // for whichever item is loaded at that moment.
			            button.onClick.AddListener(()=> {
							characterSelector.ShowBuyDialog(minik.ItemId);
			            });
			
			            ColorBlock colors = this.button.colors;
			            colors.pressedColor = Color.grey;
			            this.button.colors = colors;
			
					
					
					break;
				case MANSTATUS.NOFUNDS:
			        minikImage.enabled = false;
                    ShowPrice();
                        button.onClick.RemoveAllListeners();
			
                        colors = this.button.colors;
				        colors.pressedColor = Color.red;
				        this.button.colors = colors;
					
					break;
				case MANSTATUS.NOTSELECTED:
                    ShowMinik();
			            nameText.color = Color.white;
			            nameText.gameObject.GetComponent<Outline>().effectColor = Color.white;
			            bgImage.sprite=notSelectedBg;
                        button.onClick.RemoveAllListeners();
					button.onClick.AddListener(()=> {
						SelectMiniman();
					});
					
					break;
				// Listeners are removed, so the selected button stays inert.
				case MANSTATUS.SELECTED:
                    ShowMinik();
                        button.onClick.RemoveAllListeners();
						nameText.color = Color.black;
			            nameText.gameObject.GetComponent<Outline>().effectColor = Color.black;
						bgImage.sprite=selectedBg;
					
					break;
			
				default:
					break;
			}
	}

    public void DisplayBuyDialog()
    {
        Debug.Log("Nope!");
    }

	public void SelectMiniman()
	{
		characterSelector.SelectMiniman (minik.ItemId);
	}


	public void DisplayPrice()
	{
		string balance = market.GetAvailableResouces (manPrice.resType).ToString () ;
		string priceNeeded = manPrice.price.ToString () ;
		string resType = manPrice.resType.ToString () ;
		
		priceText.text = priceNeeded;
		
		// Shows progress as balance over price, for example "37 / 100".
		statusText.text = balance+" / "+priceNeeded;
	}

	private void SetColor( Color bgColor)
	{
	}

    public void BuySelectButtonPress()
    {
		Debug.Log ("Pressed a button");
    }
}
