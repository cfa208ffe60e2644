using System;
using System.Globalization;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// UI helpers of the client, called statically and as extension methods.
/// </summary>
public static class UnityUtils
{
    /// <summary>
    /// Text of a localization key in the current language. A key with no entry (server messages are
    /// passed as keys too) is returned as it is.
    /// </summary>
    public static string Localize(this string key)
    {
        LocalizationValues values;
        if (key == null || !IUMobileApp.localization.TryGetValue(key, out values))
        {
            return key;
        }

        switch (IUMobileApp.language)
        {
            case Entities.Langs.Russian:
                return values.Russian;
            case Entities.Langs.German:
                return values.Deutsch;
            default:
                return values.English;
        }
    }

    /// <summary>
    /// The value followed by the localized name of its unit, e.g. "15 min.".
    /// </summary>
    public static string GetUnitsPrefix(UnitsType type, long value)
    {
        return value + " " + type.ToString().Localize();
    }

    /// <summary>
    /// Replaces the listeners of the event with the one given, so a reused control keeps one handler.
    /// </summary>
    public static void SetListener(this UnityEvent ev, UnityAction call)
    {
        ev.RemoveAllListeners();
        ev.AddListener(call);
    }

    public static void ExitApp()
    {
        Application.Quit();
    }

    /// <summary>
    /// Replaces the listeners of a Toggle, Slider, Dropdown or InputField event with the one given.
    /// </summary>
    public static void SetListener<T>(this UnityEvent<T> ev, UnityAction<T> call)
    {
        ev.RemoveAllListeners();
        ev.AddListener(call);
    }

    /// <summary>
    /// Compact form of a number for labels: up to one decimal, thousands as K, millions as M and
    /// billions as B, cut down rather than rounded up (1999 gives "1.9K").
    /// </summary>
    public static string NumToShortStr(this double value)
    {
        double abs = Math.Abs(value);
        if (abs >= 1e9)
        {
            return ShortFraction(value / 1e9) + "B";
        }
        if (abs >= 1e6)
        {
            return ShortFraction(value / 1e6) + "M";
        }
        if (abs >= 1e3)
        {
            return ShortFraction(value / 1e3) + "K";
        }
        return value.ToString("0.#", CultureInfo.InvariantCulture);
    }

    public static string NumToShortStr(this float value)
    {
        return NumToShortStr((double)value);
    }

    public static string NumToShortStr(this long value)
    {
        return NumToShortStr((double)value);
    }

    public static string NumToShortStr(this int value)
    {
        return NumToShortStr((double)value);
    }

