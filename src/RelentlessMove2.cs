/*
 * Moves the transform along x at velocity.x units per second, without physics. It starts still:
 * Awake saves the configured velocity and zeroes it, and GameStart restores it after 0.5 seconds.
 * Stop zeroes it again; MinimanDeath calls it on death.
 */
using UnityEngine;
using System.Collections;

public class RelentlessMove2 : IGameStart
{
    public Vector2 velocity;
    private Vector2 savedVelocity;

    // Use this for initialization
    void Awake()
    {
        savedVelocity = velocity;
        velocity = Vector2.zero;
    }


    public void Start()
    {
    }

    public void Stop()
    {
        savedVelocity = velocity;
        velocity = new Vector2(0, 0);
    }

    protected override void GameStart()
    {
        StartCoroutine(StartRunnig());
    }

    IEnumerator StartRunnig()
    {
        yield return new WaitForSeconds(0.5f);
        velocity = savedVelocity;
    }

    void Update()
    {
        Vector3 pos = transform.position;
        // Scaling by deltaTime keeps the speed independent of frame rate, e.g. velocity.x 5 moves
        // 5 units per second.
        pos.x += velocity.x * Time.deltaTime;
        transform.position = pos;
    }

    public float GetPosition()
    {
        return transform.position.x;
    }
}
