/*
 * Gives ground and destructible objects that enter the trigger an even chance of being destroyed.
 */
using UnityEngine;

public class ElectroDestoyer : MonoBehaviour
{
    int N;
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "ground" || other.tag == "Destructible") {
            // Integer Random.Range(0, 2) returns 0 or 1, so N == 1 happens about half the time.
            N = Random.Range(0, 2);
            if (N==1)
            {
                Destroy(other.gameObject);
            }
            
        }
    }
}
