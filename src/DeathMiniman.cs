/*
 * A death effect that can hide the sprite and then emits a 20-particle burst drawn on the front
 * sorting layer.
 */
using UnityEngine;

public class DeathMiniman: MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;

    public ParticleSystem partsys;

	protected override void DeathAnimation (){

        if (disableSprite)
        {
            sprite.enabled = false;
        }

        partsys.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        partsys.Emit(20);

    }
}
