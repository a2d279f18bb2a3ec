/*
 * Handles the player character's death. Once play begins it reports the rounded distance from the
 * start x to MenuManager every 0.05 seconds. Die freezes the world (mover, parallax backgrounds
 * and spawners) and saves each spawner's time to its next spawn in RandomProvider.lastTimes. It
 * then fades the music and plays the overridable DeathAnimation. After animationTime, SetLose
 * reports the death and deactivates the object. Repeated Die calls only log.
 */
using UnityEngine;
using System.Collections;

public class MinimanDeath : IGameStart
{
    public bool gameStarted;
    private float startPosition;
    public bool notDie;
    private bool diedByFire = false;
    protected jumping pos;
    public AudioClip[] deathSound;
    private AudioSource audio;
    private AudioSource music;
    private bool alreadyDead = false;
    protected float animationTime = 1f;

    void Awake()
    {
        pos = GetComponentInChildren<jumping>();
        audio = GetComponentInChildren<AudioSource>();
        GameObject cont = GameObject.FindGameObjectWithTag("Music");
        if(cont != null)
        {
            music = cont.GetComponent<AudioSource>();
        }

        alreadyDead = false;
    }

    protected override void GameStart()
    {
        gameStarted = true;
        // Only the first run sets startPosition; on a reborn it keeps whatever value it already
        // holds.
        if (RandomProvider.rebornCount == 0)
        {
            startPosition = pos.GetXPos();
        }
        InvokeRepeating("UpdateDistance", 0f, 0.05f);
    }

    public void Die(bool isDeathByFire, bool isMeteorDeath = false)
    {
        if (!alreadyDead)
        {
            audio.PlayOneShot(deathSound[Random.Range(0, deathSound.Length)]);
            diedByFire = isDeathByFire;
            FindObjectOfType<RelentlessMove2>().Stop();
            BackgroundParallax[] backgrounds = FindObjectsOfType<BackgroundParallax>();
            foreach (var item in backgrounds)
            {
                item.Stop();
            }
            Spawner[] spawners = FindObjectsOfType<Spawner>();
            MeteorSpawner metSpawner = FindObjectOfType<MeteorSpawner>();

            // One slot per Spawner plus a last slot for the MeteorSpawner, e.g. 3 spawners give a
            // length-4 array with the meteor time at index 3.
            RandomProvider.lastTimes = new float[spawners.Length + 1];
            for (int i = 0; i < spawners.Length; i++)
            {
                RandomProvider.lastTimes[i] = spawners[i].StopSpawning();
            }
            RandomProvider.lastTimes[spawners.Length] = metSpawner.StopSpawning();

            pos.StopMovement();
            if (isMeteorDeath) SocialProvider.ReportDarwinPrize();
            StartCoroutine(soundEaseOut());
            DeathAnimation();
            Invoke("SetLose", animationTime);
            Debug.Log("died first time");
        }
        else Debug.Log("died second time");
        // Set true on every call and cleared only in Awake.
        alreadyDead = true;
    }
    IEnumerator soundEaseOut()
    {
        // Lowers the volume by 0.03 every 0.1 seconds, so a volume of 1 reaches zero after about
        // 34 steps, roughly 3.4 seconds. Without a Music object the loop ends at once.
        while (music != null && music.volume > 0f)
        {
            music.volume -= 0.03f;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Subclasses override this for their own death visuals; animationTime sets how long SetLose
    /// waits after it starts.
    /// </summary>
    protected virtual void DeathAnimation() { }

    public void InstaDeath()
    {
        // Skips Die's sound, freezing and delay and reports the loss at once.
        SetLose();
    }

    private void SetLose()
    {
        Debug.Log("SetLose");
        float dist = GetDistance();
        MenuManager.menuManager.MinimanDeathEvent(dist, pos.GetXPos(), diedByFire);
        gameObject.SetActive(false);
    }

    public float GetDistance()
    {
        // Before the game starts the distance is 0, wherever the character stands.
        if (gameStarted)
        {
            return pos.GetXPos() - startPosition;
        }
        return 0f;
    }

    private void UpdateDistance()
    {
        MenuManager.menuManager.UpdateDistance(Mathf.RoundToInt(GetDistance()));
    }
}
