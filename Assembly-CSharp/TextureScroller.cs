/*
 * Scrolls the main texture each LateUpdate along x or y. The per-frame step is
 * Manager.instance.totalScroll times speedFactor, plus defaultSpeed, all scaled by
 * Global.deltaTime. The accumulated offset is added to the texture's starting offset.
 */
using UnityEngine;

public class TextureScroller : MonoBehaviour
{
	public bool scrollVertical;

	public float defaultSpeed;

	public float speedFactor = 0.1f;

	private float offset;

	private Vector2 preserveOffset;

	private void Start()
	{
		offset = 0f;
		// The starting offset is kept so that scrolling shifts it rather than replacing it.
		preserveOffset = GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
	}

	private void LateUpdate()
	{
		if (Manager.instance != null)
		{
			// When the sum would pass 1, one unit is taken off: 0.95 plus a step of 0.1 gives
			// 0.05.
			if (offset + Manager.instance.totalScroll * Global.deltaTime * speedFactor + defaultSpeed * Global.deltaTime > 1f)
			{
				offset = offset + Manager.instance.totalScroll * Global.deltaTime * speedFactor + defaultSpeed * Global.deltaTime - 1f;
			}
			else
			{
				offset += Manager.instance.totalScroll * Global.deltaTime * speedFactor + defaultSpeed * Global.deltaTime;
			}
			Vector2 textureOffset = preserveOffset;
			if (scrollVertical)
			{
				textureOffset.y += offset;
			}
			else
			{
				textureOffset.x += offset;
			}
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", textureOffset);
		}
	}
}
