using UnityEngine;

/// <summary>
/// Background layer whose texture scrolls while the game runs. Stop, called at death, freezes it;
/// the next game start (a reborn) scrolls it again.
/// </summary>
public class BackgroundParallax : IGameStart
{
    public float speed = 0.05f;
    bool scrolling;
    float offset;

    protected override void GameStart()
    {
        scrolling = true;
    }

    public void Stop()
    {
        scrolling = false;
    }

    void Update()
    {
        if (scrolling)
        {
            offset += speed * Time.deltaTime;
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset, 0f);
        }
    }
}
