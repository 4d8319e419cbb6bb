// Stand-in for the Unity engine (UnityEngine): the built-in components (physics, camera, renderers, audio, GUI)
// and the assets they hold. Plain data; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1;
		public float drag;
		public Vector3 velocity;
		internal Vector3 force;
		/// <summary>
		/// This stub only adds to force; in Unity the force changes velocity at the next physics
		/// step, but here velocity is never touched.
		/// </summary>
		public void AddForce(Vector3 f) { force += f; }
	}

	// Joins two bodies so that they move together.
	public class FixedJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public Bounds bounds
		{
			get
			{
				// Unlike Unity, this stub ignores rotation and does not scale center.
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.position + center, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>
		/// This stub ignores the ray's direction and hits only colliders whose bounds hold the
		/// origin, nearest centre along z; Unity casts along the ray.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Engine.LiveColliders())
			{
				Bounds b = c.bounds;
				float along = b.center.z - ray.origin.z;
				if (b.Contains(ray.origin) && along >= 0 && along <= distance && along < nearest)
				{
					nearest = along;
					hit.collider = c;
					hit.point = new Vector3(ray.origin.x, ray.origin.y, b.center.z);
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject g in Engine.objects)
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled && g.tag == "MainCamera" && g.live) return c;
				}
				return null;
			}
		}
		public static Camera main { get { return mainCamera; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class Texture : Object { public int width = 1, height = 1; }

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Material() { }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
	}

	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		internal bool mInstanced;
		// As in Unity, the first use of material gives this renderer its own copy.
		public Material material
		{
			get
			{
				if (!mInstanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); mInstanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; mInstanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		// As in Unity, the clip plays when the object first runs a frame.
		public bool playOnAwake = true;
		internal bool awoken;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Empty in this stub, so nothing plays; Unity plays the clip from a temporary source at
		/// the point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize, maxSize;
	}
}
