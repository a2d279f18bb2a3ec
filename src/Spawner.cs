/*
 * Periodically instantiates a random prefab near positionBase and gives it a randomised impulse
 * and torque. Spawning starts in Start when startSelf is set, or when a caller starts it. It
 * repeats every timePeriod after a first delay of timeOffset. A speed spawner does not start while
 * the player owns the no-time power-up. StopSpawning cancels the repeat and returns the time left
 * until the next spawn; MinimanDeath stores this in RandomProvider.lastTimes.
 */
using UnityEngine;
using Soomla.Store;

public class Spawner : MonoBehaviour
{
    public float timeOffset;
    public float timePeriod;
    public GameObject[] objectsToSpawn;
    public Transform positionBase;
    public Vector3 positionRandomBounds;
    public Vector2 forceBase;
    public Vector2 forceRandomBounds;
    public float torqueRandomBounds = 0;
    public bool isSpeedSpawner = false;

    public bool startSelf = false;
    private float startTime;

    void Start()
    {
        if (startSelf)
        {
            StartSpawning();
        }
    }

    public void StartSpawning()
    {
        // With the item, a speed spawner does nothing here and startTime is not set.
        if (isSpeedSpawner && StoreInventory.GetItemBalance(MinikAssets.powerUpIds[POWERUPS.NOTIME]) > 0)
        { }
        else
        {
            InvokeRepeating("Spawn", timeOffset, timePeriod);
            startTime = Time.time;
        }
    }
    public void StartSpawning(float newTimeOffset)
    {
        timeOffset = newTimeOffset;
        StartSpawning();
    }

    public float StopSpawning()
    {
        this.CancelInvoke("Spawn");
        float passed = Time.time - startTime;
        if (passed > timeOffset)
            return timePeriod - ((passed - timeOffset) % timePeriod);
        // Before the first spawn, e.g. offset 2 and 1 second elapsed give 2 - 1 = 1.
        return timeOffset - passed;
    }

    private void Spawn()
    {
        // Subtracting a symmetric random vector places the spawn anywhere within plus or minus the
        // bounds on each axis.
        Vector3 spawnPosition = positionBase.position - RandomVector3(positionRandomBounds);
        // A cast with zero direction acts as an overlap test: any collider within radius 3 of the
        // point cancels this spawn, and the next try waits a full period.
        RaycastHit2D hit = Physics2D.CircleCast(spawnPosition, 3f, Vector2.zero);
        
        if (hit)
        {
            Debug.Log("Spawning Place occupied");
            return; 
        }
            GameObject newInstance = Instantiate(objectsToSpawn[Random.Range(0,objectsToSpawn.Length)], spawnPosition, Quaternion.identity) as GameObject;
        if (newInstance.GetComponent<Rigidbody2D>())
        {
            // The impulse is forceBase minus a random offset within plus or minus
            // forceRandomBounds, applied at once.
            newInstance.GetComponent<Rigidbody2D>().AddForce(forceBase - RandomVector2(forceRandomBounds), ForceMode2D.Impulse);
            newInstance.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-torqueRandomBounds, torqueRandomBounds), ForceMode2D.Impulse);
        }
    }

    private Vector3 RandomVector3(Vector3 b)
    {
        return new Vector3(Random.Range(-b.x, b.x), Random.Range(-b.y, b.y), Random.Range(-b.z, b.z));
    }

    private Vector2 RandomVector2(Vector2 b)
    {
        return new Vector2(Random.Range(-b.x, b.x), Random.Range(-b.y, b.y));
    }

    void OnDisable()
    {
        // Disabling the component or object also ends the repeating spawns.
        CancelInvoke("Spawn");
    }
}
