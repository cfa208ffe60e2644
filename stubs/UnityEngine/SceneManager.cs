// Plain stand-in of the Unity engine, not Unity itself: scenes. Scenes are not written; the start program
// names each scene's root scripts with SceneManager.Define (the stand-in's own), and loading a scene
// creates those scripts and fills their serialized fields the way a scene file would (SceneManager.Fill,
// also the stand-in's own, fills those of a script the scene's setup script adds).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();
		static Scene activeScene;
		static string pendingScene;
		static List<Component> sceneRoots = new List<Component>();

		/// <summary>
		/// The stand-in's own, not Unity's: names a scene and its root scripts. Loading it creates one root
		/// GameObject per script type (named after the type) holding that script.
		/// </summary>
		public static void Define(string sceneName, params Type[] rootScripts)
		{
			foreach (Type t in rootScripts)
				if (!typeof(MonoBehaviour).IsAssignableFrom(t) || t.IsAbstract)
					throw new ArgumentException(t.FullName + " is not a script (MonoBehaviour) type.", nameof(rootScripts));
			scenes[sceneName] = rootScripts.ToArray();
		}

		public static Scene GetActiveScene() { return activeScene; }

		/// <summary>
		/// Unloads the current scene (all but DontDestroyOnLoad objects) and loads the named one; asked for
		/// from a script, this happens at the start of the next frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			if (EngineLoop.InsideFrame)
				pendingScene = sceneName;
			else
				Load(sceneName);
		}

		internal static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			if (name != null)
				Load(name);
		}

		/// <summary>
		/// The stand-in's own, not Unity's: fills the null serialized fields of a script that a scene's setup
		/// script adds (where the scene file would hold it with its fields), as loading the scene does.
		/// </summary>
		public static void Fill(Component script)
		{
			SceneFiller.FillComponent(script, sceneRoots);
			sceneRoots.Add(script);
		}

		static void Load(string sceneName)
		{
			if (!scenes.TryGetValue(sceneName, out Type[] rootScripts))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not defined (SceneManager.Define).");
				return;
			}
			foreach (GameObject root in EngineLoop.Roots())
				if (!root.dontDestroyOnLoad)
					EngineLoop.DestroyNow(root);
			activeScene = new Scene { name = sceneName };
			List<Component> roots = new List<Component>();
			foreach (Type t in rootScripts)
			{
				GameObject go = new GameObject(t.Name);
				go.activeSelfValue = false;
				roots.Add(go.AddComponent(t));
			}
			// The scripts the roots hold come first, so that every other field of their types refers to them.
			sceneRoots = new List<Component>(roots);
			foreach (Component root in roots)
				sceneRoots.AddRange(SceneFiller.CreateHeld(root, sceneRoots));
			foreach (Component script in sceneRoots.ToArray())
				SceneFiller.FillComponent(script, sceneRoots);
			// The scene's objects are all active at once; then each root gets its messages, unless a script
			// has switched it off meanwhile.
			foreach (Component root in roots)
				root.gameObject.activeSelfValue = true;
			foreach (Component root in roots)
				EngineLoop.ActiveChanged(root.gameObject, false);
		}
	}

	/// <summary>
	/// Fills a script's null serialized fields (public or [SerializeField]) as a scene would: a GameObject or
	/// component gets a new child object named after the field (UI controls with their usual parts), a
	/// field whose name holds "prefab" gets such an object kept out of the scene, art a blank placeholder,
	/// strings "", lists and arrays empty. A field of a script type that is being filled further up, or that
	/// is a root of the scene or a script a root holds, refers to that one.
	/// </summary>
	static class SceneFiller
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsScript(Type t) { return t.Assembly != typeof(Object).Assembly; }

		internal static void FillComponents(GameObject go, List<Component> chain, List<Component> roots)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!IsScript(c.GetType()))
					continue;
				chain.Add(c);
				FillFields(c, go, chain, roots, 0);
				chain.RemoveAt(chain.Count - 1);
			}
		}

		internal static void FillComponent(Component c, List<Component> roots)
		{
			FillFields(c, c.gameObject, new List<Component> { c }, roots, 0);
		}

		/// <summary>Creates the objects for a root's null fields of a script type (not prefabs), still unfilled.</summary>
		internal static List<Component> CreateHeld(Component root, List<Component> known)
		{
			List<Component> held = new List<Component>();
			for (Type t = root.GetType(); t != null && IsScript(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					Type ft = f.FieldType;
					if (!IsSerializedField(f) || f.GetValue(root) != null || !typeof(Component).IsAssignableFrom(ft) || !IsScript(ft) || ft.IsAbstract
						|| f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
						continue;
					Component c = known.Concat(held).FirstOrDefault(ft.IsInstanceOfType);
					if (c == null)
					{
						c = NewObject(f.Name, root.gameObject, false).AddComponent(ft);
						held.Add(c);
					}
					f.SetValue(root, c);
				}
			}
			return held;
		}

		static bool IsSerializedField(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && !f.IsDefined(typeof(HideInInspector), true)
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static void FillFields(object target, GameObject owner, List<Component> chain, List<Component> roots, int depth)
		{
			for (Type t = target.GetType(); t != null && t != typeof(object) && IsScript(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!IsSerializedField(f))
						continue;
					if (f.GetValue(target) != null)
						continue;
					Type ft = f.FieldType;
					object value = null;
					if (ft == typeof(string))
						value = "";
					else if (ft.IsArray)
						value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						value = Activator.CreateInstance(ft);
					else if (typeof(Object).IsAssignableFrom(ft))
						value = Make(ft, f.Name, owner, chain, roots);
					else if (depth < 7 && EngineLoop.IsPlainSerializable(ft))
					{
						value = Activator.CreateInstance(ft);
						FillFields(value, owner, chain, roots, depth + 1);
					}
					if (value != null)
						f.SetValue(target, value);
				}
			}
		}

		static Object Make(Type type, string name, GameObject owner, List<Component> chain, List<Component> roots)
		{
			bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
			if (type == typeof(GameObject))
				return NewObject(name, owner, prefab);
			if (!typeof(Component).IsAssignableFrom(type))
				return type.IsAbstract ? null : Resources.Placeholder(type, name);
			if (IsScript(type))
			{
				Component existing = Enumerable.Reverse(chain).FirstOrDefault(type.IsInstanceOfType);
				if (existing != null && prefab)
					return null;
				existing = existing ?? (prefab ? null : roots.FirstOrDefault(type.IsInstanceOfType));
				if (existing != null)
					return existing;
			}
			if (type.IsAbstract)
				return null;
			GameObject go = NewObject(name, owner, prefab);
			Component component = typeof(Transform).IsAssignableFrom(type) ? go.transform : DefaultControls.Build(go, type) ?? go.AddComponent(type);
			foreach (GameObject part in go.Walk(true).ToArray())
				FillComponents(part, chain, roots);
			return component;
		}

		static GameObject NewObject(string name, GameObject owner, bool prefab)
		{
			GameObject go = new GameObject(name);
			if (prefab)
				go.isAsset = true;
			else
				go.transform.SetParent(owner.transform, false);
			return go;
		}
	}
}
