// Plain stand-in of the game server: the requests of fleets, tactics, flights and the real-time battle (AssignShipToFleet, FormFleet, DisbandFleet, SetDestinationToFleet, SetDestinationToSpaceStation, SetShipTacticsPosition, SetAutoShipsTacticsPositions, GetFleetBattleId, IWantBattleData and the battle orders).
// A timer moves fleets and stations as the client's Calculator does, starts a battle when a fleet
// sent after another reaches it, or reaches the star of another player's station, and ends it when
// its time is over. GAME_SERVER_TIME_SCALE (default 1) runs that clock faster, so a run can see a
// flight and a battle end. The same timer finishes the constructions, research and craftings whose
// end (on the real clock) has come.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Entities;
using ExitGames.Client.Photon;
using OpenTK;
using SharedLib;

namespace GameServer
{
	public partial class StandInServer
	{
		/// <summary>
		/// A real-time battle: the two sides' fleets as the client draws them, and the seconds left
		/// on the stand-in's clock.
		/// </summary>
		class RealtimeBattle
		{
			public string Id;
			public double SecondsLeft;
			public List<RealtimeUserFleet> Fleets;
		}

		readonly Dictionary<string, RealtimeBattle> battles = new Dictionary<string, RealtimeBattle>();
		int battleCount;
		Timer ticker;
		DateTime lastTick;
		double timeScale = 1;

		/// <summary>
		/// Answers the request if it is one of these screens', else null.
		/// </summary>
		Reply HandleFleets(RequestCode code, User user, Func<int, object> arg)
		{
			if (ticker == null)
			{
				double.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_TIME_SCALE"), out timeScale);
				timeScale = Math.Max(1, timeScale);
				lastTick = DateTime.Now;
				ticker = new Timer(x => Tick(), null, 1000, 1000);
			}
			Func<int, int> number = i => Convert.ToInt32(arg(i));
			Func<int, float> coord = i => Convert.ToSingle(arg(i));
			switch (code)
			{
				case RequestCode.GetUserRelatedEntityData:
					return FleetRows(Convert.ToString(arg(0)), user);
				case RequestCode.FormFleet:
					return FormFleet(user, Convert.ToString(arg(0)), (FleetType)number(1));
				case RequestCode.DisbandFleet:
					return DisbandFleet(user, repo.FleetRepo.GetById(number(0)));
				case RequestCode.AssignShipToFleet:
					return AssignShipToFleet(user, (ShipType)number(0), repo.FleetRepo.GetById(number(1)), number(2));
				case RequestCode.SetDestinationToFleet:
					return SetDestinationToFleet(user, repo.FleetRepo.GetById(number(0)), coord(1), coord(2), number(3));
				case RequestCode.SetDestinationToSpaceStation:
					return SetDestinationToSpaceStation(user, coord(0), coord(1));
				case RequestCode.SetShipTacticsPosition:
					return SetShipTacticsPosition(user, repo.ShipRepo.GetUserShip(user.Id, number(0)), number(1), number(2), Convert.ToDouble(arg(3)));
				case RequestCode.SetAutoShipsTacticsPositions:
					var positions = SetAutoTactics(user.Id, number(0) == 0 ? (int?)null : number(0));
					Push(user.Id, positions.ToArray());
					return Reply.Ok(positions.Count);
				case RequestCode.GetFleetBattleId:
					var fleetId = arg(0) == null ? (int?)null : number(0);
					// Fleet id 0 is the station's battle (RealtimeBattleScript's battle buttons).
					var battle = battles.Values.FirstOrDefault(b => b.Fleets.Any(f => f.UserId == user.Id && (fleetId == null || (f.FleetId ?? 0) == fleetId)));
					return Reply.Ok(battle == null ? new[] { string.Empty, "0" } : new[] { battle.Id, ((int)(battle.SecondsLeft / timeScale)).ToString() });
				case RequestCode.IWantBattleData:
					if (!Convert.ToBoolean(arg(1)) && !battles.ContainsKey(Convert.ToString(arg(0)) ?? string.Empty))
					{
						// Leaving the screen of a battle that has ended.
						return Reply.Ok(true);
					}
					return BattleOrder(user, arg, f =>
					{
						f.IsWantData = Convert.ToBoolean(arg(1));
						SendBattleUpdate(battles[Convert.ToString(arg(0))]);
					});
				case RequestCode.ChangeAutopilotInBattle:
					return BattleOrder(user, arg, f => f.IsAutopilot = !f.IsAutopilot);
				case RequestCode.MoveShipInBattleToPoint:
					return BattleOrder(user, arg, f => BattleShip(f, arg).ForEach(s => s.Position = (SVector3)(s.DestinationPoint = new SVector3(coord(4), 0, coord(5)))));
				case RequestCode.AttackShipInBattle:
					return BattleOrder(user, arg, f => BattleShip(f, arg).ForEach(s => s.AimedShip = new ShipTacticsPosition { ShipId = number(4), WaveRowIndex = number(5), WaveColumnIndex = number(6) }));
				case RequestCode.AttackModuleInBattle:
					return BattleOrder(user, arg, f => BattleShip(f, arg).ForEach(s => s.AimedModule = number(4)));
				default:
					return null;
			}
		}

