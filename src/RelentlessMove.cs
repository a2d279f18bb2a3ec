/*
 * Drives a Rigidbody2D at a constant velocity every physics step. Stop zeroes the velocity after
 * saving it, and GameStart restores the saved value. After a reborn the object starts stopped and
 * waits for GameStart.
 */
using UnityEngine;

public class RelentlessMove : IGameStart
{
    public Vector2 velocity;
    private Vector2 savedVelocity;

    // Use this for initialization
    void Awake()
    {
        savedVelocity = velocity;
    }

    public void Start()
    {
        if(RandomProvider.rebornCount > 0)
        {
            Stop();
        }
    }

    public void Stop()
    {
        // Saves the current velocity first, so calling Stop twice saves zero and a later GameStart
        // restores zero.
        savedVelocity = velocity;
        velocity = new Vector2(0, 0);
    }

    protected override void GameStart()
    {
        velocity = savedVelocity;
    }

    void FixedUpdate()
    {
        GetComponent<Rigidbody2D>().velocity = velocity;
    }

    public float GetPosition()
    {
        return transform.position.x;
    }
}
