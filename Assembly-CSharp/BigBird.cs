/*
 * Moves a bird through three states: idle stays put, a trigger contact starts it sinking with
 * faster animation and particles, and LetGo sends it rising and drifting right with particles
 * stopped. Once it flees, neither a trigger nor LetGo changes it again.
 */
using UnityEngine;

public class BigBird : MonoBehaviour {

	private enum eBigBirdState
	{
		idle,
		sinking,
		flee
	};
	
	private eBigBirdState mState;

	// Use this for initialization
	void Start () {
		mState = eBigBirdState.idle;
		animation["idle"].speed = 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 position = transform.position;
		
		switch(mState)
		{
			case eBigBirdState.idle:
			break;
			
			case eBigBirdState.sinking:
			position.y -= Global.deltaTime;
			break;
			
			case eBigBirdState.flee:
			// Per second this is 7 units up and 5 right, scaled by Global.deltaTime, so a zero
			// timeScale freezes the bird.
			position.y += Global.deltaTime * 7f;
			position.x += Global.deltaTime * 5f;
			break;
		}
		
		transform.position = position;
		
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(mState == eBigBirdState.flee)
			return;
		
		animation["idle"].speed = 2.7f;
		mState = eBigBirdState.sinking;
		particleSystem.Play();
	}
	
	public void LetGo()
	{
		if(mState == eBigBirdState.flee)
			return;
		mState = eBigBirdState.flee;
		particleSystem.Stop();
	}
}