		/// <summary>
		/// Fleets are seen by every player (the map draws them all), with the ships in them, and so
		/// are every player's modules and researched technologies (the client picks a player's by
		/// UserId: the map's stations, a commander's profile asking Verification.CanJoinAlliance);
		/// the tactics positions are the user's ships'. Other types are left to the other handlers.
		/// </summary>
		Reply FleetRows(string typeName, User user)
		{
			if (typeName == typeof(Fleet).Name)
			{
				return Reply.Ok(db.Table<Fleet>().ToList());
			}
			if (typeName == typeof(Ship).Name)
			{
				return Reply.Ok(db.Table<Ship>().Where(x => x.UserId == user.Id || x.FleetId != null).ToList());
			}
			if (typeName == typeof(Module).Name)
			{
				return Reply.Ok(db.Table<Module>().ToList());
			}
			if (typeName == typeof(UserResearchedTechnology).Name)
			{
				return Reply.Ok(db.Table<UserResearchedTechnology>().ToList());
			}
			if (typeName == typeof(ShipTacticsPosition).Name)
			{
				return Reply.Ok(repo.ShipTacticsPositionRepo.GetByUser(user.Id).ToList());
			}
			return null;
		}

		Reply FormFleet(User user, string name, FleetType fleetType)
		{
			string msg;
			if (!new Verification(repo).CanFormFleet(user, fleetType, out msg))
			{
				return Reply.Fail(msg);
			}
			var fleet = new Fleet
			{
				Id = NextId<Fleet>(),
				Name = name,
				FleetType = fleetType,
				UserId = user.Id,
				GalaxyId = user.GalaxyId,
				StarId = user.StarId,
				CoordX = user.CoordX,
				CoordY = user.CoordY,
				Speed = Calculator.CalcFleetSpeed(new List<Ship>(), null, null, null)
			};
			repo.FleetRepo.AddOrUpdate(fleet);
			PushToAll(fleet);
			return Reply.Ok(fleet.Id);
		}

		/// <summary>
		/// Removes the fleet; the client reads the fleet list again on the answer.
		/// </summary>
		Reply DisbandFleet(User user, Fleet fleet)
		{
			string msg;
			if (!new Verification(repo).CanDisbandFleet(user, fleet == null || fleet.UserId != user.Id ? null : fleet, out msg))
			{
				return Reply.Fail(msg);
			}
			db.Table<Fleet>().Remove(fleet);
			return Reply.Ok(fleet.Id);
		}

