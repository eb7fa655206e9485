// Stand-in for the Unity engine's built-in components: a plain orthographic camera, renderers
// with a placeholder size, materials, particles, audio, animation states and sphere colliders.
// Nothing is drawn or heard; each keeps the state that the scripts read back.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				// Unity's Camera.main takes only an enabled camera; this stub returns the first
				// tagged camera it finds, with no check of enabled.
				foreach (Object c in FindObjectsOfType(typeof(Camera)))
					if (((Camera)c).gameObject.tag == "MainCamera") return (Camera)c;
				return null;
			}
		}

		// Screen pixels of the camera's rect, looking along z with no rotation.
		float Width { get { return rect.width * Screen.width; } }
		float Height { get { return rect.height * Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = (p.x - rect.x * Screen.width) / Width * 2f - 1f, ny = (p.y - rect.y * Screen.height) / Height * 2f - 1f;
			Vector3 c = transform.position;
			return new Vector3(c.x + nx * orthographicSize * Width / Height, c.y + ny * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float nx = (p.x - c.x) / (orthographicSize * Width / Height), ny = (p.y - c.y) / orthographicSize;
			return new Vector3(rect.x * Screen.width + (nx + 1f) * 0.5f * Width, rect.y * Screen.height + (ny + 1f) * 0.5f * Height, p.z - c.z);
		}
	}

	public class Material
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source) { values = new Dictionary<string, object>(source.values); }

		public void SetColor(string propertyName, Color color) { values[propertyName] = color; }
		public Vector2 GetTextureOffset(string propertyName) { object v; return values.TryGetValue(propertyName + "Offset", out v) ? (Vector2)v : new Vector2(); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { values[propertyName + "Offset"] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { values[propertyName + "Scale"] = scale; }
	}

	public class Renderer : Component
	{
		// The placeholder's size: there is no art to measure.
		public Vector3 size = new Vector3(1, 1, 1);
		Material mMaterial;

		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } }
		public Bounds bounds { get { return new Bounds { size = size }; } }

		internal override void CopyFrom(Component source, Dictionary<Object, Object> copies)
		{
			base.CopyFrom(source, copies);
			mMaterial = new Material(((Renderer)source).material);
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { positions = new Vector3[count]; }
		public void SetWidth(float start, float end) { }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip(string name) { this.name = name; }
	}

	// Plays a clip for its length in frame time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float time;

		public bool isPlaying { get; private set; }

		public void Play() { time = 0f; isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void Stop() { time = 0f; isPlaying = false; }

		internal void Advance(float deltaTime)
		{
			if (!isPlaying) return;
			time += deltaTime;
			// There is no loop setting here: every playing clip stops once its time reaches its
			// length, where a looping Unity source would start over.
			if (time >= clip.length) Stop();
		}
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		string playing;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(string name) { states.Add(new AnimationState { name = name }); }

		/// <summary>
		/// Play and CrossFade only record the name; no state's time advances, and the fade length
		/// is ignored, unlike Unity.
		/// </summary>
		public void Play(string animation) { playing = animation; }
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		internal override void CopyFrom(Component source, Dictionary<Object, Object> copies)
		{
			base.CopyFrom(source, copies);
			foreach (AnimationState s in ((Animation)source).states) states.Add(new AnimationState { name = s.name, time = s.time, speed = s.speed });
		}
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}
}
