/*
 * Base class for scripts that react to the start of a game: while enabled, its GameStart is
 * subscribed to MenuManager.gameStartEvent.
 */
using UnityEngine;

public abstract class IGameStart : MonoBehaviour
{
    abstract protected void GameStart();

    void OnEnable()
    {
        MenuManager.gameStartEvent += GameStart;
    }

    void OnDisable()
    {
        // Unsubscribing on disable keeps a disabled or destroyed object from being called by the
        // static event.
        MenuManager.gameStartEvent -= GameStart;
    }

}
