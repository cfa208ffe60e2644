// Plain stand-in of the Unity engine, not Unity itself: the frame loop and the text input that stands in
// for touches and clicks (the stand-in's own EngineLoop API).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		const double FrameSeconds = 1.0 / 30.0;

		static int busy;
		static float lastFrameRealTime = -1f;
		static bool quitRequested;
		static bool quitDone;

		/// <summary>True while a frame or a command runs (scene loads then wait for the next frame).</summary>
		internal static bool InsideFrame { get { return busy > 0; } }

		internal static void RequestQuit() { quitRequested = true; }

		/// <summary>
		/// One frame: game time advances by the real time since the last frame (at most Time.maximumDeltaTime);
		/// then Start of new scripts, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame
		/// coroutines and due destroys. A scene load asked for during the frame happens at the start of the next.
		/// </summary>
		public static void RunFrame()
		{
			SceneManager.LoadPending();
			busy++;
			try
			{
				float now = Time.realtimeSinceStartup;
				float delta = lastFrameRealTime < 0f ? (float)FrameSeconds : Mathf.Clamp(now - lastFrameRealTime, 0f, Time.maximumDeltaTime);
				lastFrameRealTime = now;
				Time.Advance(delta);
				RunStarts();
				MonoBehaviour[] current = behaviours.ToArray();
				foreach (MonoBehaviour mb in current)
					if (Ready(mb))
						Send(mb, "FixedUpdate");
				foreach (MonoBehaviour mb in current)
					if (Ready(mb))
						Send(mb, "Update");
				RunCoroutines(false);
				foreach (MonoBehaviour mb in current)
					if (Ready(mb))
						Send(mb, "LateUpdate");
				RunCoroutines(true);
				ProcessDestroys();
			}
			finally
			{
				busy--;
			}
		}

		static bool Ready(MonoBehaviour mb) { return mb.live && mb.started && !mb.destroyed; }

		static void RunStarts()
		{
			for (int round = 0; round < 100; round++)
			{
				MonoBehaviour[] waiting = behaviours.Where(mb => mb.live && !mb.started && !mb.destroyed).ToArray();
				if (waiting.Length == 0)
					return;
				foreach (MonoBehaviour mb in waiting)
				{
					if (mb.live && !mb.started && !mb.destroyed)
					{
						mb.started = true;
						Send(mb, "Start");
					}
				}
			}
		}

		/// <summary>
		/// Reads commands from <paramref name="input"/> on a background thread and runs them here, one per frame,
		/// while frames run about 30 times a second; results go to <paramref name="output"/>. Commands:
		/// <c>click PATH</c>, <c>type PATH TEXT</c>, <c>toggle PATH</c>, <c>tap|press|release PATH</c>,
		/// <c>tapat|pressat|releaseat X Y</c>, <c>show</c>, <c>wait SECONDS</c>, <c>quit</c>.
		/// The end of the input quits (OnApplicationQuit on all scripts, then everything is destroyed).
		/// </summary>
		public static void Run(TextReader input, TextWriter output)
		{
			quitRequested = false;
			quitDone = false;
			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(() =>
			{
				try
				{
					string line;
					while ((line = input.ReadLine()) != null)
						lines.Add(line);
				}
				catch (IOException)
				{
				}
				finally
				{
					lines.CompleteAdding();
				}
			});
			reader.IsBackground = true;
			reader.Name = "EngineLoop input";
			reader.Start();
			Stopwatch clock = Stopwatch.StartNew();
			while (!quitRequested)
			{
				double frameStart = clock.Elapsed.TotalSeconds;
				RunFrame();
				if (quitRequested)
					break;
				if (lines.TryTake(out string command))
				{
					string result = Execute(command);
					if (result.Length > 0)
						output.WriteLine(result);
					output.Flush();
				}
				else if (lines.IsCompleted)
					break;
				double rest = FrameSeconds - (clock.Elapsed.TotalSeconds - frameStart);
				if (rest > 0)
					Thread.Sleep(TimeSpan.FromSeconds(rest));
			}
			Quit();
			output.Flush();
		}

		/// <summary>Runs one input command (see <see cref="Run"/>) and returns what it prints; unknown commands or paths give an "error: ..." line.</summary>
		public static string Execute(string commandLine)
		{
			busy++;
			try
			{
				return RunCommand((commandLine ?? "").Trim());
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return "error: " + e.Message;
			}
			finally
			{
				busy--;
			}
		}

		static string RunCommand(string line)
		{
			if (line.Length == 0)
				return "";
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).TrimStart();
			switch (command.ToLowerInvariant())
			{
				case "show":
					return Show();
				case "wait":
					if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
						return "error: wait needs a number of seconds";
					Wait(seconds);
					return "";
				case "quit":
					Quit();
					return "";
				case "click":
				case "type":
				case "toggle":
					string path = TakePath(ref rest);
					if (path.Length == 0)
						return "error: " + command + " needs a path";
					GameObject target = FindPath(path);
					if (target == null)
						return "error: no active object at '" + path + "'";
					if (InputBlocked())
						return "error: input is blocked (the EventSystem is disabled)";
					if (command == "click")
						return Click(target, path);
					if (command == "type")
						return TypeCommand(target, path, rest);
					return ToggleCommand(target, path);
				case "tap":
				case "press":
				case "release":
				case "tapat":
				case "pressat":
				case "releaseat":
					return PointerCommand(command.ToLowerInvariant(), rest);
				default:
					return "error: unknown command '" + command + "' (click PATH, type PATH TEXT, toggle PATH, tap|press|release PATH, tapat|pressat|releaseat X Y, show, wait SECONDS, quit)";
			}
		}

		static string TakePath(ref string rest)
		{
			string path;
			if (rest.StartsWith("\""))
			{
				int end = rest.IndexOf('"', 1);
				path = end < 0 ? rest.Substring(1) : rest.Substring(1, end - 1);
				rest = end < 0 ? "" : rest.Substring(end + 1);
			}
			else
			{
				int space = rest.IndexOf(' ');
				path = space < 0 ? rest : rest.Substring(0, space);
				rest = space < 0 ? "" : rest.Substring(space + 1);
			}
			if (rest.StartsWith(" "))
				rest = rest.Substring(1);
			return path.Trim('/');
		}

		static void Wait(float seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < seconds && !quitRequested)
			{
				double frameStart = clock.Elapsed.TotalSeconds;
				RunFrame();
				double rest = FrameSeconds - (clock.Elapsed.TotalSeconds - frameStart);
				if (rest > 0)
					Thread.Sleep(TimeSpan.FromSeconds(rest));
			}
		}

		/// <summary>OnApplicationQuit on every script, then every object is destroyed (OnDisable, OnDestroy).</summary>
		static void Quit()
		{
			quitRequested = true;
			if (quitDone)
				return;
			quitDone = true;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy)
					Send(mb, "OnApplicationQuit");
			foreach (GameObject root in Roots())
				DestroyNow(root);
		}

		static bool InputBlocked()
		{
			if (EventSystem.current != null)
				return false;
			return objects.Any(o => !o.destroyed && o.activeInHierarchy && o.GetComponent<EventSystem>() != null);
		}

		// ---- paths and the tree ----

		/// <summary>Active objects of one level with their labels: the name, plus "#N" when active siblings share it.</summary>
		static List<KeyValuePair<string, GameObject>> Label(IEnumerable<GameObject> level)
		{
			List<GameObject> active = level.Where(o => o.activeInHierarchy).ToList();
			Dictionary<string, int> seen = new Dictionary<string, int>();
			List<KeyValuePair<string, GameObject>> result = new List<KeyValuePair<string, GameObject>>();
			foreach (GameObject go in active)
			{
				string label = go.name;
				if (active.Count(o => o.name == go.name) > 1)
				{
					seen.TryGetValue(go.name, out int index);
					seen[go.name] = index + 1;
					label += "#" + index;
				}
				result.Add(new KeyValuePair<string, GameObject>(label, go));
			}
			return result;
		}

		static IEnumerable<GameObject> Children(GameObject go) { return go.transform.children.Select(t => t.gameObject); }

		/// <summary>The active object at a path of names from a root, "a/b/c" ("name#N": the N-th of active siblings so named).</summary>
		internal static GameObject FindPath(string path)
		{
			IEnumerable<GameObject> level = Roots();
			GameObject found = null;
			foreach (string part in path.Split('/'))
			{
				List<KeyValuePair<string, GameObject>> labelled = Label(level);
				found = labelled.Where(p => p.Value.name == part).Select(p => p.Value).FirstOrDefault()
					?? labelled.Where(p => p.Key == part).Select(p => p.Value).FirstOrDefault();
				if (found == null)
					return null;
				level = Children(found);
			}
			return found;
		}

		static string Show()
		{
			StringBuilder text = new StringBuilder();
			AppendTree(text, Roots(), 0);
			return text.ToString().TrimEnd('\n', '\r');
		}

		static void AppendTree(StringBuilder text, IEnumerable<GameObject> level, int depth)
		{
			foreach (KeyValuePair<string, GameObject> p in Label(level))
			{
				text.Append(' ', depth * 2).Append(p.Key).Append(Describe(p.Value)).Append('\n');
				AppendTree(text, Children(p.Value), depth + 1);
			}
		}

		static string Quote(string s) { return "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\""; }

		static string Describe(GameObject go)
		{
			StringBuilder text = new StringBuilder();
			foreach (Component c in go.components)
			{
				string state = null;
				switch (c)
				{
					case Text t when t.enabled:
						state = "Text " + Quote(t.text);
						break;
					case InputField f:
						state = "InputField " + Quote(f.text);
						break;
					case Button b:
						state = "Button";
						break;
					case Toggle t:
						state = "Toggle " + (t.isOn ? "on" : "off");
						break;
					case Slider s:
						state = "Slider " + s.value.ToString(CultureInfo.InvariantCulture);
						break;
					case Dropdown d:
						state = "Dropdown " + d.value;
						break;
				}
				if (state == null)
					continue;
				if (c is Selectable selectable)
					state += selectable.IsInteractable() ? " interactable" : " not interactable";
				text.Append(" [").Append(state).Append(']');
			}
			return text.ToString();
		}

		// ---- input commands ----

		/// <summary>The nearest object from <paramref name="go"/> upwards with an enabled handler of the kind.</summary>
		static GameObject HandlerObject<T>(GameObject go) where T : class, IEventSystemHandler
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (Handlers<T>(t.gameObject).Any())
					return t.gameObject;
			return null;
		}

		static IEnumerable<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
		{
			return go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled);
		}

		static string Click(GameObject target, string path)
		{
			Selectable selectable = target.GetComponent<Selectable>();
			if (selectable != null && !selectable.IsInteractable())
				return "error: '" + path + "' is not interactable";
			GameObject down = HandlerObject<IPointerDownHandler>(target);
			GameObject click = HandlerObject<IPointerClickHandler>(target);
			GameObject up = HandlerObject<IPointerUpHandler>(target);
			if (down == null && click == null && up == null)
				return "error: nothing to click at '" + path + "'";
			PointerEventData data = new PointerEventData(EventSystem.current) { pointerPress = click ?? down ?? up };
			if (down != null)
				foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(down).ToArray())
					h.OnPointerDown(data);
			if (up != null)
				foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(up).ToArray())
					h.OnPointerUp(data);
			if (click != null)
				foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(click).ToArray())
					h.OnPointerClick(data);
			return "";
		}

		static string TypeCommand(GameObject target, string path, string text)
		{
			InputField field = target.GetComponent<InputField>();
			Selectable picker = (Selectable)target.GetComponent<Slider>() ?? target.GetComponent<Dropdown>();
			if (field == null && picker != null && picker.IsInteractable() && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
			{
				// A slider dragged to the number (its release is a tap), a dropdown's option picked by its index.
				if (picker is Slider slider)
					slider.value = number;
				else
					((Dropdown)picker).value = (int)number;
				return "";
			}
			if (field == null)
				return "error: no InputField at '" + path + "'";
			if (!field.IsInteractable())
				return "error: '" + path + "' is not interactable";
			field.text = text;
			field.onEndEdit.Invoke(field.text);
			return "";
		}

		static string ToggleCommand(GameObject target, string path)
		{
			Toggle toggle = target.GetComponent<Toggle>();
			if (toggle == null)
				return "error: no Toggle at '" + path + "'";
			if (!toggle.IsInteractable())
				return "error: '" + path + "' is not interactable";
			toggle.OnPointerClick(new PointerEventData(EventSystem.current) { pointerPress = target });
			return "";
		}
	}
}
