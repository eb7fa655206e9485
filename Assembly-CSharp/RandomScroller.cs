/*
 * Scrolls an object left by its own speed plus the manager's scaled scroll. When it passes
 * resetPosition, it holds there for a random time, then reappears at spawnPosition at a random
 * depth.
 */
using UnityEngine;

public class RandomScroller : MonoBehaviour {
	public float spawnPosition;
	public float resetPosition;
	public Vector2 zSpawnArea;
	public Vector2 timeVariation;
	public float defaultSpeed;
	float defaultZ;
	float timer;
	float respawnTimer;
	bool waiting;
	public float speedFator = 1.0f;
	void Start() {
		defaultZ = transform.position.z;
		waiting = false;
	}

	void LateUpdate () {
		if (Manager.instance != null)
		{
			transform.Translate(-(Manager.instance.totalScroll * speedFator + defaultSpeed) * Global.deltaTime, 0, 0);
		} else {
			transform.Translate(-defaultSpeed * Global.deltaTime, 0, 0);
		}

		if (transform.position.x <= resetPosition) {
			// A zero timer marks a fresh arrival, which starts the hold. The object is pinned at
			// resetPosition until timer reaches respawnTimer, and the next frame respawns it. On
			// the first arrival respawnTimer is 0, so the hold lasts one frame.
			if (timer == 0.0f) {
				waiting = true;
			}
			if (waiting) {
				transform.position = new Vector3(resetPosition, transform.position.y, transform.position.z);
				timer += Global.deltaTime;
				if (timer >= respawnTimer) {
					waiting = false;
				}
			} else {
				transform.position = new Vector3(spawnPosition + (transform.position.x - resetPosition), transform.position.y, defaultZ+UnityEngine.Random.Range(zSpawnArea[0], zSpawnArea[1]));
				respawnTimer = UnityEngine.Random.Range( timeVariation[0], timeVariation[1]);
				timer = 0.0f;
			}
		}

	}
}
