/*
 * Keeps a pooled tribble's CircleCollider2D off for enableDelay seconds after each activation and
 * switches it off again on deactivation. A reused tribble therefore starts without collisions.
 */
using UnityEngine;
using System.Collections;

public class TribbleCollider : MonoBehaviour
{
    CircleCollider2D collider2d;
    public float enableDelay;

    void Awake()
    {
        collider2d = GetComponent<CircleCollider2D>();
    }


    void OnEnable()
    {
        StartCoroutine(EnableCollider());
    }

    IEnumerator EnableCollider()
    {
        yield return new WaitForSeconds(enableDelay);
        collider2d.enabled = true;
    }

    void OnDisable()
    {
        collider2d.enabled = false;
    }

}
