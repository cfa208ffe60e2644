/*
 * After an update on enable, either opens the help panel for this category or turns the help
 * button orange. Disabling restores the standard colour.
 */
using UnityEngine;

public class ShowHelp : MonoBehaviour {

    public HelpCategory helpCategory;

    private MainCanvas canvas;

    void Awake() {
        canvas = FindObjectOfType<MainCanvas>();
    }

    void OnEnable() {
        this.DoAfterUpdate(() => {
            if (Help.IsMustShowOnOpenWindow(helpCategory)) {
                canvas.help.Show(gameObject, helpCategory, false);
            } else if (Help.IsMustHighlightButton(helpCategory)) {
                canvas.helpBtn.SetBtnImageColor(UnityConstants.OrangeColor);
            }
        });
    }

    public void OnDisable() {
        // Skips the reset when the canvas was not found or has been destroyed.
        if (canvas) {
            canvas.helpBtn.SetBtnImageColor(UnityConstants.StandardBtnColor);
        }
    }

}
