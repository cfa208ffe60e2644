using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A row of a chat window's player list; a click opens the window's player tool box for the player.
/// </summary>
public class UIPlayer1 : MonoBehaviour, IPointerClickHandler
{
    public Text nameTxt;

    private UIChatWindow1 window;

    public string PlayerName { get; private set; }

    public void Setup(string playerName, UIChatWindow1 chatWindow)
    {
        PlayerName = playerName;
        window = chatWindow;
        nameTxt.text = playerName;
        SetHighlighted(false);
    }

    public void SetHighlighted(bool isHighlighted)
    {
        nameTxt.color = isHighlighted ? UnityConstants.OrangeColor : Color.white;
    }

    public void OnPointerClick(PointerEventData data)
    {
        window.ActivatePlayersListToolBox(PlayerName);
    }
}
