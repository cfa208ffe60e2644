/*
 * MonoBehaviour exposing a public parameterless Show method with an empty body.
 */
using UnityEngine;

public class ModulesView : MonoBehaviour
{
    public void Show()
    {

    }
}
