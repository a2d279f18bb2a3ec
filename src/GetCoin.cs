/*
 * A pickup coin that appears with a small burst, can be pulled toward a magnet, and pays its
 * coinCost once when the player touches it. A touch plays a sound, shows a larger burst, hides the
 * coin image and reports the amount to the menu and to Challenger.
 */
using UnityEngine;

public class GetCoin : MonoBehaviour
{

    public GameObject coinImg;
	bool gotThisCoin;
	public Animator coinz;
    public AudioClip coinSound;
	public int coinCost;
	AudioSource audio_coin;
	ParticleSystem partSystem;
	GameObject minik;
	bool isHoming;
	public float speedMagnetizm = 0.6f;

	/// <summary>
	/// Static, so one switch controls magnet pull for every coin.
	/// </summary>
	public static bool isMagnetActive = false;

	void Start () {
		audio_coin = GetComponent<AudioSource> ();
		partSystem = GetComponent<ParticleSystem> ();
		gotThisCoin = false; 
		coinz.SetTrigger ("Appear");
		partSystem.startLifetime = 1;
		partSystem.startSpeed = 3;
		// A short, slow burst of 15 particles plays when the coin appears.
		partSystem.Emit (15);

	
       
    }

	void Update()
	{
		if (isHoming) 
		{
			// The normalized direction from the coin toward the magnet object that is being
			// followed.
			Vector3 moveDir = - (transform.position - minik.transform.position).normalized; 
			// Moves speedMagnetizm units each frame, so the pull speed depends on frame rate.
			transform.Translate(speedMagnetizm * moveDir);

		}

	}
    void OnTriggerEnter2D(Collider2D other)
    {
		// gotThisCoin makes sure the reward is paid once even if the player touches the coin
		// again.
		if (other.CompareTag ("Miniman") && !gotThisCoin) 
		{
			audio_coin.PlayOneShot (coinSound);

			partSystem.startLifetime = 3;
			partSystem.Emit (40);
			gotThisCoin = true;
			// Only the image is hidden; the object stays so its sound and particles can finish.
			coinImg.SetActive (false);
			isHoming = false;
			MenuManager.menuManager.UpdateGotCoin (coinCost);
			Challenger.Instance.AddCoin(coinCost);
		} 
		else if (other.CompareTag ("Magnet") && isMagnetActive) 
		{
			minik = other.gameObject;
			isHoming = true;
		}
    }
}
