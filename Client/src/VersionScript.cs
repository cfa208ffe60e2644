/*
 * Shows the application's version string in the attached Text on start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VersionScript : MonoBehaviour
{
    void Start () {

        this.GetComponent<Text>().text = Application.version;
    }
}
