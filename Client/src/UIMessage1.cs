using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One message row of a chat window (ChatPrefabs1.ChatMessage); a click opens the window's copy
/// tool for it.
/// </summary>
public class UIMessage1 : MonoBehaviour, IPointerClickHandler
{
    public Text timeTxt;
    public Text playerNameTxt;
    public Text messageTxt;

    private UIChatWindow1 window;

    public void Setup(string time, string playerName, string message, UIChatWindow1 chatWindow)
    {
        window = chatWindow;
        timeTxt.text = time;
        playerNameTxt.text = playerName;
        messageTxt.text = message;
    }

    /// <summary>
    /// The message without time and sender, as the copy tool puts it on the clipboard.
    /// </summary>
    public string GetMessageText()
    {
        return messageTxt.text;
    }

    public void OnPointerClick(PointerEventData data)
    {
        window.ActivateCopyToolBox(this);
    }
}
