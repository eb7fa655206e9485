/*
 * Collapses an object once the lumberjack passes it. A one-time sound, dust and camera shake are
 * scaled by a cosine window of its x. After a delay it falls with growing speed until it drops
 * below y = -10 and is destroyed.
 */
using UnityEngine;

public class Ruins : MonoBehaviour {
	bool bombed = false;
	float fallAcceleration = 3.5f;
	float fallDelay = 0.3f;
	float fallSpeed;
	float multiplier = 1.0f;
	public CameraMan cameraMan;
	public ParticleSystem dust;

	void Start() {
		bombed = false;
		cameraMan = GameObject.Find("Main Camera").GetComponent<CameraMan>();
	}
	void LateUpdate () {
		if (Lumberjack.instance.transform.position.x >= transform.position.x + 1) {
			if (!bombed) {
				if (Lumberjack.instance.transform.position.x <= transform.position.x + 2) {
					// Example: at x = 0 the argument is -1 and cos(-1) + 1 ≈ 1.54, which is
					// clamped to 1. The result stays 1 up to x ≈ 21.4, then falls to 0 at x ≈
					// 34.5, where the argument reaches π.
					multiplier = CosineWindow(transform.position.x*0.12f - 1.0f);
					gameObject.audio.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
					gameObject.audio.volume = multiplier;
					gameObject.audio.Play();
					bombed = true;
					dust.Play();
					cameraMan.Quake(0.5f, multiplier * 0.03f);
				}
			}
			fallDelay -= Time.deltaTime;
			if (fallDelay <= 0) {
				fallSpeed -= fallAcceleration * Global.deltaTime;
				transform.Translate(0, fallSpeed * Global.deltaTime, 0);
			}
		}
		if (transform.position.y <= -10) {
			Destroy(this.gameObject);
		}
		// Volume is recomputed every frame from the effect volume times multiplier.
		gameObject.audio.volume = MusicObject.instance.FXVolume * multiplier;
	}
	float CosineWindow(float x) {
		if (x > Mathf.PI) {
			return 0.0f;
		} 
		if (x < -Mathf.PI) {
			return 0.0f;
		}
		float ret = Mathf.Cos(x) + 1.0f;
		if (ret > 1.0f) {
			return 1.0f;
		} else {
			return ret;
		}
	}
}
