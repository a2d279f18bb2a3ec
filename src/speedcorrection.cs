/*
 * While Miniman is inside this trigger, the jumping component on the object named circle has move
 * set to 2. Its earlier value is saved on enter and restored on exit.
 */
using UnityEngine;

public class speedcorrection : MonoBehaviour
{

    jumping jmpng;
    float savedMove;

    void Start()
    {
        jmpng = GameObject.Find("circle").GetComponent<jumping>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.CompareTag("Miniman"))
        {
            savedMove = jmpng.move;
            jmpng.move = 2f;
            Debug.Log("hss");
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {

        if (other.CompareTag("Miniman"))
        {
            jmpng.move = savedMove;
            Debug.Log("BBB");
        }
    }
}
