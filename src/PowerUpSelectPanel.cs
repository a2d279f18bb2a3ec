/*
 * Shared buy dialog for power-up buttons, reached through a static Instance set in Awake. A button
 * calls ShowBuyDialog with one or two item IDs. The confirm handler buys the stored ID through the
 * store, asks every child PowerUpButton to redraw, then closes whichever dialog dialogVer marks as
 * open.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class PowerUpSelectPanel : MonoBehaviour {
	public GameObject buyDialog1;
	public GameObject buyDialog2;

	public static PowerUpSelectPanel Instance;

	private int dialogVer;
	private string itemToBuy1id;
	private string itemToBuy2id;
	PowerUpButton[] buttons;
	// Use this for initialization
	void Awake () {
		Instance = this;
		buttons = GetComponentsInChildren<PowerUpButton> ();
	}

	public void ShowBuyDialog(string  item1Id){
		dialogVer = 1;
		itemToBuy1id = item1Id;
		buyDialog1.SetActive (true);

	}
	public void ShowBuyDialog(string  item1Id, string item2Id ){
		dialogVer = 2;
		itemToBuy1id = item1Id;
		itemToBuy2id = item2Id;
		buyDialog2.SetActive (true);
	}

	public void HideDialog(){
		if (dialogVer == 1) {
			buyDialog1.SetActive (false);
		
		}else{
			buyDialog2.SetActive (false);
			
		}
	}

	public void BuyItem1(){
		StoreInventory.BuyItem (itemToBuy1id);
		UpdateButtons ();
		HideDialog ();
	}

	public void BuyItem2(){
		StoreInventory.BuyItem (itemToBuy2id);
		UpdateButtons ();
		HideDialog ();
	}

	private void UpdateButtons()
	{
		foreach (var i in buttons) {
			i.UpdateStatus();
		}
	}
}