		/// <summary>
		/// Sets the number of ships of the type in the fleet, moving the difference from or to the
		/// station's ships (the defence fleet, at the user's star). A row left empty is removed
		/// with its tactics positions.
		/// </summary>
		Reply AssignShipToFleet(User user, ShipType shipType, Fleet fleet, int quantity)
		{
			if (fleet == null || fleet.UserId != user.Id)
			{
				return Reply.Fail("Common.VerificationError");
			}
			var station = new Fleet { StarId = user.StarId, IsInBattle = user.IsInBattle };
			var inFleet = repo.ShipRepo.GetUserShipOfTypeNotUnderConstructionInFleet(user.Id, shipType, fleet.Id);
			var atStation = repo.ShipRepo.GetUserShipOfTypeNotUnderConstructionInDefenceFleet(user.Id, shipType);
			var difference = quantity - (inFleet == null ? 0 : inFleet.Quantity);
			var from = difference > 0 ? atStation : inFleet;
			var components = repo.ShipComponentsRepo.GetAll().ToList();
			var bonuses = repo.UserBonusRepo.GetUserUserBonuses(user.Id).ToList();
			var allowed = difference > 0
				? new Verification(repo).CanAssignShipToFleet(user, shipType, station, fleet, components, bonuses, difference)
				: new Verification(repo).CanAssignShipToFleet(user, shipType, fleet, null, components, bonuses, -difference);
			if (difference == 0 || from == null || from.Quantity < Math.Abs(difference) || !allowed)
			{
				return Reply.Fail("Common.VerificationError");
			}

			var to = difference > 0 ? inFleet : atStation;
			if (to == null)
			{
				to = new Ship { Id = NextId<Ship>(), UserId = user.Id, FleetId = difference > 0 ? fleet.Id : (int?)null, Type = shipType };
				repo.ShipRepo.AddOrUpdate(to);
			}
			from.Quantity -= Math.Abs(difference);
			to.Quantity += Math.Abs(difference);
			if (from.Quantity <= 0)
			{
				db.Table<Ship>().Remove(from);
				db.Table<ShipTacticsPosition>().RemoveAll(x => x.ShipId == from.Id);
			}
			fleet.Speed = Calculator.CalcFleetSpeed(repo.ShipRepo.GetUserShipsInFleet(user.Id, fleet.Id).ToList(), components, null,
				repo.UserBonusRepo.GetUserUserBonusesByType(user.Id, BonusType.IncreaseShipsSpeed).ToList());
			PushToAll(new[] { from, to }.Where(x => x.Quantity > 0).ToArray());
			PushToAll(fleet);
			return Reply.Ok(true);
		}

		/// <summary>
		/// Sends the fleet to the point (0, 0 stops it where it is); a target fleet id makes it
		/// follow that fleet, and reaching it starts a battle. Attacking ends the attacker's
		/// protection, as the client's warning says.
		/// </summary>
		Reply SetDestinationToFleet(User user, Fleet fleet, float x, float y, int targetFleetId)
		{
			if (!new Verification(repo).CanSetDestinationToFleet(user, fleet, (int)x, (int)y) || fleet.IsInBattle)
			{
				return Reply.Fail("Common.VerificationError");
			}
			var target = repo.FleetRepo.GetById(targetFleetId);
			fleet.FollowFleetId = target == null || target.UserId == user.Id ? null : (int?)target.Id;
			if (x == 0 && y == 0 && fleet.FollowFleetId == null)
			{
				fleet.InitCoordX = fleet.InitCoordY = fleet.DestCoordX = fleet.DestCoordY = null;
			}
			else
			{
				fleet.InitCoordX = fleet.CoordX;
				fleet.InitCoordY = fleet.CoordY;
				fleet.DestCoordX = x;
				fleet.DestCoordY = y;
				fleet.StarId = null;
			}
			if (fleet.FollowFleetId != null)
			{
				EndProtection(user, repo.UserRepo.GetById(target.UserId));
			}
			PushToAll(fleet);
			return Reply.Ok(true);
		}

