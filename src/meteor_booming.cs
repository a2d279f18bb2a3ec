/*
 * Drives a falling meteor. When it hits ground-like colliders, it plays a sound only on the first
 * hit, bursts particles, clears tagged terrain within destroyRadius, and removes itself shortly
 * after. Hitting the player kills the player and clears terrain, hitting a cave ceiling only
 * bursts, and a ShadowActiv collider gets its Activ trigger.
 */
using UnityEngine;

public class meteor_booming : MonoBehaviour
{

    public float destroyRadius;
    public AudioClip Boom;
    Animator AnimShadow;

    /// <summary>
    /// True until the first boomy call; it limits the explosion sound to one play.
    /// </summary>
    bool BoomStart;

    ParticleSystem partSystem;
    Rigidbody2D rb2d;
    SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Start()
    {
        BoomStart = true;
        partSystem = this.GetComponent<ParticleSystem>();
        rb2d = this.GetComponent<Rigidbody2D>();
        partSystem.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        spriteRenderer = this.GetComponent<SpriteRenderer>();
    }

    void boomy()
    {
        BoomStart = false;
        // Kinematic, so gravity and collisions stop moving the meteor during the burst.
        rb2d.isKinematic = true;
        partSystem.startLifetime = 0.4f;
        partSystem.startSpeed = 50f;
        partSystem.loop = false;
        partSystem.startSize = 6;
        partSystem.Emit(5);
    }
    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    public void CircleDestroy()
    {
        spriteRenderer.enabled = false;

        // With a zero direction, the cast only tests what overlaps the circle at the current
        // position.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, destroyRadius, Vector2.zero);
        Collider2D current;
        foreach (RaycastHit2D hit in hits)
        {
            current = hit.collider;
            if (current.CompareTag("ground") ||
                current.CompareTag("Destructible") ||
                current.CompareTag("ShadowGround"))
            {
                Destroy(hit.collider.gameObject);
            }
        }

        // The delay lets the burst play before removal; the sprite is already hidden.
        Invoke("DestroySelf", 0.3f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("ground")
            || other.CompareTag("Destructible")
            || other.CompareTag("ShadowGround"))
        {
            if (BoomStart)
            {
                GetComponent<AudioSource>().PlayOneShot(Boom);
            }

            boomy();
            CircleDestroy();
        }
        else if (other.tag == "Miniman")
        {
            var manDeath = other.gameObject.GetComponentInParent<MinimanDeath>();
            manDeath.Die(true, true);

            CircleDestroy();
        }
        else if (other.tag == "Cave_up")
        {
            if (BoomStart)
            {
                GetComponent<AudioSource>().PlayOneShot(Boom);
            }

            boomy();
        }
        else if (other.tag == "ShadowActiv")
        {
            AnimShadow = other.gameObject.GetComponent<Animator>();
            AnimShadow.SetTrigger("Activ");
        }
    }
}
