/*
 * Holds one chat channel's identity, either a name or a numeric ID depending on the constructor,
 * together with the chat window that shows it.
 */
using UnityEngine;
using UnityEngine.UI;
	
public class ChatChannel1
{
	public ChatChannel1(string channelName, UIChatWindow1 chatWindow)
	{
		ChannelName = channelName;
		
		ChatWindow = chatWindow;
	}
	
	public ChatChannel1(int channelID, UIChatWindow1 chatWindow)
	{
		ChannelID = channelID;
		
		ChatWindow = chatWindow;
	}
	
	public string ChannelName { get; set; }
	
	public int ChannelID { get; set; }
	
	public UIChatWindow1 ChatWindow { get; set; }
}
