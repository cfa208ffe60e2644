/*
 * Unity component holding a fleet icon's image, text and type image, plus a settable integer Id.
 */
using UnityEngine;
using UnityEngine.UI;

public class FleetIconScript : MonoBehaviour
{
    public Image img;
    public Text text;
    public Image fleetType;

    public int Id { get; set; }
}
