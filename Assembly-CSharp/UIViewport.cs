using UnityEngine;

/// <summary>
/// Attaching this script to a camera and specifying top-left and bottom-right anchors will result in the camera viewing only the specified sub-region.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Turns screen pixels into a normalized viewport, with bottomRight giving the bottom
			// edge because screen y grows upward. E.g. tl (100,500) and br (300,200) on 800x600
			// give (0.125, 0.333, 0.25, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Scales the orthographic size by the region's height fraction, keeping fullSize's
			// world-per-pixel scale.
			float myHeight = fullSize * rect.height;

			// Update the viewport rect and size
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != myHeight) mCam.orthographicSize = myHeight;
		}
	}
}
