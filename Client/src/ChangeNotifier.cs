using System;
using System.Collections.Generic;

/// <summary>
/// Tells the windows which entity types changed: each window registers a ChangeChecker for the types
/// it shows and polls it in Update; Notify marks every checker registered for the type.
/// </summary>
public static class ChangeNotifier
{
    static readonly Dictionary<Type, List<ChangeChecker>> listeners = new Dictionary<Type, List<ChangeChecker>>();

    public static void AddListener(ChangeChecker checker, params Type[] types)
    {
        foreach (var type in types)
        {
            List<ChangeChecker> checkers;
            if (!listeners.TryGetValue(type, out checkers))
            {
                checkers = new List<ChangeChecker>();
                listeners.Add(type, checkers);
            }
            if (!checkers.Contains(checker))
            {
                checkers.Add(checker);
            }
        }
    }

    public static void Notify(Type type)
    {
        List<ChangeChecker> checkers;
        if (listeners.TryGetValue(type, out checkers))
        {
            checkers.ForEach(x => x.IsUpdated = true);
        }
    }

    /// <summary>
    /// Unregisters the checker from every type, so a destroyed window is no longer marked.
    /// </summary>
    public static void RemoveListeners(ChangeChecker checker)
    {
        foreach (var checkers in listeners.Values)
        {
            checkers.Remove(checker);
        }
    }
}
