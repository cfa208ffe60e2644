/*
 * Only holds a header Text and a content placeholder object; it has no logic.
 */
using UnityEngine;
using UnityEngine.UI;
using Entities;
using SharedLib;

public class PackageItem : MonoBehaviour
{
    public Text headerText;
    public GameObject contentPlaceholder;
}
