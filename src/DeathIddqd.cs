/*
 * A death effect that takes three seconds and makes self-inverted ground fall apart. On the first
 * death it finds every GroundBox, and on each self-inverted one it gives all blocks under
 * Base/BaseBox a Rigidbody2D so physics drops them.
 */
using UnityEngine;

public class DeathIddqd : MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    bool alreadyDestroyd;

    protected override void DeathAnimation()
    {
        // Sets the inherited animationTime to 3 for this kind of death.
        animationTime = 3;
        if (disableSprite)
        {
            sprite.enabled = false;
        }

        // The flag keeps a second death call from adding another Rigidbody2D to the same blocks.
        if (!alreadyDestroyd)
        {
            DestroyWorld();
        }
    }

    void DestroyWorld()
    {
        alreadyDestroyd = true;
        GameObject[] groundBoxes = GameObject.FindGameObjectsWithTag("GroundBox");
        foreach (GameObject box in groundBoxes)
        {
            Instantiator instantiator = box.GetComponent<Instantiator>();
            // Only self-inverted boxes are broken up; the code expects each GroundBox to carry an
            // Instantiator.
            if (instantiator.selfInverted)
            {
                Transform baseBox = box.transform.FindChild("Base/BaseBox");
                foreach (Transform child in baseBox)
                {
                    child.gameObject.AddComponent<Rigidbody2D>();
                }
            }
        }
    }
}
