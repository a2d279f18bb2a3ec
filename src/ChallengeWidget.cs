using UnityEngine;
using UnityEngine.UI;

//Class to init and show panel of challenge on the start scene
//and reinit on the fly.
public class ChallengeWidget : MonoBehaviour
{
    public Text titleText;
    public Text challengeText;
    public Text progressText;
    public Text rewardText;

    // Use this for initialization
    void Start()
    {
        UpdateChallage();
    }

    void UpdateChallage()
    {
        var challenge = Challenger.Instance;
        titleText.text = "CHALLENGE " + challenge.GetChallangeNumber();
        // Each challenge text holds a {0} placeholder filled with the goal, e.g. a goal of 300
        // gives "Run 300 meters in single game.".
        challengeText.text = string.Format(challenge.Text(), challenge.Goal());
        progressText.text = challenge.Progress() + " / " + challenge.Goal();
        rewardText.text = "REWARD:  " + challenge.Reward();
    }
}
