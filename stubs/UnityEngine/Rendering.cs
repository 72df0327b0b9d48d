// Stand-in for the Unity engine: renderers with bounds from the transform, sprites, particles and audio. Nothing is drawn or heard.
namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		/// <summary>The object's unit square, scaled and rotated, centred on its position.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Quaternion r = transform.rotation;
				Vector3 a = r * new Vector3 (s.x / 2, s.y / 2, 0), b = r * new Vector3 (s.x / 2, -s.y / 2, 0);
				float w = 2 * System.Math.Max (Mathf.Abs (a.x), Mathf.Abs (b.x)), h = 2 * System.Math.Max (Mathf.Abs (a.y), Mathf.Abs (b.y));
				return new Bounds (transform.position, new Vector3 (w, h, 0));
			}
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}
}
