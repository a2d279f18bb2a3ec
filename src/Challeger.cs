/*
 * Tracks a rotating challenge in which one of seven counters, chosen by challengeType, must reach
 * a goal that grows with the number of challenges completed. The lazily created singleton hooks
 * game start to zero the per-game counters. Totals, the challenge number and the type persist in
 * PlayerPrefs. On success TryComplete pays the reward and moves to a challenge of a different
 * type, with every counter cleared.
 */
using UnityEngine;
using System;

//WARNING: len(currentValues)==len(startValues)==len(coeff)==len(ChallengeText)

//Class to check type of challenge and calculate progress
public class Challenger
{
	private const int challengeCount = 7;
	private int challengeNumber;
	private int challengeType;
	private static Challenger instance;

	private const string SCHALLENGENUMBER = "SCHALLENGENUMBER";
	private const string SCURRENTCHALLENGE = "SCURRENTCHALLENGE";
	private const string challengeLiderBoard = "LEADERBOARD_ID_PLACEHOLDER";
	private static Action<bool> os;

	/// <summary>
	/// Indexed by the CHALLENGE enum cast to int, and challengeType indexes this and the three
	/// arrays below alike, so their entries must line up.
	/// </summary>
	private int[] currentValues = new int[challengeCount];
	private int[] startValues = {2,300,10,5,5,30,500};
	private float[] coeff =  {0.1f,20,0.5f,1,1,5,300};
	private string[] challengeText = {
		"Get {0} crystal in single game.",
		"Run {0} meters in single game.",
		"Jump {0} times in single game.",
		"Play {0} times.",
		"Earn {0} crystal in total.",
		"Jump {0} times in total.",
		"Run {0} meters in total."
	}; 

	private Challenger()
	{
		MenuManager.gameStartEvent+=GameStart;
		LoadValues();
	}

	public static Challenger Instance{
		get{
			if(instance == null){
				instance = new Challenger();
			}
			return instance;
		}
	}

	~Challenger(){
		MenuManager.gameStartEvent-=GameStart;
	}

	//Reset values for every single game.
	void GameStart(){
		// When rebornCount is above zero, the per-game counters carry over from before.
		if(RandomProvider.rebornCount==0)
			ResetValues();
	}

	private void ResetValues()
	{
		currentValues[(int)CHALLENGE.JUMPS]=0;
		currentValues[(int)CHALLENGE.COINS]=0;
		currentValues[(int)CHALLENGE.DISTANCE]=0;
	}

	private void ResetTotalValues()
	{
		for(int i = 0;i<currentValues.Length;i++){
			currentValues[i]=0;
		}
		SaveValues();
	}

	void LoadValues()
	{
		// Only the totals and the play count are loaded, so per-game counters start at zero each
		// session.
		currentValues[(int)CHALLENGE.TOTALJUMP] = PlayerPrefs.GetInt(CHALLENGE.TOTALJUMP.ToString(),0);
		currentValues[(int)CHALLENGE.TOTALCOINS] = PlayerPrefs.GetInt(CHALLENGE.TOTALCOINS.ToString(),0);
		currentValues[(int)CHALLENGE.TOTALDISTANCE] = PlayerPrefs.GetInt(CHALLENGE.TOTALDISTANCE.ToString(),0);
		currentValues[(int)CHALLENGE.PLAYS] = PlayerPrefs.GetInt(CHALLENGE.PLAYS.ToString(),0);
		challengeNumber = PlayerPrefs.GetInt(SCHALLENGENUMBER,0);
		challengeType = PlayerPrefs.GetInt(SCURRENTCHALLENGE,0);

	}

	void SaveValues()
	{
		PlayerPrefs.SetInt(CHALLENGE.TOTALJUMP.ToString(),currentValues[(int)CHALLENGE.TOTALJUMP]);
		PlayerPrefs.SetInt(CHALLENGE.TOTALCOINS.ToString(),currentValues[(int)CHALLENGE.TOTALCOINS]);
		PlayerPrefs.SetInt(CHALLENGE.TOTALDISTANCE.ToString(),currentValues[(int)CHALLENGE.TOTALDISTANCE]);
		PlayerPrefs.SetInt(CHALLENGE.PLAYS.ToString(),currentValues[(int)CHALLENGE.PLAYS]);
	}

	void SaveNumber()
	{
		PlayerPrefs.SetInt(SCHALLENGENUMBER,challengeNumber);
		PlayerPrefs.SetInt(SCURRENTCHALLENGE,challengeType);
	}

	public void AddCoin(int coinCost=1)
	{
		currentValues[(int)CHALLENGE.COINS]+=coinCost;
		currentValues[(int)CHALLENGE.TOTALCOINS]+=coinCost;
	}

	public void AddJump()
	{
		// The check runs before the increment, so the report fires when 100 jumps are already
		// counted this game.
		if (currentValues [(int)CHALLENGE.JUMPS] == 100) {
			SocialProvider.ReportJumpJump ();
		}
		currentValues[(int)CHALLENGE.JUMPS]++;
		currentValues[(int)CHALLENGE.TOTALJUMP]++;
	}

	public void SetDistance(int distance)
	{
		currentValues[(int)CHALLENGE.DISTANCE]=distance;
		// Per-game distance is replaced, while the total accumulates every value passed in.
		currentValues[(int)CHALLENGE.TOTALDISTANCE]+=distance;
	}

	public void AddPlay()
	{
		currentValues[(int)CHALLENGE.PLAYS]++;
	}

	void newChallange(){
		ResetValues();
		ResetTotalValues();
		challengeNumber++;

		//Protection from using the same challenge twice time in a row.
		int newChType;
		// Redraws until the type differs from the current one, and with seven types each draw
		// succeeds with chance 6/7.
		do{
			newChType = UnityEngine.Random.Range(0,challengeCount);
		}while(challengeType==newChType);
		challengeType = newChType;

		SaveNumber();
	}

	public bool isChallengeComplite()
	{
		SaveValues();
		return (Progress()>=Goal());
	}

	public void TryComplete() {
		if(isChallengeComplite())
		{
			GiveReward();
			newChallange();     
			return;       
		}

	}

	public int Progress(){
		return currentValues[challengeType];
	}

	public int Goal(){
		// Example: start 300 with coeff 20 at challenge number 3 gives 360; fractional results
		// round up, so 2 + 3*0.1 gives 3.
		return Mathf.CeilToInt(startValues[challengeType] + challengeNumber*coeff[challengeType]);
	}

	public void GiveReward() {
		var reward = Reward ();
		PrefsManager.AddCoin(reward);

	}
	//Calculate reward for certain level.
	public int Reward()
	{	
		// Every call reports the challenge number to the leaderboard, including calls made only to
		// display the reward.
		Social.ReportScore(challengeNumber, challengeLiderBoard, (success) => {
			Debug.Log("Report challenge status: "+success);
		});
		// challengeNumber/10 is integer division, so numbers 0 to 9 give 5 and 10 to 19 give 10.
		return 5*(Mathf.FloorToInt(challengeNumber/10)+1);
	}

	public string Text(){
		return challengeText[challengeType];
	}

	public int GetChallangeNumber(){
		// Displayed numbering starts at 1, while the stored count starts at 0.
		return challengeNumber+1;
	}

}
