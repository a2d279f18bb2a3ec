/*
 * Acts as a water zone. While the player stays in the trigger, it sets jumping.push to waterCoeff,
 * emits splashes and moves the splash effect to the player's x. Destructibles and tribbles inside
 * are pushed with force 100 each physics step, in the direction given by the sign of waterCoeff.
 * Splashes render on the frontlayer.
 */
using UnityEngine;

public class WaterPusher : MonoBehaviour
{
    public float waterCoeff;
    jumping ball;
    bool isDirRight = false;
    public ParticleSystem waterSplashes;
    public int splashpower = 1;

    // Use this for initialization
    void Start()
    {
        ball = FindObjectOfType<jumping>();
        if(waterCoeff > 0f)
        {
            // Only a positive coefficient pushes objects right; zero or negative pushes them left.
            isDirRight = true;
        }
        waterSplashes.GetComponent<Renderer>().sortingLayerName = "frontlayer";
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "Miniman")
        {
            ball.push = waterCoeff;
            waterSplashes.Emit(splashpower);
            Vector3 pos = waterSplashes.transform.position;
            pos.x = other.transform.position.x;
            waterSplashes.transform.position = pos;
        }
        else if(other.tag == "Destructible" || other.tag == "Tribble")
        {
            Vector2 dir = isDirRight ? Vector2.right : -Vector2.right;
            waterSplashes.Emit(splashpower);
            other.attachedRigidbody.AddForce(100f * dir);
        }
    }
}
