/*
 * A death effect that always hides the sprite, stops and clears one particle system, and fires 25
 * particles from another with tunable lifetime and speed.
 */
using UnityEngine;

public class DeathGydro: MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    public ParticleSystem PS;
    public ParticleSystem PS3;
    public float time=1;
    public float speed = 13;

	protected override void DeathAnimation (){
        sprite.enabled = false;
        PS3.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        // Setting the emission rate to zero stops new particles, and Clear removes the ones
        // already alive.
        PS.emissionRate = 0;
        PS.Clear();
        PS3.startLifetime = time;
        PS3.startSpeed = speed;


          // Emits one particle per call, 25 times, using the lifetime and speed set just above.
          for (int i = 0; i < 25; i++)
        {
            PS3.Emit(1);
            
        }
   }
}
