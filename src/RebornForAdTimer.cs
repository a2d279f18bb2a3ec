/*
 * Counts down on screen from duration to 0 each time the object is enabled, then shows the
 * challenge-and-lose menu; disabling the object stops the countdown before the menu appears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RebornForAdTimer : MonoBehaviour {

	public int duration;
	public Text timerText;

	private IEnumerator routine;

	void OnEnable(){
		routine = CloseTimer ();
		StartCoroutine (routine);
	}

	void OnDisable(){
		Debug.Log("TIMER DISABLE");
		StopCoroutine (routine);
	}

	IEnumerator CloseTimer ()
	{
		var curTime = duration;
		while (curTime >= 0) {
						timerText.text = curTime.ToString ();
						// Waits on real time, so the count continues while Time.timeScale is 0; a
						// duration of 5 shows 5 down to 0 and takes about six seconds.
						yield return StartCoroutine(Wait(1.0f));
						Debug.Log("TIMER TIMER");
						curTime--;
				}

		MenuManager.menuManager.ShowChallengeAndLoseMenu ();

	}

	IEnumerator Wait(float seconds){
		float pauseEndTime = Time.realtimeSinceStartup + seconds;
		while( Time.realtimeSinceStartup < pauseEndTime ){
			yield return 0;
		}
	}
}
