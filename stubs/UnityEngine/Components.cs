// Plain stand-in of the Unity engine, not Unity itself: assets (blank placeholders except TextAsset) and
// the rendering, audio, physics and camera components. They hold their values and draw, play or hit nothing.
using System;
using System.Collections.Generic;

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

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;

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

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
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

	public class Collider : Component
	{
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
	}

	/// <summary>No physics scene: rays hit nothing.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}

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
