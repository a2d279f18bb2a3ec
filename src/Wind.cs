using UnityEngine;

public class Wind : MonoBehaviour
{
    public float windCoeff = 150f;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sets the vertical speed of the player, destructibles and tribbles entering the trigger to
    /// windCoeff, keeping their horizontal speed. The speed turns downward when the parent
    /// Instantiator is marked selfInverted.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        Rigidbody2D rigidBody = null;
        if (other.tag == "Miniman")
        {
            // The player's body is searched for among its children, while other objects must carry
            // it themselves.
            rigidBody = other.gameObject.GetComponentInChildren<Rigidbody2D>();
        }
        else if (other.tag == "Destructible" || other.tag == "Tribble")
        {
            rigidBody = other.gameObject.GetComponent<Rigidbody2D>();
        }

        ChangeSpeed(rigidBody);
    }
    

    void ChangeSpeed(Rigidbody2D rigidBody)
    {
        // Other tags leave rigidBody null, so nothing changes.
        if (rigidBody)
        {
            // E.g. windCoeff 150 gives a vertical speed of 150, or -150 when inverted.
            int inv = GetComponentInParent<Instantiator>().selfInverted ? - 1 : 1;
            Vector2 vel = rigidBody.velocity;
            vel.y = windCoeff * inv;
            rigidBody.velocity = vel;
        }
    }
}
