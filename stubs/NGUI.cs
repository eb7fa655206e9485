// Stand-in for the NGUI interface kit: labels and sliders hold their values, a tween plays over
// its duration and reports back through onFinished. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

public class UITweener : MonoBehaviour
{
	public delegate void OnFinished(UITweener tween);

	public OnFinished onFinished;
	public float duration = 1f;

	float factor;
	int direction;

	// Plays the tween the other way: forward from the start, back from the end.
	public void Toggle()
	{
		direction = factor > 0f ? -1 : 1;
	}

	void Update()
	{
		if (direction == 0) return;
		factor += direction * Time.deltaTime / duration;
		if (factor > 0f && factor < 1f) return;
		factor = direction > 0 ? 1f : 0f;
		direction = 0;
		if (onFinished != null) onFinished(this);
	}
}

public class UISprite : MonoBehaviour
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled
	}

	public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite
{
}
