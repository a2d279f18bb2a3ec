/*
 * Refits an orthographic camera to the screen aspect by scaling its starting size by 1.6 over
 * width/height, either once in Awake or every 0.1 seconds. The camera, and the two optional bottom
 * objects, are then moved to offset the change.
 */
using UnityEngine;
using System.Collections;

public class CameraAspect : MonoBehaviour 
{
	public float deltaPos;
	public bool continiousChange;
	public bool isAbs = true;

	
	public GameObject darkBottom;
	public GameObject BottomDestroyer;

	
	private float oldSize;
	private Camera camera;
	public float lastWindowAspect;
	private float prevSize;
	// The shift already applied, so a later change moves only by the difference.
	private float shifted;
	 
	
	void Awake()
	{	 
		camera = GetComponent<Camera>();
		oldSize = camera.orthographicSize;
		if(!continiousChange)
			ChangeAspect();
		else
			StartCoroutine(ChangeAspectEnumerator());
	} 
 
 	IEnumerator ChangeAspectEnumerator()
 	{	
 		while(true)
 		{
 			ChangeAspect();
 			yield return new WaitForSeconds(0.1f);
 		}
 	}

	void ChangeAspect()
	{	
		float perfect = 1.6f;
		float aspect = (float)Screen.width/Screen.height;


		// Example: a starting size of 5 at 4:3 (aspect 1.333) gives 6, and at aspect 1.6 it stays
		// 5.
		var newSize = oldSize*perfect/aspect;

		if(Mathf.Abs(aspect-16f/9f)<0.01f && newSize!=prevSize && !continiousChange)
		{
			var newPos = camera.transform.position;
			deltaPos = newSize - oldSize;
			newPos.x -=deltaPos;
			camera.transform.position = newPos;
			prevSize = newSize;
		}
		else if(newSize!=prevSize)
		{
			camera.orthographicSize = newSize;
			var newPos = camera.transform.position;
			deltaPos = isAbs?Mathf.Abs(newSize - oldSize) : newSize - oldSize;
			// Moves only by the change since the last fit, so with starting size 5 going to 6 and
			// then back to 5, y drops 1 and then rises 1.
			newPos.y -=deltaPos - shifted;
			camera.transform.position = newPos;

			if (darkBottom != null && BottomDestroyer != null) {
				darkBottom.transform.Translate (0, shifted - deltaPos, 0f);
				BottomDestroyer.transform.Translate (0, shifted - deltaPos, 0f);
			}

			shifted = deltaPos;
			prevSize = newSize;
		}  
	}  
}  