		/// <summary>
		/// An attack ends the attacker's protection against the defender's kind (pirates or players).
		/// </summary>
		void EndProtection(User attacker, User defender)
		{
			if (defender.Role == UserRole.Pirate)
			{
				attacker.PirateProtectionEndDate = DateTime.Now;
			}
			else
			{
				attacker.ProtectionEndDate = DateTime.Now;
			}
			PushToAll(attacker);
		}

		/// <summary>
		/// A station can be attacked by another player out of its alliance (Calculator.IsUserFromOneAlliance),
		/// with the station level UserRepo.IsHasRequeredStationLevelForAttack asks, once its protection
		/// against the attacker's kind is over (the dates the map's shield shows); one battle at a time.
		/// </summary>
		bool CanAttackStation(User attacker, User station)
		{
			var galaxy = Calculator.GetGalaxyByCoords(repo.GalaxyRepo.GetAll().ToList(), station.CoordX, station.CoordY);
			var protectionEnd = attacker.Role == UserRole.Pirate ? station.PirateProtectionEndDate : station.ProtectionEndDate;
			return station.Id != attacker.Id && !station.IsInBattle && !Calculator.IsUserFromOneAlliance(attacker, station)
				&& repo.UserRepo.IsHasRequeredStationLevelForAttack(attacker, station, galaxy) && protectionEnd <= DateTime.Now;
		}

		/// <summary>
		/// Sends the station to the point; 0, 0 stops it where it is.
		/// </summary>
		Reply SetDestinationToSpaceStation(User user, float x, float y)
		{
			if (!new Verification(repo).CanSetDestinationToSpaceStation(user, repo.FleetRepo.GetUserFleets(user.Id).ToList(), (int)x, (int)y))
			{
				return Reply.Fail("Common.VerificationError");
			}
			if (x == 0 && y == 0)
			{
				user.InitCoordX = user.InitCoordY = user.DestCoordX = user.DestCoordY = null;
			}
			else
			{
				user.InitCoordX = user.CoordX;
				user.InitCoordY = user.CoordY;
				user.DestCoordX = x;
				user.DestCoordY = y;
				user.StarId = null;
			}
			PushToAll(user);
			return Reply.Ok(true);
		}

		/// <summary>
		/// Puts that many of the ship into the cell; 0 empties the cell.
		/// </summary>
		Reply SetShipTacticsPosition(User user, Ship ship, int row, int column, double quantity)
		{
			if (ship == null)
			{
				return Reply.Fail("Common.VerificationError");
			}
			var position = repo.ShipTacticsPositionRepo.GetByShipIdAndCell(ship.Id, row, column);
			if (quantity <= 0)
			{
				db.Table<ShipTacticsPosition>().Remove(position);
				return Reply.Ok(true);
			}
			position = position ?? new ShipTacticsPosition { ShipId = ship.Id, WaveRowIndex = row, WaveColumnIndex = column };
			position.Quantity = quantity;
			repo.ShipTacticsPositionRepo.AddOrUpdate(position);
			Push(user.Id, position);
			return Reply.Ok(true);
		}

		/// <summary>
		/// Places the fleet's ships not yet placed, as SharedLib's Battle does before a battle.
		/// </summary>
		List<ShipTacticsPosition> SetAutoTactics(int userId, int? fleetId)
		{
			var ships = repo.ShipRepo.GetUserShipsNotUnderConstruction(userId, fleetId).ToList();
			var positions = repo.ShipTacticsPositionRepo.GetShipsTacticsByFleet(userId, fleetId)
				.OrderBy(x => x.WaveRowIndex).OrderBy(x => x.WaveColumnIndex).ToList();
			positions = Battle.AssignShipsAutoTacticsPositions(positions, ships);
			positions.ForEach(x => repo.ShipTacticsPositionRepo.AddOrUpdate(x));
			return positions;
		}

