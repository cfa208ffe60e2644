/*
 * Shows a popup beside the pointer for one chat message, which the copy button puts on the
 * clipboard. Any press on the popup closes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//Окно копирования сообщения
public class UICopyTool1 : MonoBehaviour, IPointerDownHandler {
    private UIMessage1 currentMessage; //Окно сообщения
    private RectTransform content; //Content окна

    // Use this for initialization
    private void Awake() {
        // The first child is the panel that gets positioned; the root stays in place as the click
        // catcher.
        content = transform.GetChild(0).transform as RectTransform;
    }

    //Активируем панель
    public void ActivateToolbox(UIMessage1 message) {
        currentMessage = message;
        gameObject.SetActive(true);
        SetContentPos();
    }

    //Деактивируем панель
    public void DeactivateToolBox() {
        currentMessage = null;
        gameObject.SetActive(false);
    }

    public void OnPointerDown(PointerEventData data) {
        DeactivateToolBox();
    }

    public void OnCopyButton() {
        // Returns when no message is set or it was destroyed.
        if (!currentMessage) {
            return;
        }
        TextEditor textEditor = new TextEditor();
        textEditor.text = currentMessage.GetMessageText();
        textEditor.SelectAll();
        textEditor.Copy();
        DeactivateToolBox();
    }

    //Располагаем панель в точке клика
    private void SetContentPos() {
        // Pointer pixels are used directly as the anchored position, offset by (24, -12): a click
        // at (100, 200) places it at (124, 188). Making it the last sibling draws it above its
        // siblings.
        content.anchoredPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y) + new Vector2(24, -12);
        transform.SetAsLastSibling();
    }
}
