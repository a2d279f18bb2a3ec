/*
 * Destroys any object tagged secretground that enters this trigger.
 */
using UnityEngine;

public class destroyer_secret : MonoBehaviour 
{

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "secretground")
        {
            Destroy(other.gameObject);
        }
    }
}
