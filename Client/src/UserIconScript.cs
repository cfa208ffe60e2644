/*
 * Holds a user icon's text, image and shield references plus an integer Id.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserIconScript : MonoBehaviour
{
    public Text text;
    public Image image;
    public Image shield;

    public int Id { get; set; }
}
