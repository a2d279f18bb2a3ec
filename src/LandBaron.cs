using UnityEngine;

///<summary>
///Script initialize object for create. (For selfinverted 2 second array).
///Script: set nessesery minimal and maximum indexes of array in RandomProvider.
///On INstantiator(on SelfInverted GroundBox script) we random created prefabs as our wish.
/// </summary>
public class LandBaron : MonoBehaviour
{
	public GameObject[] groundSet1;
	public GameObject[] groundSet2;
	public GameObject[] groundSet3;

	public int enable2SetAfter;
	public int enable3SetAfter;

	int landCount; // displays length of available landspart in Inspector editor and contains number of available landspart
	int landIndexNumber; // increment every CreateLand
	CaveLand caveLand;

	void Start(){
		caveLand = GetComponent<CaveLand> ();
		// After a reborn, land numbering continues from the last run so sets and caves stay in
		// step.
		if(RandomProvider.rebornCount>0)
		{
			landIndexNumber = RandomProvider.lastLandIndexNumber;
		}
		else
		{
			landIndexNumber = 0;
		}
        RandomProvider.Instance.RandomInit(0,groundSet1.Length, true, 20);
        AdjustHoldings ();
	}

	/// <summary>
	/// Advances the land count, updates which sets are allowed, then picks a piece.
	/// </summary>
	public GameObject GrantLand()
	{
        
        landIndexNumber++;
		AdjustHoldings ();

		int nextNumber = GetNextNumber ();
		return GetLandByIndex (nextNumber);

	}

	/// <summary>
	/// Returns index by rand number if build in open space, or negative index to build cave part
	/// </summary>
	/// <returns>The next number.</returns>
    int GetNextNumber()
    {
        
		// Within a cave, new picks use negative indices: -1 starts, -2 ends, lower values are
		// middle parts.
		if (isInCave () && RandomProvider.Instance.isNew()) 
		{
			if (isCaveStart ()) 
			{
				return RandomProvider.Instance.Range (-1);
			}
			if (isCaveEnd ()) 
			{
				caveLand.UpdateNextCaveIndex (landIndexNumber);
				return RandomProvider.Instance.Range (-2);
			}
			// Middle cave parts range from -caveCount up to -2.
			RandomProvider.Instance.AdjustMinMax (-caveLand.caveCount, -2);
		}
		return RandomProvider.Instance.Range ();
    }

    bool isInCave()
    {

	    // Entering the start index also marks the cave as begun.
	    if (isCaveStart())
	    {
			caveLand.StartCave ();
	    }
	    
	    return caveLand.IsInCave ();
		
    }

    bool isCaveStart()
    {
        return caveLand.caveStartIndex==landIndexNumber;
    }

    bool isCaveEnd()
    {
        return caveLand.IsCaveEnd();
    }

	/// <summary>
	/// Indices run through set1, then set2, then set3; e.g. set1 of 5 and index 7 gives set2[2].
	/// </summary>
	GameObject GetLandByIndex(int index){

		if (index < 0) 
		{
			return caveLand.GetCaveObj(index);
		}
			
		if (index < groundSet1.Length) 
		{
			return groundSet1 [index];
		}
		index -= groundSet1.Length;
		if (index < groundSet2.Length) 
		{
			return groundSet2 [index];
		}
		index -= groundSet2.Length;
		return groundSet3 [index];
	}
			
    /// <summary>
    /// Set 2 and set 3 join the pool only after their land counts; e.g. 5+4 pieces gives range 0-9.
    /// </summary>
    void AdjustHoldings(){
		landCount = groundSet1.Length;
		if(landIndexNumber >enable2SetAfter)
		{
			landCount+=groundSet2.Length;
		}
		if(landIndexNumber>enable3SetAfter)
		{
			landCount+=groundSet3.Length;
		}
		RandomProvider.Instance.AdjustMinMax (0, landCount);
		RandomProvider.lastLandIndexNumber = landIndexNumber;
	}

}
