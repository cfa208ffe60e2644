/*
 * The list of joined channels and the window-to-tab map are kept in step: CreateNewChannel adds a
 * window, its tab and its channel entry, and DestroyChannel removes all three. Server events look
 * up the channel by name or by private id and pass the data to its window; an event for a channel
 * not in the list is dropped. Requests go straight to ChatClient1. At most one window is active,
 * and only its tab has the active colour.
 */
using System.Collections.Generic;
using Chat;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a chat window and a tab for each joined channel (public ones by name, private ones by id),
/// routes the server's chat events to the window of their channel and sends the windows' requests
/// through ChatClient1. Windows are children of this object, tabs children of ChatClient1.ChatTabs.
/// </summary>
public class UIChatPanel1 : MonoBehaviour
{
    public ChatPrefabs1 chatPrefabs;

    /// <summary>
    /// Channels in join order; channels[0] is the window shown when the shown one is destroyed.
    /// </summary>
    private List<ChatChannel1> channels = new List<ChatChannel1>();
    /// <summary>
    /// Each window has one tab here; ShowWindow walks this map to switch both the windows and the
    /// tab colours.
    /// </summary>
    private Dictionary<UIChatWindow1, Button> tabs = new Dictionary<UIChatWindow1, Button>();

    /// <summary>
    /// Read through chatPrefabs on every use, so chatPrefabs must be set before any channel or
    /// request call.
    /// </summary>
    private ChatClient1 ChatClient
    {
        get { return chatPrefabs.ChatClient; }
    }

    #region Channels
    /// <summary>
    /// userGroup is the local user's group in the room; the window does not show it.
    /// </summary>
    public void CreateNewChannel(string channelName, RoomType roomType, Group userGroup)
    {
        // The tab title is the localized name, and a name with no entry shows as it is; Setup gets
        // the raw name, which the server events are matched against.
        var window = CreateWindow(channelName.Localize());
        window.Setup(channelName, roomType);
        channels.Add(new ChatChannel1(channelName, window));
    }

    public void CreateNewChannel(int privateChannelID)
    {
        var window = CreateWindow("Chat.Private".Localize());
        window.Setup(privateChannelID);
        channels.Add(new ChatChannel1(privateChannelID, window));
    }

    public void DestroyChannel(string channelName)
    {
        DestroyChannel(FindChannel(channelName));
    }

    public void DestroyChannel(int privateChannelID)
    {
        DestroyChannel(FindChannel(privateChannelID));
    }

    /// <summary>
    /// The first channel's window is shown; later ones wait behind their tabs.
    /// </summary>
    private UIChatWindow1 CreateWindow(string title)
    {
        // The window gets chatPrefabs here, before its Setup runs in the caller, so its player
        // list can already build rows from the prefabs.
        var window = gameObject.AddChild(chatPrefabs.ChatWindow);
        window.chatPrefabs = chatPrefabs;

        var tab = ChatClient.ChatTabs.AddChild(chatPrefabs.ChatTab);
        tab.GetComponentInChildren<Text>().text = title;
        // The lambda captures this window, so the tab always brings up its own window.
        tab.onClick.SetListener(() => ShowWindow(window));
        tabs.Add(window, tab);

        // The caller adds the channel only after this returns, so a count of 0 means this is the
        // first channel.
        if (channels.Count == 0)
        {
            ShowWindow(window);
        }
        else
        {
            // Later windows start hidden with a standard-coloured tab, and the window already
            // shown stays in front.
            window.gameObject.SetActive(false);
            tab.SetBtnImageColor(UnityConstants.StandardBtnColor);
        }
        return window;
    }

    private void ShowWindow(UIChatWindow1 window)
    {
        foreach (var pair in tabs)
        {
            // With windows A, B and C and B clicked, only B is activated and given the active
            // colour; A and C are hidden and set to standard.
            bool isActive = pair.Key == window;
            pair.Key.gameObject.SetActive(isActive);
            pair.Value.SetBtnImageColor(isActive ? UnityConstants.ActiveMenuBtnColor : UnityConstants.StandardBtnColor);
        }
    }

    /// <summary>
    /// A channel that is not open is ignored. When the shown window goes, the first remaining one
    /// is shown.
    /// </summary>
    private void DestroyChannel(ChatChannel1 channel)
    {
        if (channel == null)
        {
            return;
        }
        var window = channel.ChatWindow;
        // Read before anything is destroyed, because it decides below whether another window must
        // be shown.
        bool wasShown = window.gameObject.activeSelf;

        // The tab is looked up while the window's entry is still in the map.
        Destroy(tabs[window].gameObject);
        tabs.Remove(window);
        Destroy(window.gameObject);
        channels.Remove(channel);

        // For example, destroying the shown second of three channels shows channels[0]; destroying
        // a hidden channel leaves the shown window as it is.
        if (wasShown && channels.Count > 0)
        {
            ShowWindow(channels[0].ChatWindow);
        }
    }

