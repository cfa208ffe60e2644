/*
 * Holds the six column buttons that Honours wires to rating sorts.
 */
using UnityEngine.UI;

public class HonoursHeader : UnityEngine.MonoBehaviour {
    public Button bnCommon;
    public Button bnModule;
    public Button bnTech;
    public Button bnShip;
    public Button bnPVE;
    public Button bnPVP;
}
