using UnityEngine;

/// <summary>
/// Base of the scripts that live once in the scene (Map, TutorialManager, CraftBookScript):
/// Instance is that script, found in the scene on first use and forgotten when it is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    public virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
