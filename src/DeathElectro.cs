/*
 * A death effect that can hide three sprites and then shows a 20-particle burst drawn on the front
 * sorting layer.
 */
using UnityEngine;

public class DeathElectro: MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    public SpriteRenderer sprite2;
    public SpriteRenderer sprite3;
    public ParticleSystem partsys;

    public Animator anim;

	protected override void DeathAnimation (){
        if (disableSprite)
        {
            sprite.enabled = false;
            sprite2.enabled = false;
            sprite3.enabled = false;
        }
        // Moving the particles to "frontlayer" draws the burst above the level art.
        partsys.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        partsys.Emit(20);

    }
}
