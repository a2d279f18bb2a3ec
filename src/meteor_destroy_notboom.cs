/*
 * Destroys any ground, Miniman or Destructible object it touches, without exploding itself.
 */
using UnityEngine;

public class meteor_destroy_notboom : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "ground" || other.tag == "Miniman" || other.tag == "Destructible")
        {
            Destroy(other.gameObject);
        }
    }
}
