using UnityEngine;

public class CameraFollow : MonoBehaviour {

    Transform player;

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}
}
