/*
 * Keeps this object at the ball's position plus x_corr and y_corr each frame, using the ball's z,
 * unless externMove is set. TransportTo moves it directly.
 */
using UnityEngine;

public class following : MonoBehaviour 
{
    public Transform ball;
    public float x_corr, y_corr;
    [HideInInspector]
    public bool externMove;

    // Use this for initialization
    void Start()
    {

    }

    public void TransportTo(Vector3 pos)
    {
        transform.position = pos;
    }

	// Update is called once per frame
	void Update () 
    {
        // While externMove is true, the object stays where TransportTo or other code put it.
        if(!externMove)
            transform.position = new Vector3(ball.transform.position.x + x_corr, ball.transform.position.y + y_corr, ball.transform.position.z);
	}
}
