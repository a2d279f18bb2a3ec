/*
 * After a reborn, counts down from 3, one step per second, and then starts the game itself; on a
 * first run it shows a tap prompt instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RebornAutoStarter : MonoBehaviour
{
    public Text text;
    int count;

    // Use this for initialization
    void Start()
    {
        if (RandomProvider.rebornCount > 0)
        {
            count = 3;
            CountDown();
        }
        else
        {
            text.text = "TAP   TO   PLAY";
        }
            
    }

    void CountDown()
    {
        if (count > 0)
        {
            text.text = "START  IN  " + count;
            Invoke("CountDown", 1f);
        }
        else
        {
            MenuManager.menuManager.StartGame();
        }

        // Decremented after the check, so count 3 shows three numbers and the fourth call, with
        // count 0, starts the game.
        count--;
    }
}
