/*
 * On start, fills in the title and reward of the current challenge and then calls TryComplete, so
 * the text is read before a completion advances the challenge number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class ChallengePanel : MonoBehaviour
{
	public Text titleText;
	public Text rewardText;
	// Use this for initialization
	void Start ()
	{
		ShowPanel ();
		Debug.Log ("challange panel");
	}

	public void ShowPanel ()
	{		
		var challenge = Challenger.Instance;
		titleText.text = "CHALLENGE " + challenge.GetChallangeNumber () + "  COMPLETE!";
		rewardText.text = "REWARD:  +" + challenge.Reward ();
		Challenger.Instance.TryComplete ();
	}

	public void ShowLoseMenu ()
	{
		MenuManager.menuManager.ShowLoseMenu ();
	}
}
