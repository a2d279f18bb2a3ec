/*
 * A death effect that can hide the sprite and then emits 100 particles on the front sorting layer.
 */
using UnityEngine;

public class DeathRocky : MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    public ParticleSystem particleSystemD;

	protected override void DeathAnimation (){

        if (disableSprite)
        {
            sprite.enabled = false;
        }

        particleSystemD.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        // One hundred single-particle Emit calls give the same total as Emit(100).
        for (int i = 0; i < 100; i++)
        {
            particleSystemD.Emit(1);
        }

    }
}
