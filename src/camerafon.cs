/*
 * Picks a random camera background colour, but after a reborn reuses the stored index so the
 * colour matches the previous run. The chosen index is saved to RandomProvider.lastColor.
 */
using UnityEngine;

public class camerafon : MonoBehaviour 
{

    public Color32[] fonColors;
	// Use this for initialization
	void Start ()
    {
        int cameraColor = Random.Range(0, fonColors.Length);
        if (RandomProvider.rebornCount > 0) cameraColor = RandomProvider.lastColor;
        GetComponent<Camera>().backgroundColor = fonColors[cameraColor];
        RandomProvider.lastColor = cameraColor;
	}
}
