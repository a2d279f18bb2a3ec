/*
 * When the player enters the trigger, emits tribbles from emitterPos one every emittRate seconds.
 * Each comes from TribbleHolder with the set mass, a fixed upward force and a random sideways
 * force.
 */
using UnityEngine;
using System.Collections;

public class TribbleEmitter : MonoBehaviour
{
    public Transform emitterPos;
    int maxParticles = 110;
    int curParticleIndex = 0;

    public float emittRate = 0.04f;
    public float vertForce = 90f;
    public float horzForceleft = -30f;
    public float horzForceright = 30f;
    public float mass = 0.1f;

    public GameObject particle;

    // Use this for initialization
    void Start()
    {

    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Miniman"))
        {
            StartEmitter();
        }
    }

    void StartEmitter()
    {
        StartCoroutine(EmitParticles());
    }

    IEnumerator EmitParticles()
    {
        // curParticleIndex is never reset, so all triggers together release at most 110 tribbles.
        // Another entry while running starts a second coroutine that shares the same count.
        while (curParticleIndex < maxParticles)
        {
            float force = Random.Range(horzForceleft, horzForceright);
            // Sideways force is drawn between horzForceleft and horzForceright, e.g. -30 to 30.
            TribbleHolder.tribbleHolder.GetTribble(emitterPos.position, mass, new Vector2(force, vertForce));
            curParticleIndex++;
            yield return new WaitForSeconds(emittRate);

        }
    }
}
