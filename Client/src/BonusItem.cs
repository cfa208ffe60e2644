/*
 * Unity component exposing one UI Text, descTxt, for other scripts to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusItem : MonoBehaviour
{
    public Text descTxt;
}
