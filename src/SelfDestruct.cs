/*
 * Destroys its GameObject selfDestructTime seconds after Start, 5 by default.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float selfDestructTime = 5f;

    void Start()
    {
        Invoke("selfDestruct", selfDestructTime);
    }

    void selfDestruct()
    {
        Destroy(this.gameObject);
    }
}