		/// <summary>
		/// Applies an order to the user's side of the battle named by the first argument.
		/// </summary>
		Reply BattleOrder(User user, Func<int, object> arg, Action<RealtimeUserFleet> order)
		{
			RealtimeBattle battle;
			if (!battles.TryGetValue(Convert.ToString(arg(0)) ?? string.Empty, out battle))
			{
				return Reply.Fail("Common.VerificationError");
			}
			battle.Fleets.Where(x => x.UserId == user.Id).ToList().ForEach(order);
			return Reply.Ok(true);
		}

		/// <summary>
		/// The ship an order names by its tactics position (arguments 1-3: ship id, row, column).
		/// </summary>
		static List<RealtimeShipInFleet> BattleShip(RealtimeUserFleet fleet, Func<int, object> arg)
		{
			var position = new ShipTacticsPosition { ShipId = Convert.ToInt32(arg(1)), WaveRowIndex = Convert.ToInt32(arg(2)), WaveColumnIndex = Convert.ToInt32(arg(3)) };
			return fleet.RealtimeShips.Where(x => position.Equals(x.ShipInFleet)).ToList();
		}

		void PushToAll<T>(params T[] rows) where T : class
		{
			foreach (var userId in online.Keys.ToList())
			{
				Push(userId, rows);
			}
		}

		/// <summary>
		/// Once a second: moves fleets and stations, starts and ends battles, lowers the modules
		/// aimed at, sends the battles' state to who wants it, finishes the constructions, research
		/// and craftings whose time is over, and writes the events out (Serve writes only after a
		/// request).
		/// </summary>
		void Tick()
		{
			List<Tuple<Stream, EventCode, Dictionary<byte, object>>> events;
			lock (sync)
			{
				var now = DateTime.Now;
				var seconds = (float)((now - lastTick).TotalSeconds * timeScale);
				lastTick = now;
				var changed = MoveFleets(seconds) | MoveStations(seconds) | FinishDue() | FinishCraftings();
				foreach (var battle in battles.Values.ToList())
				{
					battle.SecondsLeft -= seconds;
					if (battle.SecondsLeft <= 0)
					{
						EndBattle(battle);
						changed = true;
					}
					else
					{
						HitModules(battle, seconds);
						SendBattleUpdate(battle);
					}
				}
				if (changed)
				{
					db.SaveTables(dataPath, SavedTables);
				}
				events = outbox.ToList();
				outbox.Clear();
			}
			foreach (var e in events)
			{
				try
				{
					lock (e.Item1)
					{
						StandInProtocol.WriteEvent(e.Item1, (byte)e.Item2, e.Item3);
					}
					if (e.Item2 != EventCode.RealtimeBattleUpdate)
					{
						Log(string.Format("[timer] -> event {0} {1}", e.Item2, Describe(e.Item3)));
					}
				}
				catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
				{
					// That player went away.
				}
			}
		}

		/// <summary>
		/// Moves each flying fleet with Calculator.CalcSpaceObjectNewCoords, as the map does; a
		/// fleet following another aims at its place and starts a battle when it gets there, and a
		/// fleet arriving at the star of a station it can attack starts one against the station.
		/// </summary>
		bool MoveFleets(float seconds)
		{
			var changed = false;
			foreach (var fleet in repo.FleetRepo.GetAll().Where(x => x.DestCoordX != null && !x.IsInBattle).ToList())
			{
				var target = fleet.FollowFleetId == null ? null : repo.FleetRepo.GetById(fleet.FollowFleetId.Value);
				if (target != null)
				{
					fleet.DestCoordX = target.CoordX;
					fleet.DestCoordY = target.CoordY;
				}
				float x = fleet.CoordX, y = fleet.CoordY;
				var arrived = Calculator.CalcSpaceObjectNewCoords(seconds, fleet.Speed, ref x, ref y, fleet.DestCoordX, fleet.DestCoordY);
				fleet.CoordX = x;
				fleet.CoordY = y;
				if (arrived)
				{
					fleet.InitCoordX = fleet.InitCoordY = fleet.DestCoordX = fleet.DestCoordY = null;
					fleet.FollowFleetId = null;
					fleet.StarId = target != null ? target.StarId : StarAt(x, y);
					if (target != null && !target.IsInBattle)
					{
						StartBattle(fleet, BattleSide(target.UserId, target.Id, 0), "fleet " + target.Id);
						target.IsInBattle = true;
						PushToAll(target);
					}
					var station = target == null && fleet.StarId != null ? repo.UserRepo.GetUserInStar(fleet.StarId.Value) : null;
					if (station != null && CanAttackStation(repo.UserRepo.GetById(fleet.UserId), station))
					{
						StartBattle(fleet, BattleSide(station.Id, null, 0), "the station of user " + station.Id);
						EndProtection(repo.UserRepo.GetById(fleet.UserId), station);
						station.IsInBattle = true;
						PushToAll(station);
					}
					PushToAll(fleet);
					changed = true;
				}
			}
			return changed;
		}

