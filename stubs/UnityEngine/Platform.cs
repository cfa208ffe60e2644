// Plain stand-in of the Unity engine, not Unity itself: Time, Debug (to standard output), Application,
// Screen, SystemInfo, Input (a mouse whose left button the input commands press), PlayerPrefs (kept in a
// file), Resources (text assets from the client's Resources folder, blank placeholders for art),
// QualitySettings, attributes and the clipboard (TextEditor, GUIUtility).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Frame time; advanced by EngineLoop.RunFrame.
	/// </summary>
	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		internal static void Advance(float unscaledDelta)
		{
			frameCount++;
			unscaledTime += unscaledDelta;
			deltaTime = unscaledDelta * timeScale;
			time += deltaTime;
		}
	}

	/// <summary>
	/// Log to standard output.
	/// </summary>
	public static class Debug
	{
		static void Write(string prefix, object message)
		{
			Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
			Console.Out.Flush();
		}

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		English = 10,
		German = 15,
		Russian = 30
	}

	public static class Application
	{
		static string persistentPath;

		/// <summary>The desktop player of the running system.</summary>
		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
					return RuntimePlatform.WindowsPlayer;
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>Version of the start program (the entry assembly).</summary>
		public static string version
		{
			get
			{
				Version v = Assembly.GetEntryAssembly()?.GetName().Version;
				return v == null ? "1.0" : v.ToString(3);
			}
		}

		/// <summary>Name of the start program (the entry assembly).</summary>
		public static string productName { get { return Assembly.GetEntryAssembly()?.GetName().Name ?? "UnityApplication"; } }

		/// <summary>Environment variable UNITY_PERSISTENT_DATA, else ~/.local/share/&lt;productName&gt; (the local application data folder).</summary>
		public static string persistentDataPath
		{
			get
			{
				if (persistentPath == null)
				{
					string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
					if (string.IsNullOrEmpty(path))
						path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), productName);
					persistentPath = path;
				}
				return persistentPath;
			}
		}

		/// <summary>No browser here: the address is logged.</summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		/// <summary>Ends EngineLoop.Run after the current frame (OnApplicationQuit follows).</summary>
		public static void Quit() { EngineLoop.RequestQuit(); }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi { get { return 96f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		/// <summary>A stable id for this machine and user (hash of their names).</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return string.Concat(hash.Select(b => b.ToString("x2")));
			}
		}
	}

	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		KeypadEnter = 271
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	/// <summary>
	/// A mouse whose left button the pointer commands of EngineLoop.Run press and release (at a screen point,
	/// held between press and release); no keyboard, wheel or touch screen: nothing else is ever pressed.
	/// </summary>
	public static class Input
	{
		static Vector3 pointer;
		static bool pressed;
		static int pressFrame = -1;
		static int releaseFrame = -1;

		/// <summary>Whether the pointer was last put on a UI object (EventSystem.IsPointerOverGameObject).</summary>
		internal static bool overUI;

		public static Vector3 mousePosition { get { return pointer; } }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		public static int touchCount { get { return 0; } }
		/// <summary>A held mouse button counts, as in Unity.</summary>
		public static bool anyKey { get { return pressed; } }

		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		/// <summary>True in the frame after the press.</summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == pressFrame; }
		/// <summary>True in the frame after the release.</summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == releaseFrame; }

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds: there are no touches.");
		}

		/// <summary>Whether the next frame is still to see the press.</summary>
		internal static bool PressUnseen { get { return pressFrame > Time.frameCount; } }

		/// <summary>Puts the pointer at the screen point and presses the left button (between frames).</summary>
		internal static void Press(Vector3 position, bool onUI)
		{
			pointer = position;
			overUI = onUI;
			pressed = true;
			pressFrame = Time.frameCount + 1;
		}

		/// <summary>Moves the pointer to the screen point and releases the left button (between frames).</summary>
		internal static void Release(Vector3 position, bool onUI)
		{
			pointer = position;
			overUI = onUI;
			pressed = false;
			releaseFrame = Time.frameCount + 1;
		}
	}

	/// <summary>
	/// Settings kept in a file: environment variable UNITY_PLAYERPREFS, else Application.persistentDataPath/PlayerPrefs.txt.
	/// One line per key: type (i, f, s), key and value separated by tabs, with \t, \n and \\ escaped. Every Set writes the file.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				return string.IsNullOrEmpty(path) ? Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt") : path;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
								continue;
							string key = Unescape(parts[1]), value = Unescape(parts[2]);
							if (parts[0] == "i" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
								values[key] = i;
							else if (parts[0] == "f" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
								values[key] = f;
							else if (parts[0] == "s")
								values[key] = value;
						}
					}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length)
				{
					text.Append(s[i]);
					continue;
				}
				char c = s[++i];
				text.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return text.ToString();
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		/// <summary>Writes all keys to the file.</summary>
		public static void Save()
		{
			string path = FilePath;
			string directory = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(directory);
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Values)
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string value = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
		}
	}

	/// <summary>
	/// Assets by path: text files from the client's Resources folder (environment variable UNITY_RESOURCES, else
	/// "Client/Resources" found upwards from the current directory, else "Resources" next to the program);
	/// art (sprites, textures, audio, materials) and prefabs are blank placeholders, one per path and type.
	/// </summary>
	public static class Resources
	{
		static string folder;
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		static string Folder
		{
			get
			{
				if (folder != null)
					return folder;
				string path = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
				if (string.IsNullOrEmpty(path))
				{
					for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null && path == null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Client", "Resources")))
							path = Path.Combine(d.FullName, "Client", "Resources");
				}
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(AppContext.BaseDirectory, "Resources");
				folder = path;
				return folder;
			}
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(Folder, path.Replace('/', Path.DirectorySeparatorChar));
			string directory = Path.GetDirectoryName(full);
			if (!Directory.Exists(directory))
				return null;
			string name = Path.GetFileName(full);
			return Directory.GetFiles(directory).Where(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>A TextAsset when a file of that name exists (and the type allows one); otherwise a placeholder of the asked type, or null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null)
				{
					byte[] bytes = File.ReadAllBytes(file);
					return new TextAsset(new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF')) { name = Path.GetFileName(path) };
				}
				if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
					return null;
			}
			if (systemTypeInstance.IsAbstract)
				return null;
			string key = systemTypeInstance.FullName + ":" + path;
			if (!placeholders.TryGetValue(key, out Object placeholder) || placeholder == null)
			{
				placeholder = Placeholder(systemTypeInstance, Path.GetFileName(path));
				placeholders[key] = placeholder;
			}
			return placeholder;
		}

		/// <summary>A blank asset of the type; for a GameObject or component, a prefab object kept out of the scene.</summary>
		internal static Object Placeholder(Type type, string name)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name);
				go.isAsset = true;
				go.dontDestroyOnLoad = true;
				return type == typeof(GameObject) ? go : go.AddComponent(type);
			}
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
	}

	public enum AnisotropicFiltering
	{
		Disable = 0,
		Enable = 1
	}

	public enum ShadowProjection
	{
		CloseFit = 0,
		StableFit = 1
	}

	public enum ShadowQuality
	{
		Disable = 0,
		HardOnly = 1,
		All = 2
	}

	public enum ShadowResolution
	{
		Low = 0,
		Medium = 1,
		High = 2,
		VeryHigh = 3
	}

	/// <summary>
	/// Rendering settings: values are held, nothing is rendered.
	/// </summary>
	public sealed class QualitySettings : Object
	{
		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
		public static int antiAliasing { get; set; } = 2;
		public static int masterTextureLimit { get; set; }
		public static int pixelLightCount { get; set; } = 2;
		public static int shadowCascades { get; set; } = 2;
		public static float shadowDistance { get; set; } = 40f;
		public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;
		public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
		public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
		public static bool softParticles { get; set; }
		public static int vSyncCount { get; set; } = 1;
	}

	/// <summary>Asks AddComponent to add these components first when missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	/// <summary>A private field that the scene (here: the scene filler and Instantiate) serializes.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>A serialized field that no scene sets (the scene filler leaves it alone).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;

		public ContextMenu(string itemName) { menuItem = itemName; }
	}

	/// <summary>
	/// Text selection for the clipboard: Copy puts the selected text on GUIUtility.systemCopyBuffer and prints it
	/// ("Copied: TEXT"), so a copy can be seen on the console.
	/// </summary>
	public class TextEditor
	{
		bool selected;

		public string text { get; set; } = "";

		public void SelectAll() { selected = true; }

		public void Copy()
		{
			if (!selected)
				return;
			GUIUtility.systemCopyBuffer = text;
			Console.Out.WriteLine("Copied: " + text);
			Console.Out.Flush();
		}
	}

	/// <summary>
	/// The system clipboard, held in memory.
	/// </summary>
	public class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}
}

namespace UnityEngine.Profiling
{
	/// <summary>Profiler samples: nothing is measured (the client names the namespace, no member).</summary>
	public static class Profiler
	{
	}
}
