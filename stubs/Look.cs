// Stand-in for the engine's visual components. Nothing is drawn: renderers, sprites, text,
// particles and animations only keep the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingLayerID;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	// Art is missing: a sprite is a blank placeholder with a size.
	public class Sprite : Object
	{
		public Bounds bounds;
		public static Sprite Create(Vector2 size) { return new Sprite { name = "placeholder", bounds = new Bounds(Vector3.zero, size) }; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
		public Color startColor = Color.white;
		public float playbackSpeed = 1f;
		[SerializeField] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		// Fast-forwards to t and pauses, as the engine does.
		public void Simulate(float t) { playing = false; }
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
	}

	// Clips are blank: a state exists for any name and playing it changes nothing.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
				return state;
			}
		}
		public bool Play() { return Play("default"); }
		public bool Play(string name)
		{
			playing = name;
			return true;
		}
		public void Stop() { playing = null; }
		public void Stop(string name)
		{
			if (playing == name) playing = null;
		}
	}
}
