/*
 * Moves an object left each frame by the manager's totalScroll. Past resetPosition it is
 * destroyed, or moved back to spawnPosition plus its overshoot.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {
	public float spawnPosition;
	public float resetPosition;
	public bool destroyAtEnd;
	public bool moving = true;
	void LateUpdate () {
		if (moving) {
			transform.Translate(-Manager.instance.totalScroll*Global.deltaTime, 0, 0);
			if (transform.position.x <= resetPosition) {
				if (destroyAtEnd) {
					Destroy(this.gameObject);
				} else {
					transform.position = new Vector3(spawnPosition + (transform.position.x - resetPosition), 0, 0);
				}
			}
		}
	}
}