		bool MoveStations(float seconds)
		{
			var changed = false;
			foreach (var user in repo.UserRepo.GetAll().Where(x => x.DestCoordX != null).ToList())
			{
				float x = user.CoordX, y = user.CoordY;
				var arrived = Calculator.CalcSpaceObjectNewCoords(seconds, SharedConstants.SpaceStationSpeed, ref x, ref y, user.DestCoordX, user.DestCoordY);
				user.CoordX = x;
				user.CoordY = y;
				if (arrived)
				{
					user.InitCoordX = user.InitCoordY = user.DestCoordX = user.DestCoordY = null;
					user.StarId = StarAt(x, y);
					PushToAll(user);
					changed = true;
				}
			}
			return changed;
		}

		int? StarAt(float x, float y)
		{
			var star = repo.StarRepo.GetAll().FirstOrDefault(s => s.CoordX == x && s.CoordY == y);
			return star == null ? (int?)null : star.Id;
		}

		/// <summary>
		/// The attacking fleet is team 1 and the defender (a fleet, or a station: its modules and
		/// its defence ships) team 0 (as BattleResult reads them); each side's ships stand on their
		/// tactics positions, placed automatically where missing.
		/// </summary>
		void StartBattle(Fleet attacker, RealtimeUserFleet defender, string defenderName)
		{
			var battle = new RealtimeBattle
			{
				Id = (++battleCount).ToString(),
				SecondsLeft = SharedConstants.BattleTimeMin * 60,
				Fleets = new List<RealtimeUserFleet> { defender, BattleSide(attacker.UserId, attacker.Id, 1) }
			};
			battles.Add(battle.Id, battle);
			attacker.IsInBattle = true;
			Log(string.Format("Battle {0}: fleet {1} attacks {2}", battle.Id, attacker.Id, defenderName));
		}

