// Plain stand-in of the Unity engine, not Unity itself: the pointer commands of the text input (tap, press,
// release and their "at" forms), a mouse's left button put on a UI object, a 3D object or a screen point
// (the stand-in's own EngineLoop API).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		/// <summary>The UI press in progress: its pointerPress gets the release.</summary>
		static PointerEventData pressEvent;

		/// <summary>
		/// <c>tap|press|release PATH</c>: the pointer on a UI object (one without colliders that is under a
		/// canvas, is a UI component or has a pointer handler on it or above: the middle of its rectangle, with
		/// the UI events as Unity's EventSystem sends them) or on a 3D object (see <see cref="ViewScreenPoint"/>);
		/// <c>tapat|pressat|releaseat X Y</c>: on a screen point in pixels from the bottom left, not over the UI.
		/// A tap is a press, one frame and a release.
		/// </summary>
		static string PointerCommand(string command, string rest)
		{
			Vector3 screen;
			GameObject ui = null;
			if (command.EndsWith("at"))
			{
				command = command.Substring(0, command.Length - 2);
				string[] xy = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
					|| !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
					return "error: " + command + "at needs a screen point X Y";
				screen = new Vector3(x, y, 0f);
			}
			else
			{
				string path = TakePath(ref rest);
				if (path.Length == 0)
					return "error: " + command + " needs a path";
				GameObject target = FindPath(path);
				if (target == null)
					return "error: no active object at '" + path + "'";
				Canvas canvas = RootCanvas(target);
				if (target.GetComponentInChildren<Collider>() == null
					&& (canvas != null || target.GetComponent<UIBehaviour>() != null || HandlerObject<IEventSystemHandler>(target) != null))
				{
					if (InputBlocked())
						return "error: input is blocked (the EventSystem is disabled)";
					ui = target;
					RectTransform rt = (RectTransform)target.transform;
					Rect r = rt.rect;
					Vector3 middle = rt.TransformPoint(new Vector3(r.x + r.width / 2f, r.y + r.height / 2f, 0f));
					screen = RectTransformUtility.WorldToScreenPoint(canvas == null ? null : canvas.worldCamera, middle);
				}
				else if (!ViewScreenPoint(target, out screen))
					return "error: '" + path + "' is in no camera's view";
			}
			if (command != "release" && Input.GetMouseButton(0))
				return "error: the pointer is pressed already (release it first)";
			if (command == "release" && !Input.GetMouseButton(0))
				return "error: the pointer is not pressed";
			if (command != "release")
				Press(screen, ui);
			if (command != "press")
				Release(screen, ui);
			return "";
		}

		/// <summary>The outermost canvas above the object (its camera places the UI), or null.</summary>
		static Canvas RootCanvas(GameObject go)
		{
			Canvas root = null;
			for (Transform t = go.transform; t != null; t = t.parent)
				root = t.GetComponent<Canvas>() ?? root;
			return root;
		}

		/// <summary>
		/// The screen point of a 3D object's middle (its collider's, else its position) seen by the first
		/// enabled camera whose ray there hits the object's collider, else by the first that has it on screen
		/// in front of it; cameras of canvases come last.
		/// </summary>
		static bool ViewScreenPoint(GameObject target, out Vector3 screen)
		{
			Collider collider = target.GetComponentInChildren<Collider>();
			Vector3 middle = collider != null ? collider.Centre : target.transform.position;
			Camera[] canvasCameras = FindObjects(typeof(Canvas)).Select(c => ((Canvas)c).worldCamera).ToArray();
			bool seen = false;
			screen = Vector3.zero;
			foreach (Camera cam in FindObjects(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).OrderBy(c => canvasCameras.Contains(c)))
			{
				Vector3 p = cam.WorldToScreenPoint(middle);
				if (p.z < cam.nearClipPlane || p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height)
					continue;
				p.z = 0f;
				if (Physics.Raycast(cam.ScreenPointToRay(p), out RaycastHit hit) && IsUnder(hit.collider.transform, target.transform))
				{
					screen = p;
					return true;
				}
				if (!seen)
					screen = p;
				seen = true;
			}
			return seen;
		}

		static bool IsUnder(Transform t, Transform ancestor)
		{
			for (; t != null; t = t.parent)
				if (t == ancestor)
					return true;
			return false;
		}

		/// <summary>On a UI object: pointer down to the nearest handler upwards, which (or else the click handler) is the pressed object.</summary>
		static void Press(Vector3 screen, GameObject ui)
		{
			Input.Press(screen, ui != null);
			pressEvent = null;
			if (ui == null)
				return;
			GameObject down = HandlerObject<IPointerDownHandler>(ui);
			pressEvent = new PointerEventData(EventSystem.current) { pointerPress = down ?? HandlerObject<IPointerClickHandler>(ui) };
			if (down != null)
				foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(down).ToArray())
					h.OnPointerDown(pressEvent);
		}

		/// <summary>
		/// Pointer up to the pressed UI object, then a click when released over the same click handler. A frame
		/// runs first if none has seen the press yet.
		/// </summary>
		static void Release(Vector3 screen, GameObject ui)
		{
			if (Input.PressUnseen)
				RunFrame();
			Input.Release(screen, ui != null);
			PointerEventData data = pressEvent;
			pressEvent = null;
			if (data == null || data.pointerPress == null)
				return;
			GameObject pressed = data.pointerPress;
			foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(pressed).ToArray())
				h.OnPointerUp(data);
			if (ui != null && HandlerObject<IPointerClickHandler>(ui) == pressed)
				foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(pressed).ToArray())
					h.OnPointerClick(data);
		}
	}
}
