/*
 * Eases the camera's height toward a clamped target taken from the player's height and adds an
 * optional random shake. Quake starts a shake; each frame adds a random offset and keeps the
 * running sum, and ResetQuakeValues removes that sum in one move when the time runs out.
 */
using UnityEngine;

public class CameraMan : MonoBehaviour {
	
	public float factor = 0.4f;
	public float offset = -3.2f;
	
	public float maxHeight = 0f;
	public float minHeight = 0f;
	
	private bool quake = false;
	private float quakeTime;
	private float quakeFactor;
	
	private Vector2 quakeOffset;
	private Vector2 quakeVector;
	
	private float velocity;
	
	private Vector3 defaultPos;
	
	// Use this for initialization
	void Start () {
		quakeOffset = new Vector2();
		quakeVector = new Vector2();
		defaultPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
	}
	
	void LateUpdate () {
		
		if(SumatraPlayer.instance == null)
		{
			// With no player, the camera snaps back to the last position it followed.
			transform.position = defaultPos;
			return;
		}
		
		// Example: a player at y 0.8 gives (0.8 + 3.2) * 0.4 = 1.6, which is then clamped to
		// [minHeight, maxHeight].
		float targetHeight = (SumatraPlayer.instance.transform.position.y - offset) * factor;
		
		if(targetHeight > maxHeight)
		{
			targetHeight = maxHeight;
		}
		
		if(targetHeight < minHeight)
		{
			targetHeight = minHeight;
		}
		
		velocity =  targetHeight - transform.position.y; 
		
		// Moving twice the remaining gap per second gives an eased approach; a gap of 1 at a
		// deltaTime of 0.02 moves 0.04.
		transform.Translate(0, velocity * Global.deltaTime * 2, 0);
		
		// This is stored before the shake is added, so a fallback to defaultPos carries no quake
		// offset.
		defaultPos = transform.position;
		
		if(quake)
		{
			if(quakeTime > 0)
			{
				
				quakeVector.x = Random.Range(-quakeFactor, quakeFactor);
				quakeVector.y = Random.Range(-quakeFactor, quakeFactor);
				transform.Translate(quakeVector.x, quakeVector.y, 0);
				quakeOffset += quakeVector;
				quakeTime -= Global.deltaTime;
			}
			else
			{
				ResetQuakeValues();	
			}
		}
	}
	
	public void Quake(float time, float factor)
	{
		quake = true;
		quakeTime = time;
		quakeFactor = factor;
	}
	
	void ResetQuakeValues()
	{
		transform.Translate(-quakeOffset.x, -quakeOffset.y, 0);
		quakeOffset = new Vector2(0, 0);
		quake = false;
		quakeTime = 0;
	}
	
}