		/// <summary>
		/// The side of a fleet, or of a station (no fleet id): its defence ships and its modules,
		/// with their hit points and weapon power from Calculator as the object panels show them.
		/// </summary>
		RealtimeUserFleet BattleSide(int userId, int? fleetId, int teamId)
		{
			var side = new RealtimeUserFleet(userId, fleetId, teamId);
			Push(userId, SetAutoTactics(userId, fleetId).ToArray());
			var components = repo.ShipComponentsRepo.GetAll().ToList();
			var speedBonuses = repo.UserBonusRepo.GetUserUserBonusesByType(userId, BonusType.IncreaseShipsSpeed).ToList();
			var hitPointBonuses = repo.UserBonusRepo.GetUserUserBonusesByType(userId, BonusType.IncreaseShipsHitpoints).ToList();
			Func<Ship, long, ArmamentType?, long> weaponPower = (ship, damage, armament) =>
				ship.CalcShipWeaponPower(damage, null, repo.UserBonusRepo.GetUserUserShipBonusesByWeaponType(userId, armament).ToList());
			foreach (var position in repo.ShipTacticsPositionRepo.GetShipsTacticsByFleet(userId, fleetId))
			{
				var ship = repo.ShipRepo.GetById(position.ShipId);
				var component = components.Find(x => x.Type == ship.Type);
				side.RealtimeShips.Add(new RealtimeShipInFleet(position, (float)ship.CalcShipSpeed(component, null, speedBonuses), position.Quantity, ship.Type,
					ship.CalcShipHitPoints(component, null, hitPointBonuses))
				{
					// Waves stand one behind the other on each side of the centre, the cells across.
					Position = new SVector3(SharedConstants.BattleCenterX + (teamId == 0 ? -1 : 1) * (5 + 3 * position.WaveRowIndex), 0,
						SharedConstants.BattleCenterY + 3 * (position.WaveColumnIndex - SharedConstants.AttackLinesTotal / 2)),
					PrimaryWeaponPower = weaponPower(ship, component.PrimaryDmg, component.PrimaryArmamentType),
					SecondaryWeaponPower = weaponPower(ship, component.SecondaryDmg, component.SecondaryArmamentType),
					ExtraWeaponPower = weaponPower(ship, component.ExtraDmg, component.ExtraArmamentType)
				});
			}
			if (fleetId == null)
			{
				var moduleHitPointBonuses = repo.UserBonusRepo.GetUserUserBonusesByType(userId, BonusType.IncreaseModulesHitpoints).ToList();
				foreach (var module in repo.ModuleRepo.GetUserModules(userId))
				{
					var component = repo.ModuleComponentsRepo.GetByType(module.Type);
					side.RealtimeModules.Add(new RealtimeModule(module.Id, module.CalcModuleHitPoints(component, moduleHitPointBonuses), module.Type,
						module.CalcModuleWeaponPower(component.WeaponPower, null, repo.UserBonusRepo.GetUserUserModuleBonusesByWeaponType(userId, component.ArmamentType).ToList()))
					{
						// The station keeps its layout (a cell a unit) behind its waves.
						Position = new SVector3(SharedConstants.BattleCenterX - 20 + module.CoordX, 0, SharedConstants.BattleCenterY + module.CoordY),
						Rotation = module.Rotation
					});
				}
			}
			return side;
		}

		/// <summary>
		/// Each ship aimed at a module (AttackModuleInBattle) takes its weapons' power a second off
		/// the module's hit points; the module's quantity is the part of its hit points left.
		/// </summary>
		void HitModules(RealtimeBattle battle, double seconds)
		{
			var modules = battle.Fleets.SelectMany(f => f.RealtimeModules).ToList();
			foreach (var ship in battle.Fleets.SelectMany(f => f.RealtimeShips).Where(s => s.AimedModule != null && s.Quantity > 0))
			{
				var module = modules.FirstOrDefault(m => m.ModuleId == ship.AimedModule && m.Quantity > 0);
				if (module != null)
				{
					var damage = (ship.PrimaryWeaponPower + ship.SecondaryWeaponPower + ship.ExtraWeaponPower) * ship.Quantity * seconds;
					module.Quantity = Math.Max(0, module.Quantity - damage / module.HitPoints);
				}
			}
		}

		void SendBattleUpdate(RealtimeBattle battle)
		{
			var parameters = new Dictionary<byte, object> { { 0, battle.Id }, { 1, (int)(battle.SecondsLeft / timeScale) }, { 2, Utils.Serialize(battle.Fleets) } };
			foreach (var side in battle.Fleets.Where(x => x.IsWantData))
			{
				Send(side.UserId, EventCode.RealtimeBattleUpdate, parameters);
			}
		}

