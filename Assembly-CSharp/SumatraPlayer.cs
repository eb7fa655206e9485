/*
 * Controls the swinging player. While hanging, it sticks below the grabbed object, swings through
 * an animation and shows a 12-point trajectory preview; a tap or Space flings it off along the
 * pivot's angle. A fling hands its horizontal speed to Manager.scroll, so the world moves while
 * the player only rises and falls under gravity. In flight one double jump is allowed, and
 * touching a trigger grabs it and stops the world. Falling below y = -8 ends the game through
 * Manager.GameOver.
 */
using System;
using UnityEngine;

/// <summary>
/// Player script
/// </summary>

public class SumatraPlayer : MonoBehaviour
{
    public float gravity = 10;
    public float velocity = 10;
    /// <summary>
    /// Cooldown length after a double jump, and the divisor that turns the remaining cooldown into
    /// a 0 to 1 fraction.
    /// </summary>
    float doubleJumpNormalizer = 17f;

    public AudioClip flingSound;
    public AudioClip grabSound;
    public AudioClip bionicSound;
    public AudioClip birdSound;
    public AudioClip birdFlySound;
    private bool died;

    public float swingSpeed = 1.2f;
    public static SumatraPlayer instance;
    public UnityEngine.Transform pivotObject;
    public UnityEngine.Transform animatedObject;
    public LineRenderer line;
    public UnityEngine.Transform leftHand;
    public UnityEngine.Transform rightHand;
    public ParticleSystem particles;

    private bool hanging;

    /// <summary>
    /// Flipped on every grab. It selects which hand collider is active and whether the "L_"
    /// animation variants are used.
    /// </summary>
    private bool facing;

    private float horizontalVelocity;
    private GameObject currentBranch;

    private int currentFinger;
    /// <summary>
    /// Extra factor on horizontal fling speed: +0.1 per jump while below 3, and decaying by 20% of
    /// itself per unit of time.
    /// </summary>
    private float jumpOffBonus;
    private float jumpOffAnimation;
    private bool playingFlush;
    private Transform[] gizmos;
    private float directionAngle;

    private int currentJumpAnim;

    /// <summary>
    /// Set to 0.1 after each jump, so no trigger can be grabbed right after leaving one.
    /// </summary>
    private float collisionCooldown;

    private float doubleJumpCooldown;
    private bool doubleJumpFlag;

    private Vector3 jumpVector;

    void Awake()
    {
        instance = this;
    }
    void Start() {
    	hanging = false;
        facing = true;
    	horizontalVelocity = 10.0f;
        currentFinger = -1;
        died =  false;
        directionAngle = 0.0f;
        playingFlush = false;
        collisionCooldown = 0.0f;
        doubleJumpFlag = false;
		CameraMan cam = GameObject.Find("Main Camera").GetComponent("CameraMan") as CameraMan;
		gizmos = new Transform[12];
		// Expects children named Sprite1 to Sprite12, which mark the points of the trajectory
		// preview.
		for (int i = 1; i <= 12; i++) {
			gizmos[i-1] = transform.Find("Sprite"+i);
		}
		HideArrow();
        line.SetVertexCount(12);
        line.SetWidth(0.5f, 0);
		// Manager.instance is set in Awake, so it exists here. Resume then sets every animation
		// speed to swingSpeed.
		Manager.instance.AddPauseCallback(Pause);
		Manager.instance.AddResumeCallback(Resume);
		Resume();
    }
    
