/*
 * When a trigger touches an object tagged GroundBox, enables that object's Animation component.
 */
using UnityEngine;

public class AnimationEnabler : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other)
		{
		if (other.tag == "GroundBox")
		{
			Animation animation = other.gameObject.GetComponent<Animation>();
			animation.enabled = true;
		}
	}
}
