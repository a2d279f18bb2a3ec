/*
 * Destroys any GroundBox or Destructible object that enters its trigger.
 */
using UnityEngine;

public class Destroyer_object : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "GroundBox" || other.tag=="Destructible")
        {
            Destroy(other.gameObject);
            }
    }
}
