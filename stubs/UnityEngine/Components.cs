// Stand-in for the Unity engine's built-in components: they keep the values the scripts set, for
// the host and the tests to read; nothing is drawn, played or simulated.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool blocksRaycasts = true;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = new Color(0.196f, 0.196f, 0.196f, 1);
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Component
	{
		public int pixelDragThreshold = 10;
	}
}