    private ChatChannel1 FindChannel(string channelName)
    {
        return channels.Find(x => x.ChannelName == channelName);
    }

    /// <summary>
    /// Public channels leave ChannelID at 0, so only channels without a name are private.
    /// </summary>
    private ChatChannel1 FindChannel(int privateChannelID)
    {
        // If several channels match, List.Find returns the first in join order.
        return channels.Find(x => x.ChannelName == null && x.ChannelID == privateChannelID);
    }
    #endregion

    #region Server events
    public void AddMessage(string channelName, string playerName, string message)
    {
        var channel = FindChannel(channelName);
        if (channel != null)
        {
            // The time stamp comes from UIChatWindow1.CurrentTime when the event reaches the
            // panel.
            channel.ChatWindow.AddMessage(playerName, message, UIChatWindow1.CurrentTime());
        }
    }

    public void AddMessage(int privateChannelID, string playerName, string message)
    {
        var channel = FindChannel(privateChannelID);
        if (channel != null)
        {
            channel.ChatWindow.AddMessage(playerName, message, UIChatWindow1.CurrentTime());
        }
    }

    public void AddPlayer(string channelName, string playerName)
    {
        var channel = FindChannel(channelName);
        if (channel != null)
        {
            channel.ChatWindow.AddPlayer(playerName);
        }
    }

    public void AddPlayer(int privateChannelID, string playerName)
    {
        var channel = FindChannel(privateChannelID);
        if (channel != null)
        {
            channel.ChatWindow.AddPlayer(playerName);
        }
    }

    public void RemovePlayer(string channelName, string playerName)
    {
        var channel = FindChannel(channelName);
        if (channel != null)
        {
            channel.ChatWindow.RemovePlayer(playerName);
        }
    }

    public void RemovePlayer(int privateChannelID, string playerName)
    {
        var channel = FindChannel(privateChannelID);
        if (channel != null)
        {
            channel.ChatWindow.RemovePlayer(playerName);
        }
    }

    /// <summary>
    /// Only private channels get a full player list; public channels get only a count
    /// (LoadChatPlayersCount).
    /// </summary>
    public void LoadChatPlayersList(int privateChannelID, ChatUser[] playersList)
    {
        var channel = FindChannel(privateChannelID);
        if (channel != null)
        {
            channel.ChatWindow.LoadPlayers(playersList);
        }
    }

    public void LoadChatPlayersCount(string channelName, int usersCount)
    {
        var channel = FindChannel(channelName);
        if (channel != null)
        {
            channel.ChatWindow.LoadPlayersCount(usersCount);
        }
    }

    /// <summary>
    /// History arrives only for public channels, looked up by name.
    /// </summary>
    public void LoadHistory(string channelName, int page, int maxPagesCount, ChatMessage[] messagesArray)
    {
        var channel = FindChannel(channelName);
        if (channel != null)
        {
            channel.ChatWindow.LoadHistory(page, maxPagesCount, messagesArray);
        }
    }
    #endregion

    #region Requests
    public void ChannelHistoryRequest(string channelName, int page)
    {
        ChatClient.ChannelHistoryRequest(channelName, page);
    }

    public void LeaveChannelRequest(string channelName)
    {
        ChatClient.PublicLeaveChannelRequest(channelName);
    }

    public void LeaveChannelRequest(int privateChannelID)
    {
        ChatClient.PrivateLeaveChannelRequest(privateChannelID);
    }

    public void InvitePlayerToPrivateChannel(string playerName)
    {
        ChatClient.InvitePlayerToPrivateChannelRequest(playerName);
    }

    public void InvitePlayerToPublicChannel(string playerName, string channelName)
    {
        // ChatClient1 takes the channel before the player, the reverse of this method's parameter
        // order.
        ChatClient.InvitePlayerToPublicChannelRequest(channelName, playerName);
    }

    public void SendMessageRequest(string channelName, string text)
    {
        ChatClient.PublicSendMessageRequest(channelName, text);
    }

    public void SendMessageRequest(int privateChannelID, string text)
    {
        ChatClient.PrivateSendMessageRequest(privateChannelID, text);
    }
    #endregion
}
