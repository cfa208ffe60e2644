// Plain stand-in of the Unity engine, not Unity itself. EngineLoop is the stand-in's own class (Unity has
// none by this name): it holds the live objects, sends the script messages, runs coroutines and
// delayed destroys, copies objects for Instantiate, and drives frames (RunFrame) and the text input (Run/Execute).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The stand-in's frame loop (not a Unity API). Call <see cref="RunFrame"/> for one frame, <see cref="Execute"/>
	/// for one input command, or <see cref="Run"/> to read commands while running frames about 30 times a second.
	/// All engine callbacks run on the calling thread.
	/// </summary>
	public static partial class EngineLoop
	{
		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methodCache = new Dictionary<Tuple<Type, string>, MethodInfo>();

		[ThreadStatic] internal static GameObject constructingOwner;

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Live objects in creation order (a copy).</summary>
		internal static GameObject[] AllObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

		internal static GameObject[] Roots() { return objects.Where(o => !o.destroyed && o.transform.parent == null).ToArray(); }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.components.ToArray())
					if (type.IsInstanceOfType(c) && !c.destroyed)
						yield return c;
			}
		}

		internal static Component CreateComponent(GameObject owner, Type type)
		{
			GameObject previous = constructingOwner;
			constructingOwner = owner;
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			finally
			{
				constructingOwner = previous;
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.destroyed)
				throw new InvalidOperationException("The GameObject '" + go.name + "' has been destroyed.");
			if (typeof(Transform).IsAssignableFrom(type))
				return go.transform;
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent: '" + type.Name + "' is not a component that can be added.");
				return null;
			}
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { required.m_Type0, required.m_Type1, required.m_Type2 })
					if (t != null && !t.IsAbstract && go.GetComponent(t) == null)
						AddComponent(go, t);
			Component c = CreateComponent(go, type);
			go.components.Add(c);
			if (c is MonoBehaviour mb)
			{
				behaviours.Add(mb);
				if (go.activeInHierarchy)
					Activate(mb);
			}
			return c;
		}

		// ---- messages and activation ----

		static MethodInfo FindMethod(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			if (methodCache.TryGetValue(key, out MethodInfo method))
				return method;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
				method = t.GetMethod(name, InstanceMembers, null, Type.EmptyTypes, null);
			methodCache[key] = method;
			return method;
		}

		/// <summary>Calls the script's parameterless method of that name, if it has one; exceptions are logged.</summary>
		internal static void Send(MonoBehaviour mb, string message)
		{
			// Only a parameterless method is looked up, and its return value is dropped. So for a
			// Start declared as returning IEnumerator, Invoke only creates the iterator and its
			// body never runs in this stub, while Unity runs such a Start as a coroutine.
			MethodInfo method = FindMethod(mb.GetType(), message);
			if (method == null)
				return;
			try
			{
				method.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.destroyed)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.live = true;
				Send(mb, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (!mb.live)
				return;
			mb.live = false;
			Send(mb, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || mb.destroyed)
				return;
			if (!mb.enabled)
				Deactivate(mb);
			else if (mb.gameObject.activeInHierarchy && !mb.live)
			{
				mb.live = true;
				Send(mb, "OnEnable");
			}
		}

		/// <summary>Sends Awake/OnEnable or OnDisable below <paramref name="go"/> when its active-in-hierarchy state changed.</summary>
		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive)
				return;
			if (now)
				ActivateTree(go);
			else
				DeactivateTree(go);
		}

		static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy)
					return;
				if (c is MonoBehaviour mb)
					Activate(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy)
					ActivateTree(child.gameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					Deactivate(mb);
					StopCoroutines(mb, r => true);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					DeactivateTree(child.gameObject);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs the coroutine to its next yield and notes what it waits for.</summary>
		static void Step(Coroutine c)
		{
			c.lastStepFrame = Time.frameCount;
			c.atEndOfFrame = false;
			c.waitFor = null;
			c.resumeTime = 0f;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					c.done = true;
					return;
				}
				if (c.done)
					return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
						c.done = true;
					continue;
				}
				object yielded = top.Current;
				if (yielded is WaitForSeconds wait)
					c.resumeTime = Time.time + wait.seconds;
				else if (yielded is WaitForEndOfFrame)
					c.atEndOfFrame = true;
				else if (yielded is Coroutine other)
					c.waitFor = other;
				else if (yielded is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (endOfFrame)
				{
					if (c.atEndOfFrame)
						Step(c);
					continue;
				}
				if (c.atEndOfFrame || c.lastStepFrame == Time.frameCount || (c.waitFor != null && !c.waitFor.done) || Time.time < c.resumeTime)
					continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner && which(c))
					c.done = true;
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float due)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, due));
		}

		static void ProcessDestroys()
		{
			while (true)
			{
				KeyValuePair<Object, float>[] due = pendingDestroys.Where(p => Time.time >= p.Value).ToArray();
				if (due.Length == 0)
					return;
				pendingDestroys.RemoveAll(p => due.Contains(p));
				foreach (KeyValuePair<Object, float> p in due)
					DestroyNow(p.Key);
			}
		}

		/// <summary>Destroys at once: OnDisable and OnDestroy on the scripts, then the object compares equal to null.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
				DestroyGameObject(go);
			else if (obj is Transform)
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the GameObject instead.");
			else if (obj is Component c)
				DestroyComponent(c);
			else
				obj.destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = go.Walk(true).ToList();
			foreach (GameObject g in tree)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
					Deactivate(mb);
			foreach (GameObject g in tree)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
					EndBehaviour(mb);
			go.transform.parent?.children.Remove(go.transform);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Deactivate(mb);
				EndBehaviour(mb);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void EndBehaviour(MonoBehaviour mb)
		{
			StopCoroutines(mb, r => true);
			if (mb.awoken && !mb.destroyed)
				Send(mb, "OnDestroy");
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> placement)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				return original.CopyAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.activeSelfValue = false;
			if (parent != null)
				copy.transform.SetParent(parent, false);
			CopyTree(source, copy, map, pairs);
			foreach (KeyValuePair<Component, Component> pair in pairs)
				CopyFields(pair.Key, pair.Value, map, 0);
			if (placement != null)
			{
				copy.transform.position = placement.Item1;
				copy.transform.rotation = placement.Item2;
			}
			else if (parent != null && worldPositionStays)
			{
				copy.transform.position = source.transform.position;
				copy.transform.rotation = source.transform.rotation;
			}
			if (source.activeSelf)
				copy.SetActive(true);
			return original is GameObject ? copy : map[original];
		}

		static void CopyTree(GameObject source, GameObject copy, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			map[source] = copy;
			copy.tag = source.tag;
			copy.layer = source.layer;
			foreach (Component c in source.components)
			{
				if (c.destroyed)
					continue;
				Component target = c is Transform ? copy.transform : CreateComponent(copy, c.GetType());
				if (!(c is Transform))
				{
					copy.components.Add(target);
					if (target is MonoBehaviour mb)
						behaviours.Add(mb);
				}
				map[c] = target;
				pairs.Add(new KeyValuePair<Component, Component>(c, target));
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = new GameObject(child.name);
				childCopy.activeSelfValue = child.gameObject.activeSelf;
				childCopy.transform.SetParent(copy.transform, false);
				CopyTree(child.gameObject, childCopy, map, pairs);
			}
		}

		/// <summary>
		/// Copies the fields Unity would serialize (the stand-in's own: all but [NonSerialized]; scripts': public or
		/// [SerializeField], of a serializable type); the others keep the copy's initial values.
		/// </summary>
		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool own = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(InstanceMembers))
				{
					if (f.IsNotSerialized || (!own && !IsSerialized(f)))
						continue;
					f.SetValue(target, Remap(f.GetValue(source), map, depth));
				}
			}
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			// Any value type passes this check, so a struct field is copied even without
			// [Serializable], which Unity requires of a custom struct. The array and List checks
			// also recurse, so an array of arrays or a List of Lists passes here, though Unity's
			// serializer skips such nested collections.
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			return IsPlainSerializable(t);
		}

		/// <summary>A [Serializable] class of the project or the stand-in (copied by value, as Unity does).</summary>
		internal static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static object Remap(object value, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Events.UnityEventBase e:
					// Listeners added at run time are not copied; the scene's are, on the copy's own objects.
					Events.UnityEventBase events = (Events.UnityEventBase)Activator.CreateInstance(e.GetType(), true);
					foreach (Delegate d in e.persistent)
						events.persistent.Add(d.Target is Object target && map.TryGetValue(target, out Object own) ? Delegate.CreateDelegate(d.GetType(), own, d.Method) : d);
					return events;
				case Array a:
					Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++)
						array.SetValue(Remap(a.GetValue(i), map, depth), i);
					return array;
				case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
					IList newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list)
						newList.Add(Remap(item, map, depth));
					return newList;
			}
			// A plain [Serializable] object nested more than seven levels deep is not copied: the
			// original's instance is shared with the copy. Unity's serializer copies such objects
			// down to ten levels.
			if (depth < 7 && IsPlainSerializable(value.GetType()))
			{
				object copy = Activator.CreateInstance(value.GetType());
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}
	}
}
