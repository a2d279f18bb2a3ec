/*
 * From Start onward, spawns a rockTribble copy every 0.1 s and launches it straight up at 20 when
 * fountain is set. Otherwise it launches with a random x from −5 to 5 and y from 15 to 20.
 */
using UnityEngine;

public class testtesttest : MonoBehaviour {

    public GameObject rockTribble;
    public bool fountain = true;

	// Use this for initialization
	void Start () {
        InvokeRepeating("GenRockTribble", 0, 0.1f);
	}
	
    void GenRockTribble()
    {
        GameObject rt = GameObject.Instantiate(rockTribble);
        Vector2 v = Vector2.up * 20f;
        if (!fountain)
        {
            v = new Vector2(Random.Range(-5f, 5f), Random.Range(15f, 20f));
        }
        rt.GetComponent<Rigidbody2D>().velocity = v;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
