// Plain stand-in of the Unity engine, not Unity itself: assets (blank placeholders except TextAsset) and
// the rendering, audio, physics and camera components. They hold their values and draw, play or hit nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;
		readonly byte[] data;

		public TextAsset() : this("", new byte[0]) { }

		internal TextAsset(string text, byte[] bytes)
		{
			content = text;
			data = bytes;
		}

		public string text { get { return content; } }
		public byte[] bytes { get { return data; } }

		public override string ToString() { return content; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; } = new Texture2D();
		public Rect rect { get { return new Rect(0f, 0f, texture.width, texture.height); } }
	}

	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class Material : Object
	{
		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Object o in EngineLoop.FindObjects(typeof(Camera)))
					if (((Camera)o).CompareTag("MainCamera") && ((Camera)o).enabled)
						return (Camera)o;
				return null;
			}
		}

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public Color backgroundColor { get; set; } = Color.black;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Screen and world are related as by an orthographic camera at the camera's position, axis-aligned.
		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - Screen.width / 2f) * UnitsPerPixel, p.y + (position.y - Screen.height / 2f) * UnitsPerPixel, p.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(Screen.width / 2f + (position.x - p.x) / UnitsPerPixel, Screen.height / 2f + (position.y - p.y) / UnitsPerPixel, position.z - p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			return ScreenPointToRay(new Vector3(position.x * Screen.width, position.y * Screen.height, 0f));
		}
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }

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
		public static bool pause { get; set; }
	}

	/// <summary>Plays nothing: isPlaying is true from Play until Stop.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public int sortingOrder { get; set; }
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public Vector2 size { get; set; } = Vector2.one;
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];

		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public bool useWorldSpace { get; set; } = true;

		public int positionCount
		{
			get { return positions.Length; }
			set { Array.Resize(ref positions, Math.Max(0, value)); }
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }

		public void SetPositions(Vector3[] positions)
		{
			int n = Math.Min(positions.Length, this.positions.Length);
			Array.Copy(positions, this.positions, n);
		}
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public enum ParticleSystemScalingMode
	{
		Hierarchy = 0,
		Local = 1,
		Shape = 2
	}

	/// <summary>Emits nothing; holds its settings and the particles set on it.</summary>
	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			public float rotation { get; set; }
			public Color32 startColor { get; set; }
			public float startSize { get; set; }
		}

		Particle[] particles = new Particle[0];

		public bool loop { get; set; } = true;
		public int maxParticles { get; set; } = 1000;
		public ParticleSystemScalingMode scalingMode { get; set; }
		public bool isPlaying { get; private set; }
		public int particleCount { get { return particles.Length; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }

		public void SetParticles(Particle[] particles, int size)
		{
			this.particles = new Particle[Math.Max(0, Math.Min(size, particles.Length))];
			Array.Copy(particles, this.particles, this.particles.Length);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// <summary>No physics scene: rays hit nothing.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo); }

		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
	}

	public static class RectTransformUtility
	{
		/// <summary>Screen position of a world point as seen by the camera (without a camera: the point's x and y).</summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			return rect.rect.Contains(rect.InverseTransformPoint(world));
		}

		/// <summary>Bounds of the transform's rectangle in its own space.</summary>
		public static Bounds CalculateRelativeRectTransformBounds(Transform trans)
		{
			RectTransform rect = trans as RectTransform;
			if (rect == null)
				return new Bounds(Vector3.zero, Vector3.zero);
			Rect r = rect.rect;
			return new Bounds(r.center, r.size);
		}
	}

	/// <summary>
	/// No web access here: a request is done at once with an error.
	/// </summary>
	public sealed class WWW : IDisposable
	{
		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
		}

		public string url { get; }
		public bool isDone { get { return true; } }
		public string error { get { return "Web requests are not available in the engine stand-in"; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

		public void Dispose() { }
	}
}
