/*
 * A death effect that can hide the sprite, fires the "Death" trigger on an Animator if one is
 * present, stops one particle system, and reconfigures another into a single 100-particle blast.
 */
using UnityEngine;

public class DeathPiro : MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    public ParticleSystem particleSystemS;
    public ParticleSystem particleSystemD;

	protected override void DeathAnimation (){

        Animator animator = GetComponent<Animator>();
        if (disableSprite)
        {
            sprite.enabled = false;
        }

        // Without an Animator on this object the trigger is skipped and only the particles play.
        if (animator)
        {
            animator.SetTrigger("Death");
        }

        particleSystemS.GetComponent<Renderer>().sortingLayerName = "frontlayer";
      
        // Clearing removes live particles and a zero emission rate keeps new ones from spawning.
        particleSystemD.Clear();
        particleSystemD.emissionRate = 0;



        // A short lifetime of 1 with a high speed of 60 and size 3 gives a fast, wide blast; loop
        // is turned off so it does not repeat.
        particleSystemS.startLifetime = 1;
        particleSystemS.startSpeed = 60;
        particleSystemS.loop = false;
        particleSystemS.startSize = 3;
        particleSystemS.Emit(100);
	}
}
