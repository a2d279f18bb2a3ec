/*
 * Rolls once at Start. On a 1-in-ch roll, it spawns the secret prefab here each time Miniman
 * enters; for example, ch 4 gives a 1-in-4 chance.
 */
using UnityEngine;

public class creator_secret : MonoBehaviour
{
    int n;
    public int ch;
    public GameObject secret;

    void Start()
    {
        n = Random.Range(0, ch);
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Miniman" && n == 0)
        {
            Instantiate(secret, transform.position, Quaternion.identity);
        }
    }
}
