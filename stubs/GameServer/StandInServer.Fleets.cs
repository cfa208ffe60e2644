// Plain stand-in of the game server: the requests of fleets, tactics, flights and the real-time battle (AssignShipToFleet, FormFleet, DisbandFleet, SetDestinationToFleet, SetDestinationToSpaceStation, SetShipTacticsPosition, SetAutoShipsTacticsPositions, GetFleetBattleId, IWantBattleData and the battle orders).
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
		Reply HandleFleets(RequestCode code, User user, Func<int, object> arg)
		{
			switch (code)
			{
				default:
					return null;
			}
		}
	}
}
