/*
 * Pools tribble objects. Awake builds 400 inactive copies of tribbleObj under this transform.
 * GetTribble hands out an inactive one: it positions the object, activates it and applies mass and
 * force. TribbleData caches each object's Rigidbody2D and Transform, so those lookups happen once.
 * The search resumes after the last slot handed out. When the rest of the array and slot 0 are in
 * use, an extra object is instantiated outside the pool.
 */
using UnityEngine;

public struct TribbleData
{
    public GameObject tribble;
    public Rigidbody2D rigidBody;
    public Transform transform;

    public TribbleData(GameObject tribble)
    {
        // Copies of this struct refer to the same object and components, so changes made through a
        // copy reach the pooled tribble.
        this.tribble = tribble;
        rigidBody = tribble.GetComponent<Rigidbody2D>();
        transform = tribble.GetComponent<Transform>();
    }
}

public class TribbleHolder : MonoBehaviour
{
    public GameObject tribbleObj;
    private TribbleData[] tribbles;

    private int maxTribbles = 400;
    private int lastIndex = 0;

    public static TribbleHolder tribbleHolder;

    void Awake()
    {
        if (tribbleHolder == null)
        {
            tribbleHolder = this;
            lastIndex = 0;
            InitiateTribbles();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void ApplyParameters(Rigidbody2D rb2d, float mass, Vector2 force)
    {
        rb2d.mass = mass;
        // AddForce uses the default force mode, so the push acts over one physics step rather than
        // as an impulse.
        rb2d.AddForce(force);
    }

    public TribbleData GetTribble(Vector3 position, float mass, Vector2 force)
    {
        TribbleData currentTribble;

        // Scans only from lastIndex to the end; earlier free slots are not looked at in this pass.
        for (int i = lastIndex; i < maxTribbles; i++)
        {
            currentTribble = tribbles[i];
            if (!currentTribble.tribble.activeSelf)
            {
                lastIndex = i + 1;
                currentTribble.transform.position = position;
                currentTribble.tribble.SetActive(true);
                ApplyParameters(currentTribble.rigidBody, mass, force);
                return currentTribble;
            }
        }

        // Wraps around but tests only slot 0. For example, with lastIndex 398 and slots 398, 399
        // and 0 in use, a new tribble is made even if slot 5 is free.
        lastIndex = 0;

        if (!tribbles[0].tribble.activeSelf)
        {
            lastIndex = 1;
            currentTribble = tribbles[0];
            currentTribble.transform.position = position;
            currentTribble.tribble.SetActive(true);
            ApplyParameters(currentTribble.rigidBody, mass, force);
            return currentTribble;
        }

        // The extra object is tagged Destructible and is neither parented nor stored in the array,
        // so later calls never hand it out.
        currentTribble = new TribbleData(Instantiate(tribbleObj, position, Quaternion.identity) as GameObject);
        currentTribble.tribble.tag = "Destructible";
        ApplyParameters(currentTribble.rigidBody, mass, force);
        return currentTribble;
    }

    void InitiateTribbles()
    {
        tribbles = new TribbleData[maxTribbles];
        for (int i = 0; i < maxTribbles; i++)
        {
            tribbles[i] = new TribbleData(Instantiate(tribbleObj));
            // Parenting and deactivating each copy leaves it ready for GetTribble.
            tribbles[i].transform.parent = this.transform;
            tribbles[i].tribble.SetActive(false);
        }
    }
}
