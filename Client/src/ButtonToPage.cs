/*
 * Serializable pair of a Button and a GameObject page, with no behaviour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable()]
public class ButtonToPage
{
    public Button button;
    public GameObject page;
}
