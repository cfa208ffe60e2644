/*
 * Wires its Button so that a click asks the parent Help window to show this component's category
 * and its content.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class HelpCategoryBtn : MonoBehaviour {
    public HelpCategory Category;
    public GameObject helpContentItemToShow;

    Button thisButton;

    void Start () {
        thisButton = GetComponent<Button>();
        thisButton.onClick.SetListener(() => GetComponentInParent<Help>().ShowCategory(Category));
	}
	
}
