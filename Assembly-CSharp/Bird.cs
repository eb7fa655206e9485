/*
 * Drives a perched bird that flies off once the player comes within fleeThreshold, reaches or
 * passes it on x, or its parent tree is sawed. Flying detaches it from the tree, crossfades the
 * fly animation, plays a pitched sound and moves it along a fixed direction at its starting depth
 * until it climbs above y = 10 and is destroyed.
 */
using UnityEngine;

public class Bird : MonoBehaviour {

	private enum eBirdState 
	{
		idle,
		fly
	};

	public float fleeThreshold = 6f;
	public GameObject body;
	
	private eBirdState state;
	private Vector3 targetDirection; 
	private Wood myTree;
	
	private float mInitialZ;

	private void Awake() {
		state = eBirdState.idle;
		// Awake needs a parent with a Wood component, which LateUpdate later asks for IsSawed.
		myTree = transform.parent.GetComponent<Wood>();
		
		body.renderer.material.SetColor("_Color", new Color(Random.Range(0.6f, 1f), Random.Range(0.8f, 0.9f), Random.Range(0.6f, 1f)));
		
		mInitialZ = transform.position.z;
	}

	private void Start () {
		gameObject.animation["fly"].speed = 2f;
		gameObject.animation["idle"].time = Random.Range(0f, 1f);	
	}
	
	private void FlyAway()
	{
		state = eBirdState.fly;
		gameObject.animation.CrossFade("fly", 0.1f);
		Vector3 playerOffset = transform.position - SumatraPlayer.instance.transform.position;
		playerOffset.y = playerOffset.y < 0 ? 0 : playerOffset.y;
		// The direction is half the offset from the player, with negative height floored at zero,
		// plus 5 up; an offset of (4, -2, 0) gives (2, 5, 0) per second.
		targetDirection = playerOffset * 0.5f + new Vector3(0, 5f, 0);
		// Once detached, the tree no longer carries the bird, so LateUpdate applies the world
		// scroll to it directly.
		transform.parent = null;
		
		if(!audio.isPlaying)
		{
			audio.pitch += Random.Range(-0.2f, 0.2f);
			audio.Play();
		}
	}

	void LateUpdate () {
		
		if(transform.parent == null)
		{
			transform.Translate(-Manager.instance.totalScroll * Global.deltaTime, 0, 0);
		}
		
		if(transform.position.y > 10)
			Destroy(gameObject);
		
		switch(state) {
			case eBirdState.idle:
				if(SumatraPlayer.instance != null) 
				{
					
					if(Vector3.Distance(transform.position, SumatraPlayer.instance.transform.position) < fleeThreshold 
						|| SumatraPlayer.instance.transform.position.x >= transform.position.x || myTree.IsSawed())
					{
						FlyAway();
					}
				}
			break;
			
			case eBirdState.fly:
				transform.position += targetDirection * Global.deltaTime;
				transform.position = new Vector3(transform.position.x, transform.position.y, mInitialZ);
			break;
		}
		
		gameObject.audio.volume = MusicObject.instance.FXVolume;
	}
}
