using UnityEngine;

public class Rotor : MonoBehaviour
{
    public float rotorSpeed = -15f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The rotation is in degrees per second around Z. The default of -15 turns 15° clockwise
        // each second.
        transform.Rotate(0, 0, rotorSpeed * Time.deltaTime);
    }
}
