/*
 * Asks the linked card selector to show itself each time this object is enabled.
 */
using UnityEngine;

public class Cards : MonoBehaviour {
    public CardSelector cardSelector;

    private void OnEnable() {
        cardSelector.Show(null, BoosterCallerType.None, true, false);
    }
}
