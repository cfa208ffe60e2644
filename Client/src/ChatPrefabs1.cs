/*
 * Inspector-assigned references to the chat client and its UI prefabs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatPrefabs1 : MonoBehaviour
{
	public ChatClient1 ChatClient;
	
	public UIChatWindow1 ChatWindow;
	
	public UIPlayer1 PlayerlistUser;
	
	public UIMessage1 ChatMessage;
	
	public Button ChatTab;
}
