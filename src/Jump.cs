/*
 * Player jumping with multi-jump. Input is ignored until the game-start event swaps processInput
 * from DoNothing to ProcessInput. Each frame the jump count is refilled when a short ray finds
 * ground below the character, and a mouse click spends one jump by resetting vertical speed and
 * adding upward force. Up follows gravity, so jumps work when gravity is flipped.
 */
using UnityEngine;
using Soomla.Store;

public class Jump : IGameStart
{

    /// <summary>
    /// Holds the per-frame handler; set to DoNothing in Awake and to ProcessInput by GameStart.
    /// </summary>
    System.Action processInput;
    
	public float jumpforse;
    public AudioClip[] jumpSounds;
    AudioSource audio;                         //Источник для озвучки прыжка и других шумов

    int maxJumps;
	/// <summary>
	/// Starts at zero, so the first jump needs ground contact first.
	/// </summary>
	int jumpsAvaliable;

	Rigidbody2D rb2d;
	float lastJumpTime;
	/// <summary>
	/// Refills are blocked for 0.1 s after a jump, so the ray cannot refill jumps right after
	/// take-off while the character still touches the ground.
	/// </summary>
	float jumpTimeMargin = 0.1f;

    void Awake() {
		rb2d = GetComponent<Rigidbody2D>();
        audio = GetComponent<AudioSource>();

        processInput = DoNothing;
    }
   
    void Start() {
		int balance = StoreInventory.GetItemBalance (MinikAssets.powerUpIds [POWERUPS.TRIPLE_JUMP]);

		if (balance > 0) 
		{
			// Owning the triple-jump power-up allows three jumps before landing again; otherwise
			// two.
			maxJumps = 3;
		} else
		{
			maxJumps = 2;
		}

    }
   
    void DoNothing()
    {
    }

    protected override void GameStart()
    {
        processInput = ProcessInput;
    }

    void Update() {
        processInput();
    }

    void ProcessInput()
    {
		// Refills only when the count is not full, the character is on the ground, and at least
		// jumpTimeMargin has passed since the last jump.
		if (jumpsAvaliable !=maxJumps && isOnGround() && Time.time> lastJumpTime+ jumpTimeMargin) {
			jumpsAvaliable = maxJumps;

		}
		if (Input.GetMouseButtonDown(0))
            {

			TryJump ();
            }

    }
	void TryJump()
	{
		if (jumpsAvaliable > 0) 
		{
			Challenger.Instance.AddJump ();
            audio.PlayOneShot(jumpSounds[Random.Range(0, jumpSounds.Length)]);

            lastJumpTime = Time.time;
			jumpsAvaliable--;
			rb2d.velocity = new Vector2 (rb2d.velocity.x, 0); // сброс вертикальной скорости чтоб не опрокидывался летя вверх
			// Example: jumpforse 10 gives a force of 500 up under normal gravity and -500 when
			// gravity points up.
			rb2d.AddForce (jumpforse * Vector2.up *50 * GravitySGN());
		}
	}

	int GravitySGN(){
		// 1 while gravity points down, -1 when it is reversed.
		return Physics2D.gravity.y < 0 ? 1 : -1;
	}



	bool isOnGround (){
		
		Vector2 dir = -Vector2.up * GravitySGN();
		// Short 0.1 ray from 1.75 below the pivot toward the ground; on flipped gravity it starts
		// 1.75 above.
		RaycastHit2D hit = RayCast(new Vector2(0,1.75f) * GravitySGN(), 0.1f, dir);

		return hit;
	}

	RaycastHit2D RayCast(Vector3 vecOffset, float maxDist, Vector2 dir){
		// The ray starts at the position minus vecOffset and ignores the "minik_shadow" and
		// "Ignore Raycast" layers, so those colliders never count as ground.
		return Physics2D.Raycast(transform.position - vecOffset, dir, maxDist, ~LayerMask.GetMask("minik_shadow","Ignore Raycast"));
	}

   
    }
