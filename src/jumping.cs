/*
 * Controls the running character. It stays kinematic with rotation locked until the game starts,
 * then pushes itself right on every physics step with a capped horizontal speed. A reborn, or the
 * invincibleMinik flag, first triggers an invincible phase. In that phase the character is carried
 * with the camera, its collider is off, and a countdown runs until time is up or the screen is
 * tapped. On a reborn, GameStart also charges the reborn price.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class jumping : IGameStart
{
    public float speed = 10f;
    public float move;
    public float push;
    public bool invincibleMinik;
    [HideInInspector]public bool gameStarted;
    following follow;
    float savedMove;
    Rigidbody2D rb2d;
    float currentSpeed;
    bool savedFixedAngle;
    float invincibilityDuration = 3f;
    float blinkTime = 0.1f;
    Collider2D collider;
    RelentlessMove2 rm;
    SpriteRenderer sprite;
    bool invincibilityMode;
    float lastCameraPos;
    float invTime;
    bool blink;


    void Awake()
    {
        rm = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInParent<RelentlessMove2>();
        collider = GetComponent<Collider2D>();
        rb2d = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        savedFixedAngle = rb2d.fixedAngle;
        rb2d.fixedAngle = true;
        savedMove = move;
        invincibilityMode = false;
        follow = transform.parent.gameObject.GetComponentInChildren<following>();
        gameStarted = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    IEnumerator StartRunnig() {
        // The short delay applies only to the first start; after a reborn the character runs at
        // once.
        if (RandomProvider.rebornCount == 0)
        {
            yield return new WaitForSeconds(0.6F);
        }
        currentSpeed = speed;
    }

    protected   override void GameStart()
    {
        if (RandomProvider.rebornCount > 0)
        {
            SetInvincibility();
            MenuManager.menuManager.ClaimRebornMoney();
        }
        else
        {
            if (invincibleMinik) {
                invincibilityDuration = 10000f;
                SetInvincibility();
            }
            else
            {
                SetNormalGameMode();
            }
        }        
    }

    void SetNormalGameMode()
    {        
        gameStarted = true;
        rb2d.fixedAngle = savedFixedAngle;
        rb2d.isKinematic = false;
        move = savedMove;
        MenuManager.menuManager.DisableRebornText();
        StartCoroutine(StartRunnig());
    }

    void SetInvincibility()
    {
        rb2d.isKinematic = true;
        collider.enabled = false;
        invincibilityMode = true;
        StartCoroutine(MoveMinik());
        StartCoroutine(InvincibilityMode());
    }

    //move on camera position
    IEnumerator MoveMinik()
    {
        lastCameraPos = rm.GetPosition();
        if(follow != null)
        {
            follow.externMove = true;
        }
        // Each frame the character moves by the camera's movement, so it keeps its place on
        // screen. A follower, if one is found, is moved along with it.
        while (invincibilityMode) {
            float deltaPos = rm.GetPosition() - lastCameraPos;
            lastCameraPos = rm.GetPosition();

            transform.Translate(deltaPos, 0, 0);

            if(follow != null)
            {
                follow.TransportTo(transform.position);            
            }
            yield return 0;
        }
        if(follow != null)
        {
            follow.TransportTo(transform.position);
            follow.externMove = false;
        }
    }

    IEnumerator InvincibilityMode()
    {
        invTime = 0;
        MenuManager.menuManager.EnableRebornText();
        // Counts up in blinkTime steps. With duration 3 and step 0.1 the loop runs about 30 times,
        // unless a tap clears invincibilityMode first. Normal mode follows either way.
        while (invincibilityMode && invincibilityDuration > invTime) {
            Blink();
            invTime += blinkTime;
            yield return new WaitForSeconds(blinkTime);
        }
        ClearInvincibility();
        SetNormalGameMode();
    }

    void Blink() {
        // Adds 1 before truncating. With duration 3 it shows 4 at invTime 0 and 1 at invTime 2.5.
        MenuManager.menuManager.SetRebornText((int)(1 + invincibilityDuration - invTime));
    }

    void ClearInvincibility() {
        invincibilityMode = false;
        rb2d.isKinematic = false;
        collider.enabled = true;
    }

    void Update () {
        if (invincibilityMode && Input.GetMouseButtonDown(0)) {
            invincibilityMode = false;
        }
    }

    void FixedUpdate()
    {
        if (gameStarted) {
            rb2d.AddForce(Vector2.right * currentSpeed, ForceMode2D.Impulse);
            // The impulse accelerates the character. The x velocity is then clamped to
            // 0..move+push and push is added on top, so with move 5 and push 2 the x speed ends
            // between 2 and 9.
            rb2d.velocity = new Vector2(Mathf.Clamp(rb2d.velocity.x, 0, move + push) + push, rb2d.velocity.y);
        }
    }

    void LateUpdate()
    {
        // Push decays by 20% per frame (1, 0.8, 0.64 and so on) and snaps to 0 once its size is
        // 0.1 or less.
        if (Mathf.Abs(push) > 0.1)
        {
            push *= 0.8F;
        }
        else
        {
            push = 0F;
        }
    }

    public  float GetXPos()
    {
        return transform.position.x;
    }

    public  void StopMovement()
    {
        rb2d.isKinematic = true;
        // move is saved so that SetNormalGameMode can restore it on the next start.
        savedMove = move;
        move = 0;
    }

}
