using Chat;
using System;
using UnityEngine;

[Serializable]
public class ClientRoom
{
	public ClientRoom(string name, RoomType type, Group userGroup)
	{
		Name = name;
		Type = type;
		UserGroup = userGroup;
	}

	/// <summary>
	/// Private rooms always get type Private and group User; Name stays null.
	/// </summary>
	public ClientRoom(int channelID)
	{
		this.ID = channelID;
		this.Type = RoomType.Private;
		this.UserGroup = Group.User;
	}
	
	public string Name { get; set; }
	public int ID { get; set; }
	public RoomType Type { get; set; }
	public Group UserGroup { get; set; }
}
