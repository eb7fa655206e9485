/*
 * Sits the ape until StartTimer is called, then makes it flee after jumpOffAtTime seconds and
 * starts the game through the opening menu.
 */
using UnityEngine;

public class AnimatedApe : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		gameObject.animation.Play("sitting");
		currentTimer = 0;
		timerRunning = false;
		jumpedOff = false;
	}

	public void StartTimer()
	{
		timerRunning = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(timerRunning)
		{
			currentTimer += Time.deltaTime;
			if(jumpedOff)
			{
				// The timer isn't reset at the jump, so both thresholds count from StartTimer.
				if(currentTimer >= playGameAtTime)
				{
					OpeningMenu.instance.PlayGame();
				}
			}
			else
			{
				if(currentTimer > jumpOffAtTime)
				{
					gameObject.animation.CrossFade("flee", 0.1f);
					jumpedOff = true;
				}
			}
		}
	}

	//variables
	private float currentTimer;
	private bool timerRunning;
	private bool jumpedOff;

	//editor variables
	public float jumpOffAtTime = 1.0f;
	public float playGameAtTime = 1.0f;
}
