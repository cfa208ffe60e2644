/*
 * Bridges the chat UI and the server. Outgoing requests are thin wrappers that pass an operation
 * code and its arguments to PhotonClient.Instance.ChatOperation. Incoming server events wait in
 * IUMobileApp.ChatOperationsEvents. Update dequeues one event per frame and, by reflection, calls
 * the public method whose name equals the event's operation, passing the event's arguments. Those
 * handlers keep joinedRooms in step with the UIChatPanel1: a join is recorded before its panel
 * channel is built, and a leave removes the panel channel and the record together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chat;
using UnityEngine;

public class ChatClient1 : MonoBehaviour
{
	public string nickName;

	public UIChatPanel1 m_ChatPanel;
	
	public GameObject ChatTabs;

	public InviteManager1 m_InviteManager;
	
	/// <summary>
	/// Rooms this client is in, searched linearly by Name for public rooms and by ID for private
	/// ones. This list decides whether a join or leave event reaches the panel.
	/// </summary>
	private List<ClientRoom> joinedRooms = new List<ClientRoom>();
	
	/// <summary>
	/// Awake runs before the first Update, so these calls on the tab container and the panel happen
	/// before any dispatched event can create a channel.
	/// </summary>
	private void Awake() 
	{
		ChatTabs.DeleteChildrenOnly();
		m_ChatPanel.gameObject.DeleteChildrenOnly();
	}

	private void Update() 
	{
		DispatchEvents();
	}
	
	#region CLIENT_REQUEST_TO_SERVER
	
	public void PublicAcceptInvite(string roomName, string invitedBy)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PublicAcceptInvite,
											roomName,
											invitedBy);
	}
	
	public void PrivateAcceptInvite(int privateChannelID, string invitedBy)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PrivateAcceptInvite,
											privateChannelID,
											invitedBy);
	}
	
	public void PublicDeclineInvite(string roomName, string invitedBy)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PublicDeclineInvite,
											roomName,
											invitedBy);
	}
	
	public void PrivateDeclineInvite(int privateChannelID, string invitedBy)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PrivateDeclineInvite,
											privateChannelID,
											invitedBy);
	}
	
	public void PublicServerRoomUsersRequest(string channelName)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PublicServerRoomUsersRequest,
											channelName);
	}
	
	public void PrivateServerRoomUsersRequest(int privateChannelID)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PrivateServerRoomUsersRequest,
											privateChannelID);
	}
	
	public void PublicSendMessageRequest(string channelName, string message)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PublicSendMessageRequest,
											channelName,
											message);
	}

	public void PrivateSendMessageRequest(int privateChannelID, string message)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PrivateSendMessageRequest,
											privateChannelID,
											message);
	}
	
	public void PublicLeaveChannelRequest(string channelName)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PublicLeaveChannelRequest,
											channelName);
	}
	
	public void PrivateLeaveChannelRequest(int privateChannelID)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.PrivateLeaveChannelRequest,
											privateChannelID);
	}
	
	public void InvitePlayerToPrivateChannelRequest(string invitedPlayerName)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.InvitePlayerToPrivateChannelRequest,
											invitedPlayerName);
	}
	
	public void InvitePlayerToPublicChannelRequest(string channelName, string invitedPlayerName)
	{
		PhotonClient.Instance.ChatOperation(ChatOperations.InvitePlayerToPublicChannelRequest,
											channelName,
											invitedPlayerName);
	}
	
	/// <summary>
	/// Asks for one page of a public channel's history; JoinRoom calls this with page 1.
	/// </summary>
	public void ChannelHistoryRequest(string channelName, int page)
	{
		PhotonClient.Instance.ChatOperation(
			ChatOperations.PublicChannelHistoryRequest, channelName, page);
	}
	#endregion
	
	#region SERVER_RESPONSE
	public void GetInviteToRoom(string invitePlayerName, string roomName)
	{
		m_InviteManager.AddInvite(invitePlayerName, roomName);
	}
	
	public void GetInviteToRoomP(string invitePlayerName, int privateChannelID)
	{
		m_InviteManager.AddInvite(invitePlayerName, privateChannelID);
	}
	
	/// <summary>
	/// Handles a server join event. If the name is already tracked, nothing happens, so a repeated
	/// event cannot build a second panel channel. Otherwise the room is recorded, its panel channel
	/// is built, the user list is requested after a one-second delay, and history page 1 is
	/// requested right away.
	/// </summary>
	public void JoinRoom(string channelName, RoomType roomType, Group userGroup)
	{
		bool roomJoined = JoinToChannel(channelName, roomType, userGroup);
		if(!roomJoined)
		{
			return;
		}

		m_ChatPanel.CreateNewChannel(channelName, roomType, userGroup);

		StartCoroutine(RequestPlayerList(channelName));
		
		ChannelHistoryRequest(channelName, 1);
	}
	
	/// <summary>
	/// Private counterpart of JoinRoom, keyed by channel ID; it requests the user list but no
	/// history.
	/// </summary>
	public void JoinRoomP(int privateChannelID)
	{
		bool roomJoined = JoinToChannel(privateChannelID);
		if(!roomJoined)
		{
			return;
		}

		m_ChatPanel.CreateNewChannel(privateChannelID);

		StartCoroutine(RequestPlayerList(privateChannelID));
	}
	
	public void LeaveRoom(string channelName)
	{
		DestroyChannel(channelName);
	}
	
	public void LeaveRoomP(int privateChannelID)
	{
		DestroyChannel(privateChannelID);
	}

	public void UserEnterRoomP(int privateChannelID, string playerName)
	{
		m_ChatPanel.AddPlayer(privateChannelID, playerName);
	}

	public void UserEnterRoom(string channelName, string playerName)
	{
		m_ChatPanel.AddPlayer(channelName, playerName);
	}

	public void UserLeaveRoomP(int privateChannelID, string playerName)
	{
		m_ChatPanel.RemovePlayer(privateChannelID, playerName);
	}

	public void UserLeaveRoom(string channelName, string playerName)
	{
		m_ChatPanel.RemovePlayer(channelName, playerName);
	}

	public void GetRoomUsers(int privateChannelID, ChatUser[] playersList)
	{
		m_ChatPanel.LoadChatPlayersList(privateChannelID, playersList);
	}
	
	public void GetRoomUsersCount(string channelName, int usersCount)
	{
		m_ChatPanel.LoadChatPlayersCount(channelName, usersCount);
	}
	
	public void AddMessage(string channelName, string playerName, string message)
	{
		m_ChatPanel.AddMessage(channelName, playerName, message);
		
		// Only messages from someone other than the current user raise a ChatMessage notification,
		// while the private handler below notifies for every message.
		if(IUMobileApp.User.Name != playerName)
		{
			ChangeNotifier.Notify(typeof(ChatMessage));
		}
	}
	
	public void AddMessageP(int privateChannelID, string playerName, string message)
	{
		m_ChatPanel.AddMessage(privateChannelID, playerName, message);
		
		ChangeNotifier.Notify(typeof(ChatMessage));
	}
	
	public void GetChannelHistory(string channelName, int page, int maxPagesCount, ChatMessage[] messagesArray)
	{
		m_ChatPanel.LoadHistory(channelName, page, maxPagesCount, messagesArray);
	}
	
	#endregion

	/// <summary>
	/// Handles at most one queued event per frame, so a burst of N events takes N frames. The
	/// method is looked up by exact public name: for example, operation JoinRoomP invokes
	/// JoinRoomP(int) with ev.Args. A missing method or mismatched arguments throws, and the
	/// exception is logged. The event, already dequeued, is then lost.
	/// </summary>
	private void DispatchEvents()
	{
		if(IUMobileApp.ChatOperationsEvents.Count > 0)
		{
			try
			{
				var ev = IUMobileApp.ChatOperationsEvents.Dequeue();
				Debug.Log(
					"CHAT: " +
					(ev.Operation).ToString()
					);
				this.GetType().GetMethod(ev.Operation.ToString()).Invoke(this, ev.Args);
			}
			catch(Exception e)
			{
				Debug.LogError(e);
			}
		}
	}
	
	#region UTILS
	/// <summary>
	/// Records a public room unless one with the same name is already tracked; a false result stops
	/// JoinRoom before any UI is built.
	/// </summary>
	private bool JoinToChannel(string channelName, RoomType roomType, Group userGroup)
	{
		bool alreadyInPull = CheckIfRoomAlreadyInPull(channelName);
		
		if(alreadyInPull)
		{
			Debug.LogError("Couldn't join room. Room is already in pull! '" + channelName + "'");
			return false;
		}

		ClientRoom room = new ClientRoom(channelName, roomType, userGroup);
		joinedRooms.Add(room);
		
		return true;
	}
	
	/// <summary>
	/// Same check for private rooms, matched by ID.
	/// </summary>
	private bool JoinToChannel(int privateChannelID)
	{
		bool alreadyInPull = CheckIfRoomAlreadyInPull(privateChannelID);
		if(alreadyInPull)
		{
			Debug.LogError("Couldn't join private room. Room is already in pull! (ID = '"+ privateChannelID +"'");
			return false;
		}
		
		ClientRoom room = new ClientRoom(privateChannelID);
		joinedRooms.Add(room);
		
		return true;
	}
	
	/// <summary>
	/// A name not found in joinedRooms is ignored, so a leave event for an unknown room touches
	/// neither the panel nor the list.
	/// </summary>
	private void DestroyChannel(string channelName)
	{
		int roomIndex = FindRoomID(channelName);
		if(roomIndex == -1)
		{
			return;
		}
		
		m_ChatPanel.DestroyChannel(channelName);
		
		joinedRooms.RemoveAt(roomIndex);
	}
	
	private void DestroyChannel(int privateChannelID)
	{
		int roomIndex = FindRoomID(privateChannelID);
		if(roomIndex == -1)
		{
			return;
		}
		
		m_ChatPanel.DestroyChannel(privateChannelID);
		
		joinedRooms.RemoveAt(roomIndex);
	}
	
	private bool CheckIfRoomAlreadyInPull(string channelName)
	{
		for(int i = 0; i < joinedRooms.Count; i++)
		{
			if(joinedRooms[i].Name == channelName)
			{
				return true;
			}
		}
		
		return false;
	}
	
	private bool CheckIfRoomAlreadyInPull(int privateChannelID)
	{
		for(int i = 0; i < joinedRooms.Count; i++)
		{
			if(joinedRooms[i].ID == privateChannelID)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns the list index of the first matching room, or -1. The result is a position in
	/// joinedRooms, not a channel ID.
	/// </summary>
	private int FindRoomID(string channelName)
	{
		for(int i = 0; i < joinedRooms.Count; i++)
		{
			if(joinedRooms[i].Name == channelName)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	private int FindRoomID(int privateChannelID)
	{
		for(int i = 0; i < joinedRooms.Count; i++)
		{
			if(joinedRooms[i].ID == privateChannelID)
			{
				return i;
			}
		}
		
		return -1;
	}
	#endregion
	
	#region COROUTINES
	/// <summary>
	/// Waits one second of scaled game time after the join before requesting the user list. The
	/// coroutine stops if this object is deactivated or destroyed.
	/// </summary>
	private IEnumerator RequestPlayerList(string channelName)
	{
		yield return new WaitForSeconds(1f);

		PublicServerRoomUsersRequest(channelName);
	}
	
	private IEnumerator RequestPlayerList(int privateChannelID)
	{
		yield return new WaitForSeconds(1f);

		PrivateServerRoomUsersRequest(privateChannelID);
	}
	#endregion
}
