/*
 * Moves this object right each frame until x reaches 23, speeding up when the player is far ahead,
 * and fades two saw audio sources by its x position. PlaySaw plays dust and whichever source is
 * idle. Pause and resume callbacks registered with Manager freeze and restore its animations.
 */
using UnityEngine;

public class Lumberjack : MonoBehaviour {

	public static Lumberjack instance = null;
	Vector3 lastPlayerPos;
	
	void Awake ()
	{
		instance = this;
	}
	
	void Start () {
		player = GameObject.Find("Player");
		Manager.instance.AddPauseCallback(new Manager.Function(Pause));
		Manager.instance.AddResumeCallback(new Manager.Function(Resume));
		Resume();
	}
	
	public GameObject source1;
	public GameObject source2;
	public GameObject dust;
	public GameObject animatedObject;
	public float speed = 1f;
	GameObject player;
	float keepUpFactor = 0.5f;
	
	// Update is called once per frame
	void LateUpdate () {
	
		if(player != null)
		{
			// If the player is gone, the last known position is kept.
			lastPlayerPos = player.transform.position;
		}
		
		
		
		
		float playerToMe = lastPlayerPos.x - transform.position.x;
		
		// The factor jumps at the threshold: a gap of 10 gives 1 + 10 * 0.8 = 9.
		if(playerToMe > 8)
		{
			keepUpFactor = 1f+playerToMe*0.8f;
		}
		else
		{
			keepUpFactor = 1f;
		}
		
		if(transform.position.x < 23f)
		{
			transform.Translate(Vector3.right * (speed * keepUpFactor - Manager.instance.totalScroll) * Global.deltaTime);
		}

		// Full volume at x near 16.7, where cos(0) + 1 = 2 is clamped to 1; silent once the
		// argument passes ±π.
		float sawVolume = CosineWindow(transform.position.x*0.12f-2);
		
		source1.audio.volume = sawVolume * MusicObject.instance.FXVolume;
		source2.audio.volume = sawVolume * MusicObject.instance.FXVolume;

		
		
	}
	
	public void PlaySaw()
	{
		dust.transform.particleSystem.Play();
		GameObject targSource;
		if(source1.audio.isPlaying == false)
		{
			targSource = source1;
		}
		else if(source2.audio.isPlaying == false)
		{
			targSource = source2;
			
		}
		else
		{
			// With both sources busy, the dust still plays but no sound starts.
			return;
		}
		targSource.audio.pitch = Random.Range(0.8f,0.95f);
		targSource.audio.Play();
	}
	
	float CosineWindow(float x)
	{
		if(x > Mathf.PI)
		{
			return 0;
		}
		else if (x < -Mathf.PI)
		{
			return 0;
		}
		
		float returner = Mathf.Cos(x)+1f;
		if(returner>1)
		{
			return 1f;
		}
		else
		{
			return returner;
		}
	}
	
	
	void Pause()
	{
		foreach(AnimationState animationState in animatedObject.animation)
		{
		  animationState.speed = 0f;
		}
	}
	void Resume()
	{
		foreach(AnimationState animationState in animatedObject.animation)
		{
		  animationState.speed = 1f;
		}
	}
}
