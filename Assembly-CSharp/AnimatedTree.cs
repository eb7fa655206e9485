/*
 * Topples the tree once PlayAnimation is first called, playing dust and a sound at the FX volume,
 * then rotating it faster each frame.
 */
using UnityEngine;

public class AnimatedTree : MonoBehaviour 
{

	// Use this for initialization
	void Awake () 
	{
		playing = false;
	}

	void Update()
	{
		if(playing)
		{
			// angularSpeed only grows more negative, so angle falls from 0 and the rotation stops
			// once it passes -120.
			if(angle > -120)
			{
				angularSpeed -= angularAcceleration * Time.deltaTime; 
				transform.RotateAround(transform.TransformPoint(new Vector3(0, -1, 0)), Vector3.back, angularSpeed * Time.deltaTime);
				angle += angularSpeed * Time.deltaTime;
			}
		}
	}

	//Public Functions
	public void PlayAnimation()
	{
		if(!playing)
		{
			playing = true;
			dust.transform.particleSystem.Play();
			audio.volume = MusicObject.instance.FXVolume;
			audio.Play();
		}
	}

	//Private variables
	private bool playing;
	private float angularSpeed;
	private float angle;
	
	//Editor Variables
	public float angularAcceleration = 20f;
	public GameObject dust;
}
