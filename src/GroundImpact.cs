/*
 * Emits rocks when something hits this object with enough downward speed.
 */
using UnityEngine;

public class GroundImpact : MonoBehaviour {
	public ParticleSystem rocks;
    public float collideSpeed = 30;

    void OnCollisionEnter2D(Collision2D other)
    {

		// With collideSpeed 30, a relative y velocity of -35 emits rocks and -25 does not; upward
		// hits never do.
		if (other.relativeVelocity.y < -collideSpeed) 
		{
			
				rocks.Emit(20);
		}


    }
}
