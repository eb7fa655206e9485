/*
 * Makes this object topple once Lumberjack.instance reaches its x position. The first time the
 * lumberjack is within one unit past it, the saw sound plays. After a two-second delay, the object
 * rotates about the point at rotationOffset with an ever more negative angular speed, and it is
 * destroyed once its angle passes -120 degrees.
 */
using UnityEngine;

public class Wood : MonoBehaviour
{
	public Vector3 rotationOffset;

	public float angularAcceleration = 10f;

	private float angularSpeed;

	private float angle;

	/// <summary>
	/// Counts down only while the lumberjack is at or past this object's x.
	/// </summary>
	private float fallDelay = 2f;

	private bool sawed;

	private void Start()
	{
		sawed = false;
	}

	private void LateUpdate()
	{
		if (Lumberjack.instance.transform.position.x >= transform.position.x)
		{
			if (!sawed && Lumberjack.instance.transform.position.x <= transform.position.x + 1f)
			{
				Lumberjack.instance.PlaySaw();
				sawed = true;
			}
			fallDelay -= Global.deltaTime;
			if (fallDelay <= 0f)
			{
				angularSpeed -= angularAcceleration * Global.deltaTime;
				transform.RotateAround(transform.TransformPoint(rotationOffset), Vector3.back, angularSpeed * Global.deltaTime);
				angle += angularSpeed * Global.deltaTime;
			}
		}
		if (angle < -120f)
		{
			Destroy(gameObject);
		}
	}

	public bool IsSawed()
	{
		return sawed;
	}
}
