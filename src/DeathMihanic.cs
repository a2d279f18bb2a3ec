/*
 * A death effect that can hide two sprites and then shows a 20-particle burst on the front sorting
 * layer.
 */
using UnityEngine;

public class DeathMihanic: MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    public SpriteRenderer sprite2;
    public ParticleSystem partsys;

	protected override void DeathAnimation (){
        if (disableSprite)
        {
            sprite.enabled = false;
            sprite2.enabled = false;
        }

        // The burst is moved to "frontlayer" so it is drawn in front of the level.
        partsys.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        partsys.Emit(20);

    }
}
