/*
 * Drops meteor showers on a timer. After timeOffset and then every timePeriod, SpawnEvent shows an
 * alarm, schedules meteorCount meteors spaced meteorTimeOffset apart, and hides the alarm one step
 * after the last. Each meteor is a random prefab placed near positionBase and launched with a
 * random impulse and spin. StopSpawning returns the time left until the next shower, and that
 * value can be passed back to StartSpawning to keep the same rhythm.
 */
using UnityEngine;

public class MeteorSpawner : MonoBehaviour {
	
	public float timeOffset;
	public float timePeriod;

	public GameObject[] objectsToSpawn;

	public Transform positionBase;
	public Vector3 positionRandomBounds;

	public Vector2 forceBase;
	public Vector2 forceRandomBounds;
    public float torqueRandomBounds;
	
	public bool startSelf;

	/// <summary>
	/// Time of the last StartSpawning call; StopSpawning uses it to work out where in the cycle it
	/// stopped.
	/// </summary>
	float startTime;

	public GameObject alarm;
	public float meteorTimeOffset = 0;
	public int meteorCount;
	
	void Start () {
		
		if(startSelf)
		{
			StartSpawning();
		}
	}

	public void StartSpawning()
	{
		InvokeRepeating("SpawnEvent", timeOffset, timePeriod);
		// startTime is set in the same frame as the schedule, so it marks the reference point for
		// StopSpawning.
		startTime = Time.time;
	}

	public void StartSpawning(float newTimeOffset)
	{
		timeOffset = newTimeOffset;
		StartSpawning ();
	}

	public float StopSpawning()
	{
		CancelInvoke ("SpawnEvent");
		CancelInvoke ("SpawnMeteor");
		float invokeTime = Time.time - startTime;
		if (invokeTime > timeOffset) {
			// Example: offset 5, period 10, stopped after 27 s gives 10 - (22 % 10) = 8 s to the
			// next shower.
			return timePeriod - (invokeTime - timeOffset) % timePeriod;
		} else {
			// Example: stopped 3 s after start with offset 5 gives 2 s until the first shower.
			return timeOffset - invokeTime;
		}
	}

	void SpawnEvent()
	{
		
		alarm.SetActive (true);
        for (int i = 0; i < meteorCount; i++) {
			// Example: meteorTimeOffset 0.5 and meteorCount 3 schedule meteors at 0.5, 1.0 and 1.5
			// s, and the alarm goes off at 2.0 s.
			Invoke ("SpawnMeteor", meteorTimeOffset*(i+1));
		}

        Invoke("DisableAlarm", meteorTimeOffset*(meteorCount+1));
	}

	void SpawnMeteor(){
		// Each axis is shifted by an independent random amount within plus or minus the bound.
		Vector3 position = positionBase.position - RandomVector3(positionRandomBounds);
		GameObject newObject = (GameObject) Instantiate(objectsToSpawn[Random.Range(0,objectsToSpawn.Length)], position, Quaternion.identity);
		
		Rigidbody2D rb2 = newObject.GetComponent<Rigidbody2D>();
		// Prefabs without a Rigidbody2D are still spawned, but without impulse or spin.
		if (rb2) {
			rb2.AddForce(forceBase - RandomVector2(forceRandomBounds), ForceMode2D.Impulse);
			rb2.AddTorque(Random.Range(-torqueRandomBounds, torqueRandomBounds), ForceMode2D.Impulse);
        }
	}

    

    Vector3 RandomVector3(Vector3 b)
    {
        // A zero bound on an axis gives zero on that axis.
        return new Vector3(
        Random.Range(-b.x, b.x),
        Random.Range(-b.y, b.y),
        Random.Range(-b.z, b.z)
        );
    }

    Vector2 RandomVector2(Vector2 b)
    {
        return new Vector2(
        Random.Range(-b.x, b.x),
        Random.Range(-b.y, b.y)
        );
    }

    void DisableAlarm()
	{
		alarm.SetActive(false);
	}
}
