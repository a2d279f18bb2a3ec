/*
 * Schedules caves in the generated land. It picks the land index where the next cave begins and a
 * random length, then counts pieces down as cave objects are handed out. After a reborn it resumes
 * from the values saved in RandomProvider.
 */
using UnityEngine;

public class CaveLand : MonoBehaviour
{
    public GameObject[] caveSet;
    public int minLength;
    public int maxLength;
    public int enableAfterMin;
    public int enableAfterMax;
    [HideInInspector]
    public int caveStartIndex = 0;
    private int currentLandIndex = 0; 
    [HideInInspector]
    public int caveLengthLeft = 0;
    [HideInInspector]
    public int caveCount = 0;

    void Start()
    {
        caveCount = caveSet.Length;
        if (RandomProvider.rebornCount > 0)
        { 
            caveLengthLeft = RandomProvider.caveLengthLeft;  
            UpdateNextCaveIndex(RandomProvider.lastLandIndexNumber + caveLengthLeft + 1);
        }
        else
            UpdateNextCaveIndex();
    }

    public void UpdateNextCaveIndex(int currentLandIndex = 0)
    {
        // Integer Random.Range excludes its max, so min 3 and max 6 from index 10 gives a start of
        // 13 to 15.
        caveStartIndex = currentLandIndex + Random.Range(enableAfterMin, enableAfterMax);
        Debug.Log("Cave start Index: " + caveStartIndex.ToString()); 
    }

    public void StartCave()
    {
        caveLengthLeft = Random.Range(minLength, maxLength);
    }

    public bool IsCaveEnd()
    {
        return (caveLengthLeft == 1);
    }

    public bool IsInCave()
    {
        return (caveLengthLeft > 0);
    }

    public GameObject GetCaveObj(int caveIndex)
    {
        // Negative indices map to array slots: -1 gives 0, -2 gives 1.
        int index = -caveIndex - 1;
        if (RandomProvider.Instance.isNew())
        { 
            caveLengthLeft--;
        } 
        return caveSet[index];
    }
}
