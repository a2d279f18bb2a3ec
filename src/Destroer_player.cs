/*
 * A kill zone that kills the player, breaks or removes destructible objects, and deactivates
 * tribbles that touch its trigger.
 */
using UnityEngine;

public class Destroer_player : MonoBehaviour
{

public bool isDeathByFire;

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Miniman") {
            // MinimanDeath is searched from the collider's object upward, so the tagged collider
            // can be a child of the character.
            var minimanDeath = other.gameObject.GetComponentInParent<MinimanDeath>();
			minimanDeath.Die(isDeathByFire,false);


		} else if (other.tag == "Destructible") {
			DestructableObject destrObj = other.gameObject.GetComponent<DestructableObject> ();
			// Objects with a DestructableObject run its hide-and-burst routine; others are
			// destroyed outright.
			if (destrObj) 
			{
				destrObj.Destroy();
			}
			else
			{
				Destroy (other.gameObject);
			}
		}
		else if (other.tag == "Tribble")
		{
			other.gameObject.SetActive (false);
		}
	}
}
