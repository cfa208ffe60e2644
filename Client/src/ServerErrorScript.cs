/*
 * Displays a message in a UI text for two seconds, then hides its own object, which starts hidden.
 */
using Engine.Utility.CoroutineManagment;
using System.Collections;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;


public class ServerErrorScript : MonoBehaviour
{
    public UnityEngine.UI.Text txt;
    void Awake()
    {
        gameObject.SetActive(false);
    }


    public void Show(string text)
    {
        // Activation must come before StartCoroutine, because coroutines cannot start on an
        // inactive object.
        gameObject.SetActive(true);
        StartCoroutine(ShowByTime(text));
    }

    IEnumerator ShowByTime(string text)
    {
        txt.text = text;

        yield return new WaitForSeconds(2);

        gameObject.SetActive(false);
    }
}
