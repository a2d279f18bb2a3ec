/*
 * Fills one row of a ranked list with its place, its distance and character index, and optionally
 * a copy of a character object parented to the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItem : MonoBehaviour
{
    public Text number;
    public Text text;
    
    GameObject miniMan;

    public void SetItem(int num, float distance, GameObject miniManObj, int manIndex)
    {
        number.text = num.ToString() + ".";
        // For example, distance 123.6 with index 2 gives "124 (2)".
        text.text = distance.ToString("0.") + " (" + manIndex.ToString()+ ")" ;
        if (miniManObj != null) {
            miniMan = GameObject.Instantiate(miniManObj);
            miniMan.transform.SetParent(transform, false);
            miniMan.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 0);
        }
    }

}
