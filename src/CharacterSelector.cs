/*
 * Drives the character selection panel: it equips a chosen character, asks for confirmation before
 * a purchase, and refreshes the SelectorButton children after each change.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class CharacterSelector : MonoBehaviour
{

    public GameObject characterSelectorButton;
    public GameObject selector;
    public GameObject buyDialog;
    public Text coinsDisplay;
    string miniManToBuy;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        MinimanMarket.Instance.UpdateData();
    }

    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    public void HidePanel()
    {
        gameObject.SetActive(false);
    }

    public void SelectMiniman(string manID)
    {
        StoreInventory.EquipVirtualGood(manID);
        FindObjectOfType<Creator>().InstantiateMiniman();
        ResetButtonStatus();
    }

    public void ShowBuyDialog(string manID)
    {
        // Kept here because BuyMiniMan, the dialog's confirm action, takes no argument.
        miniManToBuy = manID;
        buyDialog.SetActive(true);
    }

    public void HideBuyDialog()
    {
        buyDialog.SetActive(false);
    }

    public void BuyMiniMan()
    {
        // After the purchase the buttons are refreshed, then the new character is equipped and
        // spawned. SelectMiniman refreshes the buttons once more.
        StoreInventory.BuyItem(miniManToBuy, "boughtMinik");

        ResetButtonStatus();
        SelectMiniman(miniManToBuy);

        buyDialog.SetActive(false);
    }

    public void ResetButtonStatus()
    {
        // By default GetComponentsInChildren skips inactive children, so hidden buttons are not
        // refreshed.
        SelectorButton[] selButtons = this.GetComponentsInChildren<SelectorButton>();
        foreach (var item in selButtons)
        {
            item.LoadData();
            item.SetManStatus();
            item.DisplayPrice();
        }
    }

}
