/*
 * Holds a quantity label and an image for one loot entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootItem : MonoBehaviour {
    public Text quantity;
    public Image img;
}
