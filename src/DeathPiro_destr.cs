/*
 * While its collider is a trigger, destroys any ground, Miniman, Destructible or ShadowGround
 * object that enters it.
 */
using UnityEngine;

public class DeathPiro_destr : MonoBehaviour {

    public Collider2D coll;

       void OnTriggerEnter2D(Collider2D other)
{
            if (other.tag == "ground" || other.tag == "Miniman"  || other.tag == "Destructible" || other.tag=="ShadowGround")
        {
            // coll is checked at the moment of contact, so turning isTrigger off stops the
            // destruction without removing the script.
            if (coll.isTrigger)
            {
                Destroy(other.gameObject);
            }
        }
    }
   
   
}
