/*
 * A death effect that always hides the sprite, moves both particle systems to the front sorting
 * layer, clears the first one and emits a single particle from it.
 */
using UnityEngine;

public class DeathSnowy : MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    public ParticleSystem particleSystemS;
    public ParticleSystem particleSystemD;

	protected override void DeathAnimation (){

        sprite.enabled = false;
        particleSystemS.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        particleSystemD.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        // Clear runs before Emit(1), so only the new particle stays alive in this system.
        particleSystemS.Clear();
        particleSystemS.Emit(1);
    }
}
