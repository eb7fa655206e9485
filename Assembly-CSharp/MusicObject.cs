/*
 * Keeps one music player alive across scenes. It restores the music and effect volumes from
 * PlayerPrefs into two sliders and writes slider changes back. A change to the effect volume is
 * pushed to every object tagged FXAudio and previewed through a test sound, and other scripts read
 * FXVolume each frame. SetTrack swaps the clip only when it differs, so asking for the current
 * track does not restart it.
 */
using UnityEngine;

public class MusicObject : MonoBehaviour {

	public static MusicObject instance = null;
	public UISlider VolumeSlider;
	public UISlider FXSlider;
	public AudioClip track1;
	public AudioClip track2;
	public AudioClip track3;
	public string[] trackNames;
	public GameObject TestSound;
	float mFXVolume = 0.8f;
	public float FXVolume {
		get {
			return mFXVolume;
		}
	}
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		audio.clip = track1;
		// A second copy destroys itself before touching prefs or sliders, so the first instance
		// keeps playing and stays in control.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		audio.volume = PlayerPrefs.GetFloat("MusicVolume", 0.8f);
		VolumeSlider.sliderValue = audio.volume;
		mFXVolume = PlayerPrefs.GetFloat("FxVolume", 0.8f);
		FXSlider.sliderValue = mFXVolume;
		TestSound.audio.volume = mFXVolume;
	}
	void Update() {
		if (VolumeSlider.sliderValue != audio.volume) {
			audio.volume = VolumeSlider.sliderValue;
			PlayerPrefs.SetFloat("MusicVolume", audio.volume);
		}
		if (FXSlider.sliderValue != mFXVolume) {
			mFXVolume = FXSlider.sliderValue;
			PlayerPrefs.SetFloat("FxVolume", mFXVolume);

			GameObject[] all = GameObject.FindGameObjectsWithTag("FXAudio");
			foreach(GameObject go in all) {
				go.audio.volume = mFXVolume;
			}
			if (!TestSound.audio.isPlaying) {
				TestSound.audio.Play();
			}
		}
		PlayerPrefs.Save();
	}
	public void SetTrack(int index) {
		AudioClip newClip = null;
		// An index outside 0 to 2 leaves newClip null, so the current track is stopped and its
		// clip cleared.
		switch(index) {
		case 0:
			newClip = track1;
			break;
		case 1:
			newClip = track2;
			break;
		case 2:
			newClip = track3;
			break;
		}	
		if (audio.clip != newClip) {
			audio.Stop();
			audio.clip = newClip;
			audio.Play();
		}
	}
	public void SetVolume(float volume) {
		gameObject.audio.volume = volume;
	}
}
