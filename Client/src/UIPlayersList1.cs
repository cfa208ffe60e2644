using System.Collections.Generic;
using Chat;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player list of a chat window: private rooms list the players by name (rows made from
/// ChatPrefabs1.PlayerlistUser under playersContent), other rooms show only how many are online.
/// </summary>
public class UIPlayersList1 : MonoBehaviour
{
    public GameObject playersContent;
    public Text usersCountTxt;
    /// <summary>
    /// The window the list is part of (its prefab's reference): a private room's window is off while
    /// its users arrive, where GetComponentInParent would find none.
    /// </summary>
    public UIChatWindow1 chatWindow;

    private List<UIPlayer1> players = new List<UIPlayer1>();
    private int usersCount;

    /// <summary>
    /// Empties the list and the count for a new room.
    /// </summary>
    public void Setup()
    {
        playersContent.DeleteChildrenOnly();
        players.Clear();
        LoadPlayersCount(0);
    }

    public void AddUsersCount()
    {
        LoadPlayersCount(usersCount + 1);
    }

    /// <summary>
    /// The count does not go below zero.
    /// </summary>
    public void RemoveUsersCount()
    {
        LoadPlayersCount(usersCount > 0 ? usersCount - 1 : 0);
    }

    public void LoadPlayersCount(int count)
    {
        usersCount = count;
        usersCountTxt.text = count.ToString();
    }

    /// <summary>
    /// A player already listed is not added twice.
    /// </summary>
    public void AddStaticPlayerInList(string playerName)
    {
        if (players.Exists(x => x.PlayerName == playerName))
        {
            return;
        }
        var player = playersContent.AddChild(chatWindow.chatPrefabs.PlayerlistUser);
        player.gameObject.SetActive(true);
        player.Setup(playerName, chatWindow);
        players.Add(player);
        LoadPlayersCount(players.Count);
    }

    public void RemovePlayerFromList(string playerName)
    {
        var player = players.Find(x => x.PlayerName == playerName);
        if (player == null)
        {
            return;
        }
        players.Remove(player);
        Destroy(player.gameObject);
        LoadPlayersCount(players.Count);
    }

    /// <summary>
    /// Replaces the list with the players the server sent.
    /// </summary>
    public void LoadPlayersList(ChatUser[] playersList)
    {
        Setup();
        foreach (var user in playersList)
        {
            AddStaticPlayerInList(user.name);
        }
    }

    /// <summary>
    /// Highlights the player who wrote last; a player not in the list changes nothing.
    /// </summary>
    public void SetActivePlayer(string playerName)
    {
        if (!players.Exists(x => x.PlayerName == playerName))
        {
            return;
        }
        players.ForEach(x => x.SetHighlighted(x.PlayerName == playerName));
    }
}
