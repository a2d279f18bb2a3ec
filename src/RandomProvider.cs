/*
 * A persistent singleton with two roles. It carries static state across scene reloads: reborn
 * count, ad counter and flags, last colour, spawner timings and land index. It also produces a
 * replayable sequence of random integers. Each number goes into a circular log of rememberLength
 * slots; logNum counts numbers written and curNum the next one to hand out. Revert moves curNum
 * back, and while curNum trails logNum, Range replays logged values instead of drawing new ones.
 */
using UnityEngine;

public class RandomProvider : MonoBehaviour
{
    private bool noDobles = true;

    private int min = 0;
    private int max = 2;
    private int rememberLength = 0;

    private int[] randomLog;
    private int logNum;
    private int curNum;

    public static RandomProvider Instance;

    [HideInInspector]
    public static int rebornCount = 0;
    [HideInInspector]
    public static bool adForReborn = false;

    [HideInInspector]
    public static int lastColor;
    [HideInInspector]
    public static float lastXPos;
    [HideInInspector]
    public static float lastScore;
    [HideInInspector]
    public static float[] lastTimes;
    [HideInInspector]
    public static int lastLandIndexNumber;
    [HideInInspector]
    public static int caveLengthLeft;

    [HideInInspector]
    public static int adsCounter;
    [HideInInspector]
    public static bool sendAdData = false;
    [HideInInspector]
    public static bool showedAdLastTime = false;
    [HideInInspector]
    public static bool isFirstTime = true;

    void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(transform.gameObject);
            Instance = this;
        }
    }


    // Use this for initialization
    public void RandomInit(int min, int max, bool noDobles, int rememberLength)
    {
        
        // Calling again with the same rememberLength changes nothing, so the log and its position
        // survive; a different length restarts the log.
        if (this.rememberLength == rememberLength)
        {
            return;
        }
        this.min = min;
        this.max = max;
        this.noDobles = noDobles;
        this.rememberLength = rememberLength;
        InitLog();
        // Restores adsCounter from storage; an empty stored value leaves the current static count.
        string ads = Soomla.KeyValueStorage.GetValue("adsCounter");
        if (ads != string.Empty)
        {
            adsCounter = int.Parse(ads);
        }

    }

    public void AdjustMinMax(int newMin, int newMax)
    {
        min = newMin;
        max = newMax;
    }

    private void InitLog()
    {
        // Slot 0 is seeded with a first draw and both counters start at 1, so the first Range call
        // already has a previous number to compare with. Random.Range with ints excludes max, e.g.
        // min 0 and max 2 yield 0 or 1.
        randomLog = new int[rememberLength];
        logNum = 1;
        curNum = 1;
        randomLog[0] = Random.Range(min, max);
    }

    public int Range()
    {
        if (isNew())
        {
            return NewNumber();
        }
        else
        {
            return LoadNumber();
        }
    }

    /// <summary>
    /// When generating fresh, logs the caller's value as the next number; during replay it ignores
    /// nextNumber and returns the logged value.
    /// </summary>
    public int Range(int nextNumber)
    {
        if (isNew())
        {
            LogNumber(nextNumber);
            return nextNumber;
        }
        else
        {
            return LoadNumber();
        }
    }

    private int NewNumber()
    {
        int rndNum = 0;
        do
        {
            rndNum = GenerateNumber();

        } while (noDobles && rndNum == randomLog[(logNum - 1) % rememberLength]);

        LogNumber(rndNum);
        return rndNum;
    }

    private int GenerateNumber()
    {
        return Random.Range(min, max);
    }

    private void LogNumber(int rndNum)
    {
        // Writes at logNum modulo rememberLength, e.g. length 5 and logNum 7 write slot 2,
        // overwriting the oldest entry.
        randomLog[logNum % rememberLength] = rndNum;
        logNum++;
        curNum++;
    }

    /// <summary>
    /// Checks if the requested number is a new one or reverted one
    /// </summary>
    public bool isNew()
    {
        return (this.logNum == this.curNum);
    }

    /// <summary>
    /// Loads another number from the list
    /// </summary>
    private int LoadNumber()
    {
        Debug.Log("CN: " + curNum + " LN: " + logNum);
        // Reads slot curNum % rememberLength and advances curNum; once it catches up with logNum,
        // isNew is true again and fresh numbers resume.
        return randomLog[curNum++ % rememberLength];
    }

    public void Revert(int revertCount)
    {
        // Going back more than rememberLength numbers would reach slots already overwritten, so
        // larger counts throw; exactly rememberLength is allowed.
        if (revertCount > rememberLength)
        {
            throw new System.IndexOutOfRangeException("revertCount is larger than rememberLenth!");
        }
        curNum -= revertCount;
    }
}
