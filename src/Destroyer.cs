/*
 * A kill zone that removes ground boxes and destructible objects, kills the player and deactivates
 * tribbles that touch its trigger.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{

     public bool destroyGroundBox = true;

	void OnTriggerEnter2D(Collider2D other) {
        // && binds tighter than ||, so Destructible objects are always destroyed and only
        // GroundBox depends on destroyGroundBox.
        if (destroyGroundBox && other.tag == "GroundBox" || other.tag=="Destructible") {
			Destroy (other.gameObject);
		
       
        } else if (other.tag == "Miniman") {
            var minimanDeath = other.gameObject.GetComponentInParent<MinimanDeath>();
			minimanDeath.Die(false,false);
		}
		else if (other.tag == "Tribble")
		{
			other.gameObject.SetActive (false);
		}
	}
}
