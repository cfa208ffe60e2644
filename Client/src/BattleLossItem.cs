/*
 * Holds the UI references that one row of a battle-loss list fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleLossItem : MonoBehaviour {
    public Text nameTxt, lostTxt, survivedTxt;
    public Image img;
}
