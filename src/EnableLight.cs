/*
 * Turns on the Light2D component of this object when the scene starts.
 */
using UnityEngine;

public class EnableLight : MonoBehaviour
{
	void Start () {
        Light2D light = GetComponent<Light2D>();
        light.enabled = true;




    }
}
