/*
 * Fires the Activ animator trigger when a collider tagged Miniman enters.
 */
using UnityEngine;

public class spike_trap : MonoBehaviour
{
    public Animator anim;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Miniman")
        {
            anim.SetTrigger("Activ");

        }
    }
}
