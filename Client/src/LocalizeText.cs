/*
 * Sets the required Text component to UnityUtils.Localize of LocalizationKey on Start; Localize
 * can be called again to refresh it.
 */
using UnityEngine;

[RequireComponent( typeof(UnityEngine.UI.Text) )]
public class LocalizeText : MonoBehaviour
{
    public string LocalizationKey;

    public void Start()
    {
        Localize();
    }

    public void Localize()
    {
        GetComponent<UnityEngine.UI.Text>().text = UnityUtils.Localize(LocalizationKey);
    }
}
