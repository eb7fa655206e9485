/*
 * Keeps one static instance, set in Awake, whose position and bananaSpeed flying bananas read;
 * each frame it follows a fixed screen point.
 */
using UnityEngine;

public class BananaCollector : MonoBehaviour 
{
	//Initialization
	void Awake () 
	{
		instance = this;
		cam = GameObject.Find("Main Camera").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		// Subtracting y from the screen height lets screenPosition be given from the top edge.
		transform.position = cam.ScreenToWorldPoint(new Vector3(screenPosition.x, Screen.height - screenPosition.y, distanceFromScreen));
	}

	//Static Functions
	public static Vector3 GetPos()
	{
		return instance.transform.position;
	}
	public static float GetSpeed()
	{
		return instance.bananaSpeed;
	}

	//Variables
	private static BananaCollector instance;
	// Public Variables
	public Vector2 screenPosition;
	public float distanceFromScreen;
	public float bananaSpeed = 10f;

	//Privates
	private Camera cam;
}
