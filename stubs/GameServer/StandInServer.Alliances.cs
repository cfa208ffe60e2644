// Plain stand-in of the game server: the requests of alliances, chat, guides and the tutorial, and the e-mail settings.
using System;
using Entities;
using SharedLib;

namespace GameServer
{
	public partial class StandInServer
	{
		/// <summary>
		/// Answers the request if it is one of these screens', else null.
		/// </summary>
		Reply HandleAlliances(RequestCode code, User user, Func<int, object> arg)
		{
			switch (code)
			{
				default:
					return null;
			}
		}
	}
}