    void LateUpdate() {

        if (died)
        {
            return;
        }

        if (!hanging) {
            velocity -= gravity * Global.deltaTime;
        	transform.Translate(0, velocity * Global.deltaTime, 0);
			UpdateMidAirAnimation();
		} else {
            RemainOnBranch();
			UpdateDirectionPositions();
        }
		// Right of x = -0.2, the player is pushed left by x + 2 per unit of time while the world
		// scrolls that much faster. Example: at x = 1 the offset is 3.
		if (transform.position.x > -0.2f) {
			Manager.instance.scrollOffset = transform.position.x + 2.0f;
			transform.Translate(-Manager.instance.scrollOffset * Global.deltaTime, 0, 0);
		} else {
			Manager.instance.scrollOffset = 0;
		}
        if (jumpOffBonus > 0)
        {
            // Exponential decay: a bonus of 1 over a 0.02 frame drops by 0.004.
            jumpOffBonus -= 0.2f * jumpOffBonus * Global.deltaTime;
            if (jumpOffBonus < 0)
            {
                jumpOffBonus = 0;
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {

            if (hanging)
            {
                JumpOff();
            } else{
                DoubleJump();
            }
        }
        // Each new touch jumps or double jumps, except touches in the 140-pixel square at the top
        // right, which are ignored.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                currentFinger = Input.GetTouch(i).fingerId;
                Vector2 pos = Input.GetTouch(i).position;
                if (pos.x > Screen.width-140 && pos.y > Screen.height-140) {
                    continue;
                }
                if (hanging)
                {
                    JumpOff();
                }
                else
                {
                    DoubleJump();
                }
            } 
        }
        audio.volume = MusicObject.instance.FXVolume;
        if (collisionCooldown >= 0)
        {
            collisionCooldown -= Global.deltaTime;
        }

        if (transform.position.y < -8)
        {
            Die();
        }
        if (doubleJumpCooldown > 0)
        {
            doubleJumpCooldown -= Global.deltaTime;
        }
        Debug.DrawRay(transform.position, Vector3.left);
    }

    void RemainOnBranch() {
        if (currentBranch == null)
        {
            hanging = false;
            return;
        }
        // The same 0.65 offset is the start height of the trajectory preview in
        // UpdateDirectionPositions.
        transform.position = new Vector3(currentBranch.transform.position.x, currentBranch.transform.position.y - 0.65f, transform.position.z);
    }

    void OnTriggerEnter(Collider other) {

        // A grab is refused during the post-jump cooldown, while already hanging, on the object
        // just left, and on bananas.
        if (collisionCooldown > 0)
        {
            return;
        }
        if (hanging) {
            return;
        }

        if (other.gameObject == currentBranch)
        {
            return;
        }
        if (other.gameObject.name == "Banana(Clone)")
        {
            return;
        }
        if(other.gameObject.name.StartsWith("BigBird")){
            audio.clip = birdSound;
        } else{
            audio.clip = grabSound;
        }
        audio.Play();
        currentBranch = other.gameObject;
        Grab();
    }

