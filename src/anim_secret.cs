/*
 * Fires the activ1 animator trigger when a collider tagged Miniman enters.
 */
using UnityEngine;

public class anim_secret : MonoBehaviour
{
    public Animator anim;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Miniman")
        {
            anim.SetTrigger("activ1");

        }
    }
}
