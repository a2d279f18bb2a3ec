/*
 * A death effect that always hides the sprite, stops and clears the running smoke particles, and
 * emits 50 particles from a second system drawn on the front sorting layer.
 */
using UnityEngine;

public class DeathSmocky : MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    public ParticleSystem particleSystemS;
    public ParticleSystem particleSystemD;

	protected override void DeathAnimation (){

        sprite.enabled = false;
        particleSystemD.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        // A zero emission rate followed by Clear stops new smoke and removes smoke that is still
        // alive.
        particleSystemS.emissionRate = 0;
        particleSystemS.Clear();

        for (int i = 0; i < 50; i++)
        {
            particleSystemD.Emit(1);
        }
    }
}
