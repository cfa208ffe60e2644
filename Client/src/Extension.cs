using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Entities;
using OpenTK;
using SharedLib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Extension methods of the client.
/// </summary>
public static class Extension
{
    /// <summary>
    /// Colour of a six-digit hex RGB string such as "69C06C", with alpha 1.
    /// </summary>
    public static Color ParseColor(this string hexRgb)
    {
        int rgb = int.Parse(hexRgb, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
    }

    /// <summary>
    /// Instantiates prefab as a child of parent, keeping the prefab's local position, rotation and
    /// scale, and returns the copy.
    /// </summary>
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        return UnityEngine.Object.Instantiate(prefab, parent.transform, false);
    }

    /// <summary>
    /// Instantiates the prefab's GameObject as a child of parent and returns the copy's component.
    /// </summary>
    public static T AddChild<T>(this GameObject parent, T prefab) where T : Component
    {
        return UnityEngine.Object.Instantiate(prefab, parent.transform, false);
    }

    /// <summary>
    /// Destroys every child of the GameObject and keeps the GameObject itself.
    /// </summary>
    public static void DeleteChildrenOnly(this GameObject parent)
    {
        var children = new List<GameObject>();
        foreach (Transform child in parent.transform)
        {
            children.Add(child.gameObject);
        }
        children.ForEach(UnityEngine.Object.Destroy);
    }

    /// <summary>
    /// Duration text: "hh:mm:ss", with the days in front when there are any ("2d 03:04:05").
    /// Parts of a second count as a whole second.
    /// </summary>
    public static string ConvertSecToTimeStr(this double seconds)
    {
        var time = TimeSpan.FromSeconds(Math.Ceiling(seconds));
        var text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
        return time.Days > 0 ? time.Days + "d " + text : text;
    }

    public static string ConvertSecToTimeStr(this int seconds)
    {
        return ConvertSecToTimeStr((double)seconds);
    }

    /// <summary>
    /// Runs the action once at the end of the current frame, after layout, so sizes and positions
    /// are current.
    /// </summary>
    public static void DoAfterUpdate(this MonoBehaviour mb, Action action)
    {
        mb.StartCoroutine(RunAtEndOfFrame(action));
    }

    static IEnumerator RunAtEndOfFrame(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }

    /// <summary>
    /// Date of a server (db) time in local time: "dd.MM.yyyy", or "dd.MM" in the short form.
    /// </summary>
    public static string GetDateInPrintableFormat(this DateTime date, bool isShortForm = false)
    {
        return date.FromDbTime().ToString(isShortForm ? "dd.MM" : "dd.MM.yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Colour of the button's background image.
    /// </summary>
    public static void SetBtnImageColor(this Button button, Color color)
    {
        button.image.color = color;
    }

    /// <summary>
    /// Colour of the button in its normal (not pressed, not highlighted) state.
    /// </summary>
    public static void SetNormalColor(this Button button, Color color)
    {
        var colors = button.colors;
        colors.normalColor = color;
        button.colors = colors;
    }

    /// <summary>
    /// Adds a handler for the pointer event to the GameObject's EventTrigger (added when missing);
    /// handlers added before stay.
    /// </summary>
    public static void SetEvent<T>(this GameObject go, EventTriggerType type, Action<T> action) where T : BaseEventData
    {
        var trigger = go.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = go.AddComponent<EventTrigger>();
        }
        var entry = new EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener(data => action((T)data));
        trigger.triggers.Add(entry);
    }

    public static void SetEvent(this GameObject go, EventTriggerType type, Action<PointerEventData> action)
    {
        go.SetEvent<PointerEventData>(type, action);
    }

    /// <summary>
    /// Puts the GameObject under parent, keeping its local position, rotation and scale.
    /// </summary>
    public static void SetParent(this GameObject go, GameObject parent)
    {
        go.transform.SetParent(parent.transform, false);
    }

    static readonly Dictionary<int, string> intStrings = new Dictionary<int, string>();
    static readonly Dictionary<long, string> longStrings = new Dictionary<long, string>();
    static readonly Dictionary<double, string> doubleStrings = new Dictionary<double, string>();

    /// <summary>
    /// ToString kept per value, so labels redrawn every frame do not allocate a new string.
    /// </summary>
    public static string ToStrCached(this int value)
    {
        return ToStrCached(intStrings, value);
    }

    public static string ToStrCached(this long value)
    {
        return ToStrCached(longStrings, value);
    }

    public static string ToStrCached(this double value)
    {
        return ToStrCached(doubleStrings, value);
    }

    static string ToStrCached<T>(Dictionary<T, string> strings, T value)
    {
        string text;
        if (!strings.TryGetValue(value, out text))
        {
            text = value.ToString();
            strings.Add(value, text);
        }
        return text;
    }

    /// <summary>
    /// The serializable vector of the battle data as a Unity vector.
    /// </summary>
    public static Vector3 ToVector3(this SVector3 v)
    {
        return new Vector3(v.X, v.Y, v.Z);
    }

    /// <summary>
    /// Calculator.IsUserFromOneAlliance called on the user.
    /// </summary>
    public static bool IsUserFromOneAlliance(this User user, User other)
    {
        return Calculator.IsUserFromOneAlliance(user, other);
    }
}
