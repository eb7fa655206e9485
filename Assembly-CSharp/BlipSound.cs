/*
 * Keeps this object's audio volume matched to the shared effects volume every frame.
 */
using UnityEngine;

public class BlipSound : MonoBehaviour {

	void Update()
	{
		if(gameObject.audio.volume != MusicObject.instance.FXVolume)
			gameObject.audio.volume = MusicObject.instance.FXVolume;
	}
}
