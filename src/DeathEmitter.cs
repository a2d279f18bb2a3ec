/*
 * Plays a one-time burst of 100 particles when it starts, then removes this component after two
 * seconds.
 */
using UnityEngine;

public class DeathEmitter : MonoBehaviour
{

    void Start()
    {
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "frontlayer";
        GetComponent<ParticleSystem>().Emit(100);
        Invoke("SelfDestruct", 2);
    }

    void SelfDestruct()
    {
        // Destroy(this) removes this script component only; the GameObject and its particle system
        // stay.
        Destroy(this);
    }
}
