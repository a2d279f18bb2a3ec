/*
 * Fades a child Light2D when this object's trigger meets cave markers. A CaveLightOn tag shrinks
 * the radius by step every timeStep until it is at or below the minimum, then switches the light
 * off. CaveLightOff switches it on and grows the radius back to the maximum.
 */
using UnityEngine;
using System.Collections;

public class CaveLightSwither : MonoBehaviour
{
	private Light2D light2d;
	public float lightRadiusMax = 83.48778f;
	public float lightRadiusMin = 33f;
	public float step = 1.5f;
	public float timeStep = 0.05f;

	void Start ()
	{
		light2d = GetComponentInChildren<Light2D> ();
	}

	IEnumerator DimmLight ()
	{
		var lr = light2d.LightRadius;
		while (lr > lightRadiusMin) {
			lr -= step;
			light2d.LightRadius = lr;
			yield return new WaitForSeconds (timeStep);
		}
		light2d.LightEnabled = false;
	}

	IEnumerator UnDimmLight ()
	{
		light2d.LightEnabled = true;
		while (light2d.LightRadius < lightRadiusMax) {
			light2d.LightRadius += step;
			yield return new WaitForSeconds (timeStep);
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		Debug.Log ("Lights:");
		if (other.tag == "CaveLightOn") {
			Debug.Log ("LightsOff");
			StartCoroutine (DimmLight ());
		} else if (other.tag == "CaveLightOff") {
			Debug.Log ("LightsOn");
			StartCoroutine (UnDimmLight ());
		}
	}
}
