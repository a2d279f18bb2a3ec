using UnityEngine;

/// <summary>
/// Holds no logic. dot is private and never set, and both callbacks are empty.
/// </summary>
public class CameroFollowY : MonoBehaviour
{
    private Transform dot;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
