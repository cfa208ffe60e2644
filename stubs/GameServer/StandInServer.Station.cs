// Plain stand-in of the game server: the requests of the space station, modules, ships' construction and technologies (ConstructModule, RelocateModule, UpgradeModule, DemolishModule, ConstructShip, DecommissionShip, ResearchTechnology, GetStarInfo).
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
		Reply HandleStation(RequestCode code, User user, Func<int, object> arg)
		{
			switch (code)
			{
				default:
					return null;
			}
		}
	}
}
