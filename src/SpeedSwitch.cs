/*
 * When the player enters the trigger, adds speedChange to the global timeScale, speeding up or
 * slowing all game time; nothing here undoes it.
 */
using UnityEngine;

public class SpeedSwitch : MonoBehaviour
{
    public float speedChange;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Miniman")
        {
            Time.timeScale += speedChange;
        }
    }
}
