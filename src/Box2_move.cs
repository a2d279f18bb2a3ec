using UnityEngine;

public class Box2_move : MonoBehaviour
{

    public float speed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Renderer renderer = GetComponent<Renderer>();
        // The offset grows with Time.time. With speed 0.1, the texture has shifted by 1 after 10
        // s.
        renderer.material.mainTextureOffset = new Vector2(Time.time * speed, 0f);
    }
}
