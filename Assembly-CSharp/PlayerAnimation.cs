using UnityEngine;

/// <summary>
/// This script creates a linear index to help traverse spritesheets.
/// </summary>

public class PlayerAnimation : MonoBehaviour {
	
	int uvAnimationTileX = 1; //number of animation frames on X axis
	int uvAnimationTileY = 1;  // number of animation frames on Y axis
	float framesPerSecond = 10.0f;

	private int[] swingAnimation = new int[14] { 3,4,5,6,7,6,5,4,3,2,1,0,1,2 };
	private int[] currentAnimationFrames;
	int animationIndex;
	int currentAnimation = -1;

	void Start()
	{
		currentAnimationFrames = swingAnimation;
	}

	void Update()
	{
		// The frame follows global time at framesPerSecond and loops over the frame list.
		animationIndex  = (int)(Time.time * framesPerSecond);
		animationIndex = animationIndex % currentAnimationFrames.Length;
		int index = currentAnimationFrames[animationIndex];
		Vector2 size = new Vector2 (1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		// A frame index maps to a grid cell as column = index % tileX and row = index / tileX,
		// with rows counted from the top. In a 4x2 sheet, index 5 gives offset (0.25, 0).
		int uIndex = index % uvAnimationTileX;
		int vIndex = index / uvAnimationTileX;
		Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale  ("_MainTex", size);
	}
}