    static string ShortFraction(double value)
    {
        return (Math.Truncate(value * 10) / 10).ToString("0.#", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Countdown text of the time left; a time already past reads as zero.
    /// </summary>
    public static string GetTimeLeftString(this TimeSpan time)
    {
        return GetTimeLeftString(time.TotalSeconds);
    }

    public static string GetTimeLeftString(this double seconds)
    {
        return Extension.ConvertSecToTimeStr(Math.Max(0, seconds));
    }

    public static string GetTimeLeftString(this long seconds)
    {
        return GetTimeLeftString((double)seconds);
    }

    /// <summary>
    /// The text in rich-text colour tags, e.g. "&lt;color=#FF3737FF&gt;text&lt;/color&gt;".
    /// </summary>
    public static string AddColorToText(this string text, Color color)
    {
        return "<color=#" + ColorUtility.ToHtmlStringRGBA(color) + ">" + text + "</color>";
    }

    public static string GetDescription(Bonus bonus, double value)
    {
        return GetDescription(bonus, value, null);
    }

    /// <summary>
    /// Localized bonus name (key "Bonus." and the bonus type) with its value and, when given, the
    /// date and time it expires.
    /// </summary>
    public static string GetDescription(Bonus bonus, double value, DateTime? expirationDate)
    {
        var text = ("Bonus." + bonus.Type).Localize() + ": +" + value.NumToShortStr();
        if (expirationDate.HasValue)
        {
            var localTime = expirationDate.Value.FromDbTime();
            text += " (" + "Bonus.ExpirationDate".Localize() + " " + expirationDate.Value.GetDateInPrintableFormat()
                + string.Format(" {0}:{1}", localTime.Hour.ToString("00"), localTime.Minute.ToString("00")) + ")";
        }
        return text;
    }

    /// <summary>
    /// Fills the ComponentItem rows under content with what an action costs: each resource row gets
    /// the required amount and the user's stock, is hidden when nothing is required, and shows
    /// whether the user has enough; the technology row names reqTech (hidden without one).
    /// Modules and technologies (isShip false) need reqTech researched above level, the level of the
    /// module or technology itself (-1 when not built or not researched); ships (isShip true) need it
    /// researched at all. Every row's buy button calls onBuyClick.
    /// </summary>
    public static void PrintComponents(GameObject content, int level, long darkMatter, long silver, long alloys, long electronics, long helium,
        Technology reqTech, UserResearchedTechnology reqUrt, Action<ComponentItem> onBuyClick, bool isShip = false)
    {
        var user = IUMobileApp.User;
        foreach (var item in content.GetComponentsInChildren<ComponentItem>(true))
        {
            item.buyAction = onBuyClick;
            switch (item.componentType)
            {
                case ComponentType.DarkMatter:
                    PrintResource(item, darkMatter, user.DarkMatter);
                    break;
                case ComponentType.Silver:
                    PrintResource(item, silver, user.Silver);
                    break;
                case ComponentType.Alloys:
                    PrintResource(item, alloys, user.Alloys);
                    break;
                case ComponentType.Electronics:
                    PrintResource(item, electronics, user.Electronics);
                    break;
                case ComponentType.Heluim:
                    PrintResource(item, helium, user.Helium);
                    break;
                case ComponentType.Technology:
                    item.gameObject.SetActive(reqTech != null);
                    if (reqTech == null)
                    {
                        break;
                    }
                    int userLevel = reqUrt == null ? -1 : reqUrt.GetTechTrueLevel();
                    bool isEnough = isShip ? reqUrt != null : userLevel > level;
                    item.id = reqTech.Id;
                    item.componentImg.sprite = Resources.Load<Sprite>("TechImages/" + reqTech.Name);
                    item.requiredTxt.text = reqTech.Name.Localize();
                    item.warehouseTxt.text = userLevel < 0 ? "-" : userLevel.ToString();
                    MarkComponent(item, isEnough);
                    break;
            }
        }
    }

    static void PrintResource(ComponentItem item, long required, double stock)
    {
        item.gameObject.SetActive(required > 0);
        item.requiredTxt.text = required.NumToShortStr();
        item.warehouseTxt.text = stock.NumToShortStr();
        MarkComponent(item, stock >= required);
    }

    /// <summary>
    /// What the user lacks is shown in red; the check mark shows what they have.
    /// </summary>
    static void MarkComponent(ComponentItem item, bool isEnough)
    {
        if (!isEnough)
        {
            item.requiredTxt.text = item.requiredTxt.text.AddColorToText(UnityConstants.RedIconColor);
        }
        item.checkedImg.gameObject.SetActive(isEnough);
    }

    /// <summary>
    /// True while the mouse or any touch is over a UI element, so clicks through windows are not
    /// taken as clicks on the map or the station.
    /// </summary>
    public static bool IsCursorOrTouchUnderUI()
    {
        var eventSystem = EventSystem.current;
        if (eventSystem == null)
        {
            return false;
        }
        if (eventSystem.IsPointerOverGameObject())
        {
            return true;
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (eventSystem.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A press and release still count as a click rather than a drag while the pointer travels no
    /// more than SharedConstants.OneClickPositionThreadsholdPixisl pixels at 96 dpi.
    /// </summary>
    public static bool IsOnPointerDownPosition(Vector3 pointerDownPosition)
    {
        return Vector3.Distance(Input.mousePosition, pointerDownPosition) <= SharedConstants.OneClickPositionThreadsholdPixisl * GetScreenDPI() / 96f;
    }

    public static bool IsMobile(RuntimePlatform platform)
    {
        return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
    }

    /// <summary>
    /// Screen.dpi, or 96 where the device does not tell it.
    /// </summary>
    public static float GetScreenDPI()
    {
        return Screen.dpi > 0 ? Screen.dpi : 96f;
    }

    /// <summary>
    /// Sets the bar inside progressBar to percent (0-100) of its width, never wider than it.
    /// </summary>
    public static void SetProgressBarPercentage(double percent, RectTransform progressBar, LayoutElement bar)
    {
        var width = progressBar.rect.width;
        var value = width * (float)percent * 0.01f;
        bar.minWidth = value > width ? width : value;
    }

    /// <summary>
    /// Creates a line of the given thickness and colour under parent between two UI world points (a
    /// RawImage, so it can carry a scrolling path material) and returns its RectTransform.
    /// </summary>
    public static RectTransform DrawUILine(GameObject parent, Vector3 from, Vector3 to, float width, Color color, Material material = null)
    {
        var go = new GameObject("Line", typeof(RectTransform), typeof(RawImage));
        var line = (RectTransform)go.transform;
        line.SetParent(parent.transform, false);
        line.sizeDelta = new Vector2(0, width);
        var image = go.GetComponent<RawImage>();
        image.material = material;
        image.color = color;
        line.SetLinePos(from, to);
        return line;
    }

    /// <summary>
    /// Moves a line made by DrawUILine to new end points; its thickness stays.
    /// </summary>
    public static void SetLinePos(this RectTransform line, Vector3 from, Vector3 to)
    {
        var delta = to - from;
        var scale = line.parent == null ? 1f : line.parent.lossyScale.x;
        line.position = (from + to) / 2f;
        line.sizeDelta = new Vector2(new Vector2(delta.x, delta.y).magnitude / (scale == 0 ? 1f : scale), line.sizeDelta.y);
        line.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg);
    }

    public static void SetLineColor(this RectTransform line, Color color)
    {
        line.GetComponent<Graphic>().color = color;
    }

    /// <summary>
    /// Creates a child of parent holding a two-point LineRenderer from one world point to another.
    /// </summary>
    public static LineRenderer Create3DLineRendererLine(Vector3 from, Vector3 to, Transform parent)
    {
        var go = new GameObject("Line");
        go.transform.SetParent(parent, false);
        var lr = go.AddComponent<LineRenderer>();
        lr.useWorldSpace = true;
        lr.positionCount = 2;
        lr.SetPosition(0, from);
        lr.SetPosition(1, to);
        return lr;
    }
}
