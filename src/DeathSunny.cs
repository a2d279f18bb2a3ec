/*
 * A death effect that can hide the sprite and fires the "Activ" trigger on the given Animator.
 */
using UnityEngine;

public class DeathSunny: MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    public Animator anim;

    protected override void DeathAnimation()
    {
        if (disableSprite)
        {
            sprite.enabled = false;
        }

            anim.SetTrigger("Activ");
    }
}
