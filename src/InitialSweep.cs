/*
 * Slides the creator transform along its local x axis at speed units per second until it reaches
 * xmax minus xdelta. When the game starts, xdelta becomes zero and the sweep continues all the way
 * to xmax.
 */
using UnityEngine;

public class InitialSweep : MonoBehaviour
{
    public Transform creator;
    public float xmax;
    public float speed;

    public float xdelta;

    void Start()
    {

    }

    void GameStart()
    {
        // Example: xmax 10 and xdelta 4 stop the creator at x 6 before the start; after this line
        // it moves on to 10.
        xdelta = 0;

    }

    void Update()
    {
        // The check runs before the move, so the last step can pass the limit by up to one frame's
        // movement.
        if (creator.localPosition.x < xmax - xdelta)
        {
            creator.Translate(speed * Time.deltaTime, 0, 0, Space.Self);
        }
    
    }

    void OnEnable()
    {
        MenuManager.gameStartEvent += GameStart;
    }

    void OnDisable()
    {
        MenuManager.gameStartEvent -= GameStart;
    }
}
