/*
 * An object that breaks with a particle burst. Destroy hides the sprite, turns off its collider,
 * freezes its physics, emits ten front-layer particles, and removes this script after two seconds.
 */
using UnityEngine;

public class DestructableObject : MonoBehaviour
{
    public ParticleSystem deathEmitter;
    SpriteRenderer sprite;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();

    }

   

    /// <summary>
    /// Needs Start to have run so the sprite is cached, and expects both a Collider2D and a
    /// Rigidbody2D on the object.
    /// </summary>
    public void Destroy()
    {
        HideObject();
        Emit();
        Invoke("SelfDestruct", 2);
    }

	void HideObject(){
        sprite.enabled = false;
        GetComponent<Collider2D>().enabled = false;
        // A kinematic body is no longer moved by gravity or collisions, so the hidden object stays
        // where it broke.
        GetComponent<Rigidbody2D>().isKinematic = true;
	}

	void Emit(){
        // The burst is optional; with no emitter assigned the object only vanishes.
        if (deathEmitter)
        {
            deathEmitter.GetComponent<Renderer>().sortingLayerName = "frontlayer";
            deathEmitter.Emit(10);
        }
	}

	void SelfDestruct(){
		Destroy(this);
	}

	void OnDestroy(){
	}
}
