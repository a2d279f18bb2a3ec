/*
 * Rewinds the level for a reborn. After Revert, the object slides left 0.8 units per physics step,
 * plays each GroundBox animation backwards and counts boxes beyond the player's last x. At the end
 * switch, placed 140 units back, it rolls back RandomProvider's land index and random sequence by
 * that count plus one. It then stores the remaining cave length and reloads the scene.
 */
using UnityEngine;

public class Reverter : MonoBehaviour
{
    public Transform endSwitch;
    bool revert = false;
    float ballPos;
    int revertCount = 0;

    public void Revert()
    {
        ballPos = RandomProvider.lastXPos;
        Debug.Log("ball pos: " + ballPos);

        // The switch is placed 140 units behind this object.
        Vector3 pos = transform.position;
        pos.x -= 140f;
        endSwitch.position = pos;

        revertCount = 0;
        revert = true;
    }

    void FixedUpdate()
    {
        if (revert)
        {
            transform.Translate(-0.8f, 0f, 0f);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "GroundBox")
        {
            Debug.Log("other pos: " + other.transform.position.x);
            // Only boxes to the right of the recorded player x add to the count.
            if(other.transform.position.x > ballPos)
            {
                revertCount++;
            }

            Animation an = other.gameObject.GetComponent<Animation>();
            an.enabled = true;
            string animName = an.clip.name;
            // Starting at the clip's end with speed -1.5 plays it in reverse at one and a half
            // times normal speed.
            an[animName].time = an[animName].length;
            an[animName].speed = -1.5f;
            an.Play(animName);
        }
        else if (other.CompareTag("Endswitch"))
        {
            // The end switch adds one before the rollback, e.g. 4 boxes past the player give a
            // revert of 5.
            revertCount++;
            Debug.Log("Reverting: " + revertCount);
            RandomProvider.lastLandIndexNumber -= revertCount;
            RandomProvider.Instance.Revert(revertCount);
            CaveLand cave = GetComponentInParent<CaveLand>();
            // Kept in a static field so the value outlives the scene reload that follows.
            RandomProvider.caveLengthLeft = cave.caveLengthLeft + 1;
            Debug.Log("CaveLengthLeft " + cave.caveLengthLeft);
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
