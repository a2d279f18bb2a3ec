/*
 * When a collider tagged ShadowGround enters, its object is moved to physics layer 8.
 */
using UnityEngine;

public class ShadowActivator : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "ShadowGround")
        {
            other.gameObject.layer = 8;
            Debug.Log("ActivSHADOW!!!!");
        }
    }
}
