/*
 * Returns a pooled tribble by deactivating it selfDestructTime seconds after each activation, 3 by
 * default, instead of destroying it.
 */
using UnityEngine;

public class TribbleDestroy : MonoBehaviour
{
    public float selfDestructTime = 3f;

    void SelfDestruct()
    {
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Invoke("SelfDestruct", selfDestructTime);
    }

    void OnDestroy()
    {
    }
}
