// A plain stand-in for the game engine's built-in components: they hold the state that the scripts
// set and read; nothing is drawn, sounded or simulated beyond what Engine.cs does.
using System;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;

		// A sphere: radius times the largest axis of the object's scale.
		internal float worldRadius
		{
			get
			{
				Vector3 s = transform.localScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		// The engine plays the clip from a source of its own at that point, which outlives the caller.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;

		public void Emit(int count)
		{
		}
	}

	// A pinhole camera looking along its transform's forward, 60 degrees of vertical view.
	public class Camera : Behaviour
	{
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = pixelHeight / 2f / (float)Math.Tan(Math.PI / 6);
			return new Vector3(pixelWidth / 2f + v.x / v.z * focal, pixelHeight / 2f + v.y / v.z * focal, v.z);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Collision
	{
		public Collider collider;

		public Collision(Collider other)
		{
			collider = other;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
	}
}