    void Grab() {
        if (currentBranch != null) {
            hanging = true;
            velocity = 0.0f;
            // Hanging stops the world until the next JumpOff sets scroll again.
            Manager.instance.scroll = 0.0f;
            Manager.instance.scrollOffset = 0.0f;
			ShowArrow();
            facing = !facing;
            if (facing) {
                leftHand.collider.enabled = false;
                rightHand.collider.enabled = true;
                animatedObject.animation["swing"].time = 1.1f;
                animatedObject.animation.Play("swing");
            } else {
                leftHand.collider.enabled = true;
                rightHand.collider.enabled = false;
                animatedObject.animation["swing_L"].time = 1.1f;
                animatedObject.animation.Play("swing_L");
            }
            particles.Stop();
            doubleJumpFlag = false;
        }
    }
    void JumpOff() {
        if (Manager.instance.paused)
        {
            return;
        }
        // Fling strength is the pivot's z rotation in degrees times 0.07; 40 degrees gives 2.8
        // along the pivot's local down direction.
        float flingStrength = pivotObject.eulerAngles.z * 0.07f;
        jumpVector = (pivotObject.TransformDirection(Vector3.down).normalized) * flingStrength;
        jumpVector.x *= (1.0f + jumpOffBonus);
		// The horizontal part becomes world scroll and the vertical part becomes the player's own
		// velocity.
		Manager.instance.scroll = jumpVector.x;
		velocity = jumpVector.y;
        hanging = false;
		HideArrow();
		if (jumpOffBonus < 3) {
			jumpOffBonus += 0.1f;
		}
        if (currentBranch.name.StartsWith("BigBird")){
            audio.clip = birdFlySound;
        } else {
            audio.clip = flingSound;
        }
		audio.Play();
        // Plays jumpOff_0N or jumpOff_L_0N, where N is 0 to 4 chosen by the fling angle.
        animatedObject.animation.CrossFade("jumpOff_" + (facing ? string.Empty : "L_") + "0" + PickJumpOffAnimation(jumpVector), 0.15f);
        collisionCooldown = 0.1f;
        // Only objects with a BigBird component are told to let go.
        BigBird bird = currentBranch.GetComponent<BigBird>();
        if(bird){
            bird.LetGo();
        }
    }
    void DoubleJump() {
        if (doubleJumpFlag)
        {
            return;
        }
        doubleJumpFlag = true;
        // The boost scales the last fling's vertical speed by the recharged fraction; with 8.5 of
        // 17 left, half of jumpVector.y is used. doubleJumpFlag clears only in Grab, so one double
        // jump is allowed per flight.
        float boost = jumpVector.y * (1.0f - (doubleJumpCooldown / doubleJumpNormalizer));
        // When rising, the boost adds to velocity; when falling, it replaces it.
        if (velocity > 0) {
            velocity += boost;
        } else {
            velocity = boost;
        }
        audio.clip = bionicSound;
        audio.Play();
        particles.Play();
        doubleJumpCooldown = doubleJumpNormalizer ;
    }
    public float GetDoubleJumpCooldown()
    {
        return doubleJumpCooldown;
    }
    public float GetDoubleJumpCooldownNormalized()
    {
        return doubleJumpCooldown / doubleJumpNormalizer;
    }
	/// <summary>
	/// Uses the same strength and bonus as JumpOff to simulate 12 steps of 0.06 under gravity. Each
	/// step places a gizmo and sets a line point, so the preview matches the next fling.
	/// </summary>
	void UpdateDirectionPositions() {
		float flingStrength = pivotObject.eulerAngles.z * 0.07f;
		Vector3 direction = (pivotObject.TransformDirection(Vector3.down))*flingStrength;
        Debug.DrawRay(pivotObject.position, direction);
        direction.x *= (1.0f + jumpOffBonus);
		Vector3 linearOffset = new Vector3(0,0,0);
		for (int i = 0; i < 12; i++) {
			Vector3 position = new Vector3(0, 0.65f, 0);
			position += linearOffset;
			gizmos[i].position = transform.TransformPoint(position);
			// Each step removes gravity times 0.06 from the vertical speed; with gravity 10 that
			// is 0.6 per step.
			direction.y -= gravity * 0.06f;
			linearOffset += direction * 0.06f;
			line.SetPosition(i, position);
		}
	}
    int PickJumpOffAnimation(Vector3 fallDirection)
    {
        // The angle is measured from straight up, 0 to 180 degrees. Under 15 gives 4, 15 to 30
        // gives 3, 30 to 88.8 gives 2, 88.8 to 105 gives 1, and 105 or more gives 0.
        directionAngle = Vector3.Angle(fallDirection, Vector3.up);
        if (directionAngle < 15.0f)
        {
            return 4;
        }
        if (directionAngle >= 15.0f && directionAngle < 30.0f)
        {               
            return 3;
        }           
        if (directionAngle >= 30.0f && directionAngle < 88.8f)
        {               
            return 2;
        }           
        if (directionAngle >= 88.8f && directionAngle < 105.0f)
        {               
            return 1;
        }           
        if (directionAngle >= 105.0f)
        {               
            return 0;
        }

        return 0;
    }           

    void UpdateMidAirAnimation()
    {
        Vector3 velocityVector = new Vector3(0, 0, 0);
        // World scroll stands in for horizontal speed, because the player itself moves only
        // vertically.
        velocityVector.x = Manager.instance.totalScroll;
        velocityVector.y = velocity;
		Debug.DrawRay(transform.position, velocityVector, Color.blue);
        int animDirection = PickJumpOffAnimation(velocityVector);
        // The crossfade runs only when the bucket changes, so the clip is not restarted every
        // frame.
        if (currentJumpAnim != animDirection)
        {
            currentJumpAnim = animDirection;
            animatedObject.animation.CrossFade("jumpOff_" + (facing ? string.Empty : "L_") + "0" + currentJumpAnim, 0.5f);
        }
    }
    void HideArrow() {
        line.enabled = false;
    }
    void ShowArrow() {
        line.enabled = true;
    }
    void Die() {
        // GameOver is called only on the first Die, even if Die runs again before the object is
        // destroyed.
        if (!died) {
            Manager.instance.GameOver();
        }
        died = true;

        gravity = 0;
        velocity = 0;
        Destroy(gameObject);
    }
    public void Pause() {
        // Speed 0 freezes every clip; Resume restores swingSpeed, not each clip's earlier speed.
        foreach (AnimationState anim in animatedObject.animation)
        {
            anim.speed = 0.0f;
        }
    }
    public void Resume() {
        foreach (AnimationState anim in animatedObject.animation)
        {
            anim.speed = swingSpeed;
        }
    }
}
