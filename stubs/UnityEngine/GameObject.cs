// Plain stand-in of the Unity engine, not Unity itself: GameObject (components, activation, Find),
// Transform (hierarchy and position/rotation/scale) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A named object in the scene holding components; every GameObject has a transform.
	/// </summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal readonly Transform transformComponent;
		[NonSerialized] internal bool activeSelfValue = true;
		[NonSerialized] internal bool dontDestroyOnLoad;
		/// <summary>A prefab held outside the scene: active itself, never active in the hierarchy.</summary>
		[NonSerialized] internal bool isAsset;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			// Every object carries a RectTransform: the client's objects are UI objects and scenes are not written.
			transformComponent = (Transform)EngineLoop.CreateComponent(this, typeof(RectTransform));
			components.Add(transformComponent);
			EngineLoop.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfValue || isAsset || destroyed)
					return false;
				Transform parent = transformComponent.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		/// <summary>Activates or deactivates the object; scripts below get Awake/OnEnable or OnDisable as the hierarchy changes.</summary>
		public void SetActive(bool value)
		{
			if (activeSelfValue == value || destroyed)
				return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			EngineLoop.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the component (and those its [RequireComponent] names); Awake and OnEnable follow at once when the object is active.</summary>
		public Component AddComponent(Type componentType) { return EngineLoop.AddComponent(this, componentType); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					result.Add(t);
			return result.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject go in Walk(includeInactive))
			{
				T found = go.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> result = new List<T>();
			foreach (GameObject go in Walk(includeInactive))
				result.AddRange(go.GetComponents<T>());
			return result.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transformComponent; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		/// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
		internal IEnumerable<GameObject> Walk(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				yield break;
			yield return this;
			foreach (Transform child in transformComponent.children.ToArray())
				foreach (GameObject go in child.gameObject.Walk(includeInactive))
					yield return go;
		}

		/// <summary>An active object by name, or by a path of names from a root ("a/b/c").</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in EngineLoop.Roots())
				{
					if (root.name != parts[0] || !root.activeInHierarchy)
						continue;
					Transform found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
					if (found != null && found.gameObject.activeInHierarchy)
						return found.gameObject;
				}
				return null;
			}
			foreach (GameObject go in EngineLoop.AllObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.AllObjects())
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}

	/// <summary>
	/// Place of an object in the hierarchy and in space (local values relative to the parent).
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		Vector3 localPositionValue = Vector3.zero;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		protected Transform() { }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Moves this object under <paramref name="parent"/> (null: to the root), as last child.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentTransform && parent != null)
				return;
			for (Transform t = parent; t != null; t = t.parentTransform)
			{
				if (t == this)
				{
					Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
					return;
				}
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
			EngineLoop.ActiveChanged(gameObject, was);
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		/// <summary>
		/// Root objects always report sibling index 0 in this stub. In Unity, root objects keep an
		/// order among the scene's roots, and GetSiblingIndex gives their place in it.
		/// </summary>
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			// A root object is left where it is here. In Unity, SetSiblingIndex on a root object
			// moves it among the scene's roots.
			if (parentTransform == null)
				return;
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		/// <summary>A descendant by name or by a path of child names ("a/b"), inactive ones included.</summary>
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part && !child.destroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		/// <summary>Children by index, as Unity does: changes to the list while iterating skip or repeat nothing fatal.</summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++)
				yield return children[i];
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 TransformPoint(Vector3 position) { return this.position + rotation * Vector3.Scale(lossyScale, position); }

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (position - this.position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
				localRotation = localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			else
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(direction);
		}
	}

	/// <summary>
	/// Transform of a UI object: a rectangle of <c>sizeDelta</c> (plus the stretched part of the parent's
	/// rectangle between the anchors) around the pivot; anchoredPosition is the local x/y position.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
		Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
		Vector2 pivotValue = new Vector2(0.5f, 0.5f);
		Vector2 sizeDeltaValue = new Vector2(100f, 100f);

		public Vector2 anchorMin { get { return anchorMinValue; } set { anchorMinValue = value; } }
		public Vector2 anchorMax { get { return anchorMaxValue; } set { anchorMaxValue = value; } }
		public Vector2 pivot { get { return pivotValue; } set { pivotValue = value; } }
		public Vector2 sizeDelta { get { return sizeDeltaValue; } set { sizeDeltaValue = value; } }

		/// <summary>
		/// In this stub anchoredPosition is just the x and y of localPosition, whatever the anchors
		/// or the parent's pivot. In Unity it is measured from the anchor reference point, so the
		/// two agree only when that point falls on the parent's pivot.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		Vector2 ParentSize()
		{
			RectTransform p = parent as RectTransform;
			return p != null ? p.rect.size : new Vector2(Screen.width, Screen.height);
		}

		public Rect rect
		{
			get
			{
				Vector2 stretch = Vector2.Scale(ParentSize(), anchorMax - anchorMin);
				Vector2 size = stretch + sizeDelta;
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
