// Plain stand-in of the game server: the requests of cards and boosters, the shop, crafting, the profile, referrals, mail and honours.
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
		Reply HandleCards(RequestCode code, User user, Func<int, object> arg)
		{
			switch (code)
			{
				default:
					return null;
			}
		}
	}
}
