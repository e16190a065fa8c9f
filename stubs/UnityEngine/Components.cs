// Stand-in for the Unity engine's built-in components and the GUI, physics and camera services the
// scripts call. Not a renderer or a physics engine: GUI elements keep their screen rects, colliders
// are spheres, sounds and animations are only recorded so that they can be read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class GUITexture : Component
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;

		// The screen rect is the position in viewport units times the screen, plus pixelInset.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public class GUIText : Component
	{
		public string text = "";
		public Material material = new Material();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public List<AudioClip> played { get; } = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class Animation : Component
	{
		public string playing { get; private set; }
		public void Play(string animation) { playing = animation; }
		public void CrossFade(string animation) { playing = animation; }
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
	}

	// AddTorque adds to the spin (radians per second, unit inertia); angularDrag slows it.
	public class Rigidbody : Component
	{
		public bool freezeRotation;
		public float angularDrag = 0.05f;
		Vector3 spin;

		public void AddTorque(float x, float y, float z) { if (!freezeRotation) spin = spin + new Vector3(x, y, z); }

		internal void Step(float dt)
		{
			if (freezeRotation) spin = Vector3.zero;
			if (spin.magnitude == 0) return;
			transform.eulerAngles = transform.eulerAngles + spin * (float)(dt * 180 / Math.PI);
			spin = spin * Math.Max(0, 1 - angularDrag * dt);
		}
	}

	// The ground is the plane y = 0.
	public class CharacterController : Component
	{
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	// A sphere around the object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get { return EngineHost.live.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float tanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 local = new Vector3((2 * p.x / Screen.width - 1) * tanHalf * aspect * p.z, (2 * p.y / Screen.height - 1) * tanHalf * p.z, p.z);
			return transform.position + Vector3.Rotate(transform.eulerAngles, local);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Vector3.Rotate(transform.eulerAngles, p - transform.position, true);
			return new Vector3((l.x / (l.z * tanHalf * aspect) + 1) * Screen.width / 2, (l.y / (l.z * tanHalf) + 1) * Screen.height / 2, l.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			p.z = 1;
			return new Ray(transform.position, ScreenToWorldPoint(p) - transform.position);
		}
	}

	public static class Physics
	{
		// Hits the nearest non-trigger collider along the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in EngineHost.Colliders().Where(c => !c.isTrigger))
			{
				Vector3 o = ray.origin - c.transform.position;
				float b = Vector3.Dot(o, ray.direction), disc = b * b - Vector3.Dot(o, o) + c.radius * c.radius;
				if (disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0) t = -b + (float)Math.Sqrt(disc);
				if (t < 0 || t > distance) continue;
				distance = t;
				found = true;
				hitInfo.point = ray.origin + ray.direction * t;
				hitInfo.collider = c;
			}
			return found;
		}
	}

	// GUI coordinates start at the top left. Draws are recorded for the frame in drawn; a Button is
	// true in the frame in which the host clicks inside it.
	public static class GUI
	{
		public static Color color = Color.white;
		internal static Vector2? click;
		public static List<(Texture texture, Rect position, Color color)> drawn { get; } = new List<(Texture, Rect, Color)>();

		public static void DrawTexture(Rect position, Texture image) { drawn.Add((image, position, color)); }
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return click.HasValue && position.Contains(click.Value); }
	}
}
