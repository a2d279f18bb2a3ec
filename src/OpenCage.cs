/*
 * Disables the DistanceJoint2D on this object when the game starts, releasing whatever the joint
 * held.
 */
using UnityEngine;

public class OpenCage : IGameStart
{

    private DistanceJoint2D joint;

    void Awake()
    {
        joint = GetComponent<DistanceJoint2D>();
    }

    protected override void GameStart()
    {
        joint.enabled = false;
    }
}
