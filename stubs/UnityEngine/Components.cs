// Plain stand-in of the Unity engine, not Unity itself: assets (blank placeholders except TextAsset) and
// the rendering, audio, physics and camera components. They hold their values and draw or play nothing;
// cameras project between screen and world, and rays hit box and sphere colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset() : this("") { }

		internal TextAsset(string text)
		{
			content = text;
		}

		public string text { get { return content; } }

		public override string ToString() { return content; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Material() { }

		public Color color { get; set; } = Color.white;
	}

	/// <summary>
	/// Projects between the screen (pixels from the bottom left), the viewport (0..1) and the world as Unity's
	/// camera does, over the whole screen, from its transform (position and rotation; it looks along forward):
	/// orthographic, orthographicSize being half the view's height in world units, or perspective with
	/// fieldOfView (vertical, in degrees). Scenes are not written: a camera is orthographic unless the scene
	/// sets orthographic to false. Nothing is rendered.
	/// </summary>
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;

		/// <summary>Half the view's width and height in world units at that distance in front of the camera.</summary>
		Vector2 HalfView(float depth)
		{
			float half = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector2(half * Screen.width / Screen.height, half);
		}

		/// <summary>The world point at the screen point, position.z world units in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfView(position.z);
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * half.x, (position.y / Screen.height * 2f - 1f) * half.y, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>The screen point of a world point; z is its distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView(local.z);
			return new Vector3((local.x / half.x + 1f) * Screen.width / 2f, (local.y / half.y + 1f) * Screen.height / 2f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		/// <summary>The ray from the near plane through the screen point (orthographic: along forward).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }

		public static void ForceUpdateCanvases() { }
	}

	/// <summary>Alpha and interactivity for a UI subtree; a non-interactable group makes its Selectables non-interactable.</summary>
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	/// <summary>Plays nothing: isPlaying is true from Play on.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class Renderer : Component
	{
		public Material material { get; set; } = new Material();
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Vector2 size { get; set; } = Vector2.one;
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];

		public bool useWorldSpace { get; set; } = true;

		public int positionCount
		{
			get { return positions.Length; }
			set { Array.Resize(ref positions, Math.Max(0, value)); }
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public enum ParticleSystemScalingMode
	{
		Hierarchy = 0
	}

	/// <summary>Emits nothing; holds its settings.</summary>
	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			public float rotation { get; set; }
			public Color32 startColor { get; set; }
			public float startSize { get; set; }
		}

		public bool loop { get; set; } = true;
		public int maxParticles { get; set; } = 1000;
		public ParticleSystemScalingMode scalingMode { get; set; }

		public void Play(bool withChildren) { }
		public void Stop(bool withChildren) { }

		public void SetParticles(Particle[] particles, int size) { }
	}

	/// <summary>A collider of no shape: rays do not hit it.</summary>
	public class Collider : Component
	{
		/// <summary>The middle of the shape in the world.</summary>
		internal virtual Vector3 Centre { get { return transform.position; } }

		/// <summary>Where the ray enters the shape (its distance along the ray); a ray starting inside does not hit it, as in Unity.</summary>
		internal virtual bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			return false;
		}
	}

	/// <summary>A box of <c>size</c> around <c>center</c>, in the object's own space (it turns and scales with the transform).</summary>
	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override Vector3 Centre { get { return transform.TransformPoint(center); } }

		internal override bool Intersect(Ray ray, out float distance)
		{
			// In the box's own space the ray keeps its parameter, so the entry parameter is the world distance.
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			bool hit = Slab(o.x, d.x, min.x, max.x, ref near, ref far) && Slab(o.y, d.y, min.y, max.y, ref near, ref far)
				&& Slab(o.z, d.z, min.z, max.z, ref near, ref far) && near >= 0f;
			distance = hit ? near : 0f;
			return hit;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1E-12f)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	/// <summary>A ball of <c>radius</c> (times the transform's largest scale) around <c>center</c>.</summary>
	public sealed class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;

		internal override Vector3 Centre { get { return transform.TransformPoint(center); } }

		internal override bool Intersect(Ray ray, out float distance)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 offset = ray.origin - Centre;
			float b = Vector3.Dot(offset, ray.direction), c = offset.sqrMagnitude - r * r;
			float discriminant = b * b - c;
			distance = c > 0f && discriminant >= 0f ? -b - (float)Math.Sqrt(discriminant) : 0f;
			return c > 0f && discriminant >= 0f && distance >= 0f;
		}
	}

	public struct RaycastHit
	{
		internal float distance;

		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
	}

	/// <summary>No physics scene: rays against the colliders of the active objects, without layers or a length limit.</summary>
	public static class Physics
	{
		/// <summary>The nearest hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			RaycastHit[] hits = RaycastAll(ray);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Every hit, the nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in EngineLoop.FindObjects(typeof(Collider)))
				if (c.Intersect(ray, out float distance))
					hits.Add(new RaycastHit { collider = c, point = ray.origin + ray.direction * distance, distance = distance });
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>Screen position of a world point as seen by the camera (without a camera: the point's x and y).</summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		/// <summary>
		/// Whether the line of sight through the screen point (the camera's ray; without a camera, straight along z)
		/// meets the rectangle's plane inside the rectangle.
		/// </summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Ray ray = cam == null ? new Ray(new Vector3(screenPoint.x, screenPoint.y, 0f), Vector3.forward) : cam.ScreenPointToRay(screenPoint);
			Vector3 normal = rect.rotation * Vector3.back;
			float facing = Vector3.Dot(ray.direction, normal);
			if (Math.Abs(facing) < 1E-06f)
				return false;
			Vector3 point = ray.origin + ray.direction * (Vector3.Dot(rect.position - ray.origin, normal) / facing);
			return rect.rect.Contains(rect.InverseTransformPoint(point));
		}
	}

	/// <summary>
	/// No web access here: a request is done at once with an error.
	/// </summary>
	public sealed class WWW : IDisposable
	{
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
		}

		public bool isDone { get { return true; } }
		public string error { get { return "Web requests are not available in the engine stand-in"; } }
		public string text { get { return ""; } }
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

		public void Dispose() { }
	}
}
