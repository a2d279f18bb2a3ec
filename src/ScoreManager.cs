/*
 * Keeps a ten-entry high-score table in PlayerPrefs, together with lifetime totals for distance,
 * fire deaths and plays and a separate best-score key. SaveHiScore is the entry point after a run:
 * it inserts the score, trims the table, updates the totals, persists everything and reports to
 * the social provider. The static readers let other classes query the totals without an instance.
 */
using UnityEngine;
using System.Collections.Generic;

public struct HiScore {
	
	public float distance;
	public int manIndex;
	public HiScore(float dist, int indx) {
		distance = dist;
		manIndex = indx;
	}
	
}

public class ScoreManager {
	
	const string DIST = "Distance_";
	const string MINDX = "ManIdex_";
    const string TDIST = "TotalDistance";
    const string FDEATH = "FieryDeath";
    const string PLAYS = "Plays";
    const string EASYMODEHIGHSCORE = "EasyModeHighScore";

    const int N= 10;
	
	
	List<HiScore> hiScores;
	bool	isHiScore;
	
	public ScoreManager() {
		
		isHiScore = false;
		// The constructor loads all N slots, so the list holds exactly N entries before
		// SaveHiScore adds and trims.
		hiScores = new List<HiScore>(N);
		
		LoadHiScores();
		
	}
	
	public bool IsHiScore {
		
		get { return isHiScore; }
		
	}
	
	public HiScore CurrentHiScore {
		
		get { return hiScores[0]; }
        
	}
	
	public List<HiScore> HiScoreList {
		
		get { return hiScores; }
        
	}
	
	
	private void LoadHiScores() {
		
		for( int i=0; i<N; i++) {
			hiScores.Add(LoadOneHiScore(i));
		}
		
	}
	
	private static HiScore LoadOneHiScore(int i) {
		
		HiScore sc = new HiScore();
		
		sc.distance = PlayerPrefs.GetFloat( DIST + (i).ToString(), 0);
		// Unused slots read as distance 0 and index -1.
		sc.manIndex = PlayerPrefs.GetInt  ( MINDX + (i).ToString(), -1);
        
		return sc;
	}
	
	private void PersistScores() {
		
		for( int i=0;  i<N;  i++) {
			PlayerPrefs.SetFloat( DIST + (i).ToString(), hiScores[i].distance);
			PlayerPrefs.SetInt  ( MINDX + (i).ToString(), hiScores[i].manIndex);
		}
		
	}
	
	/// <summary>
	/// Afterwards, IsHiScore is true when the top entry equals this distance, which includes a tie
	/// with the previous best.
	/// </summary>
	public void SaveHiScore( float distance, int manIndex, bool isDeathByFire) {
		
		// add the new score and ressort
		hiScores.Add( new HiScore(distance, manIndex) );
		// Negating CompareTo sorts by descending distance; with N+1 entries after the add, the
		// lowest sits at index N for removal and index 0 holds the best run.
		hiScores.Sort(    delegate( HiScore sc1, HiScore sc2) {
			return - sc1.distance.CompareTo( sc2.distance); 
		});

		
		// and remove the last/low one
		hiScores.RemoveAt(N);

        UpdateTotalDistance(distance);
        if (isDeathByFire)
        {
            AddFireDeath();
        }
        AddPlay();

        // persist
		PersistScores();
		
		
		// control return value
		isHiScore = hiScores[0].distance == distance;

        SaveMaxHighScore(distance);
		SocialProvider.ReportScore(distance);
		
	}

    private bool SaveMaxHighScore(float distance)
    {
        var lastHighScore = LoadMaxHighScore();

        Debug.Log("Score: " + distance.ToString() + "  LastScore: " + lastHighScore.ToString());
    
        // Only a strictly greater distance replaces the stored best.
        if (distance > lastHighScore)
        {
            PlayerPrefs.SetFloat(EASYMODEHIGHSCORE, distance);
            return true;
        }

        return false;
    }

	public static float LoadMaxHighScore()
    {
        return PlayerPrefs.GetFloat(EASYMODEHIGHSCORE, 0f);
    }

    public static float TotalDistance()
    {
        return PlayerPrefs.GetFloat(TDIST, 0f);
    }

    public static float MaxDistance()
    {
        // Reads slot 0 from prefs rather than from the in-memory list, so it reflects the table as
        // last persisted.
        return LoadOneHiScore(0).distance;
    }

    public void UpdateTotalDistance(float updateDistance)
    {
        var newRes = TotalDistance();
        newRes += updateDistance;
        // Checked on every update once the total passes 200000, so the achievement is reported
        // again on each later run.
        if (newRes > 200000)
        {
			SocialProvider.ReportMaraphoneAchivement();
        }
        PlayerPrefs.SetFloat(TDIST, newRes);
    }

    public static int TotalFireDeaths()
    {
        return PlayerPrefs.GetInt(FDEATH, 0);
    }

    public void AddFireDeath(int deathsToAdd = 1)
    {
        var newRes = TotalFireDeaths()+ deathsToAdd;
        PlayerPrefs.SetInt(FDEATH, newRes);
    }

    public static int TotalPlays()
    {
        return PlayerPrefs.GetInt(PLAYS, 0);
    }

    public void AddPlay(int playsToAdd = 1)
    {
        var newRes = TotalPlays() + playsToAdd;
        Debug.Log(newRes);
        PlayerPrefs.SetInt(PLAYS, newRes);
    }

}