		/// <summary>
		/// The side with the larger total of its ships' and modules' hit points wins (equal totals:
		/// no winner); the loser's ships in the battle are lost and its fleet's cargo is the
		/// winner's loot (a station has none; one that wins takes the loot into its stock).
		/// </summary>
		void EndBattle(RealtimeBattle battle)
		{
			battles.Remove(battle.Id);
			var totals = battle.Fleets.Select(f => f.RealtimeShips.Sum(s => s.HitPoints * s.Quantity) + f.RealtimeModules.Sum(m => m.HitPoints * m.Quantity)).ToList();
			var result = new BattleOutputParams { UserFleetsOfBattle = battle.Fleets };
			result.WinnerTeamId = totals[0] == totals[1] ? (int?)null : totals[0] > totals[1] ? battle.Fleets[0].TeamId : battle.Fleets[1].TeamId;
			var fleets = battle.Fleets.Where(f => f.FleetId != null).Select(f => repo.FleetRepo.GetById(f.FleetId.Value)).ToList();
			var stations = battle.Fleets.Where(f => f.FleetId == null).Select(f => repo.UserRepo.GetById(f.UserId)).ToList();
			fleets.ForEach(f => f.IsInBattle = false);
			stations.ForEach(u => u.IsInBattle = false);
			if (result.WinnerTeamId != null)
			{
				var winner = battle.Fleets.First(f => f.TeamId == result.WinnerTeamId);
				var loser = battle.Fleets.First(f => f.TeamId != result.WinnerTeamId);
				// A station's side carries no cargo: an empty fleet stands for it.
				var loserFleet = fleets.FirstOrDefault(f => f.Id == loser.FleetId) ?? new Fleet();
				loser.RealtimeShips.ForEach(s => s.Quantity = 0);
				var lost = loser.RealtimeShips.Select(s => s.ShipInFleet.ShipId).ToList();
				db.Table<Ship>().RemoveAll(s => lost.Contains(s.Id));
				db.Table<ShipTacticsPosition>().RemoveAll(p => lost.Contains(p.ShipId));
				winner.Loot = new Loot
				{
					DarkMatterLoot = (long)loserFleet.DarkMatterInWarehouse,
					SilverLoot = (long)loserFleet.SilverInWarehouse,
					AlloysLoot = (long)loserFleet.AlloysInWarehouse,
					ElectronicsLoot = (long)loserFleet.ElectronicsInWarehouse,
					HeliumLoot = (long)loserFleet.HeliumInWarehouse
				};
				var winnerFleet = fleets.FirstOrDefault(f => f.Id == winner.FleetId);
				if (winnerFleet != null)
				{
					winnerFleet.DarkMatterInWarehouse += winner.Loot.DarkMatterLoot;
					winnerFleet.SilverInWarehouse += winner.Loot.SilverLoot;
					winnerFleet.AlloysInWarehouse += winner.Loot.AlloysLoot;
					winnerFleet.ElectronicsInWarehouse += winner.Loot.ElectronicsLoot;
					winnerFleet.HeliumInWarehouse += winner.Loot.HeliumLoot;
				}
				else
				{
					var station = stations.First();
					station.DarkMatter += winner.Loot.DarkMatterLoot;
					station.Silver += winner.Loot.SilverLoot;
					station.Alloys += winner.Loot.AlloysLoot;
					station.Electronics += winner.Loot.ElectronicsLoot;
					station.Helium += winner.Loot.HeliumLoot;
				}
				loserFleet.DarkMatterInWarehouse = loserFleet.SilverInWarehouse = loserFleet.AlloysInWarehouse = loserFleet.ElectronicsInWarehouse = loserFleet.HeliumInWarehouse = 0;
				loserFleet.Speed = Calculator.CalcFleetSpeed(new List<Ship>(), null, null, null);
				result.UsersLoot[winner.UserId] = winner.Loot;
			}
			if (stations.Count > 0)
			{
				PushToAll(stations.ToArray());
			}
			PushToAll(fleets.ToArray());
			var parameters = new Dictionary<byte, object> { { 0, battle.Id }, { 1, Utils.Serialize(result) } };
			foreach (var userId in battle.Fleets.Select(f => f.UserId).Distinct())
			{
				Send(userId, EventCode.RealtimeBattleResult, parameters);
			}
			Log(string.Format("Battle {0} ended: hit points {1} (team 0) to {2} (team 1), winner team {3}", battle.Id, totals[0], totals[1], result.WinnerTeamId));
		}
	}
}
