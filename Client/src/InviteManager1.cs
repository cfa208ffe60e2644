/*
 * Invitations wait in a queue whose head is the one on invitePanel. AddInvite enqueues, and shows
 * the new invite only when the queue was empty. Each button press dequeues the shown invite, sends
 * the matching accept or decline through chatClient, then shows the next invite or hides the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the invitations to chat rooms one at a time, in the order they came; accept or decline
/// answers the server through ChatClient1 and shows the next one.
/// </summary>
public class InviteManager1 : MonoBehaviour
{
    public ChatClient1 chatClient;
    public GameObject invitePanel;
    public Text inviteTxt;
    public Button bnAccept;
    public Button bnDecline;

    /// <summary>
    /// Public invitations set RoomName and leave PrivateChannelID at 0; private ones leave RoomName
    /// null, and ShowFirst and Answer tell the two kinds apart only by that null.
    /// </summary>
    private class Invite
    {
        public string PlayerName;
        public string RoomName;
        public int PrivateChannelID;
    }

    /// <summary>
    /// Later arrivals wait here in order behind the one on screen.
    /// </summary>
    private Queue<Invite> invites = new Queue<Invite>();

    void Awake()
    {
        // SetListener drops earlier listeners, so one press calls Answer exactly once.
        bnAccept.onClick.SetListener(() => Answer(true));
        bnDecline.onClick.SetListener(() => Answer(false));
        // Hidden until the first invite arrives.
        invitePanel.SetActive(false);
    }

    public void AddInvite(string invitePlayerName, string roomName)
    {
        Enqueue(new Invite { PlayerName = invitePlayerName, RoomName = roomName });
    }

    public void AddInvite(string invitePlayerName, int privateChannelID)
    {
        Enqueue(new Invite { PlayerName = invitePlayerName, PrivateChannelID = privateChannelID });
    }

    private void Enqueue(Invite invite)
    {
        invites.Enqueue(invite);
        // A count of 1 means the queue was empty, so nothing was shown; a second arrival leaves
        // the count at 2 and the current text untouched.
        if (invites.Count == 1)
        {
            ShowFirst();
        }
    }

    private void ShowFirst()
    {
        // Hides the panel after the last queued invite is answered.
        invitePanel.SetActive(invites.Count > 0);
        if (invites.Count == 0)
        {
            return;
        }
        var invite = invites.Peek();
        // Private invites carry no room name, so a generic label stands in.
        var room = invite.RoomName ?? "Chat.Private".Localize();
        inviteTxt.text = invite.PlayerName + " " + "Chat.InvitesYouTo".Localize() + " " + room;
    }

    /// <summary>
    /// Invitations to public rooms carry the room name, private ones only the channel id.
    /// </summary>
    private void Answer(bool isAccepted)
    {
        // A press with nothing queued sends nothing.
        if (invites.Count == 0)
        {
            return;
        }
        // Removed before the request is sent, so the ShowFirst below moves on to the next invite.
        var invite = invites.Dequeue();
        if (invite.RoomName != null)
        {
            if (isAccepted)
                chatClient.PublicAcceptInvite(invite.RoomName, invite.PlayerName);
            else
                chatClient.PublicDeclineInvite(invite.RoomName, invite.PlayerName);
        }
        else
        {
            if (isAccepted)
                chatClient.PrivateAcceptInvite(invite.PrivateChannelID, invite.PlayerName);
            else
                chatClient.PrivateDeclineInvite(invite.PrivateChannelID, invite.PlayerName);
        }
        ShowFirst();
    }
}
