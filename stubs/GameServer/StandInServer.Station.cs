// Plain stand-in of the game server: the requests of the space station, modules, ships' construction and technologies (ConstructModule, RelocateModule, UpgradeModule, DemolishModule, ConstructShip, DecommissionShip, ResearchTechnology, GetStarInfo).
// Each takes the checks, costs and times the client's screens take before sending (Verification,
// Calculator); an instant one also pays the imperials the screen shows and ends at once (start = end).
// Constructions and research are finished at their end by the once-a-second ticker (StandInServer.Fleets.cs)
// and at any request; each finished one completes its guide task (a UserGuideProgress row with its reward).
using System;
using System.Collections.Generic;
using System.Linq;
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
			FinishDue();
			switch (code)
			{
				case RequestCode.ConstructModule:
					return ConstructModule(user, (ModuleType)Convert.ToInt32(arg(0)), Convert.ToBoolean(arg(1)), Convert.ToInt32(arg(2)), Convert.ToInt32(arg(3)), (ModuleRotation)Convert.ToInt32(arg(4)));
				case RequestCode.RelocateModule:
					return RelocateModule(user, repo.ModuleRepo.GetById(Convert.ToInt32(arg(0))), Convert.ToInt32(arg(1)), Convert.ToInt32(arg(2)), (ModuleRotation)Convert.ToInt32(arg(3)));
				case RequestCode.UpgradeModule:
					return UpgradeModule(user, repo.ModuleRepo.GetById(Convert.ToInt32(arg(0))), Convert.ToBoolean(arg(1)));
				case RequestCode.DemolishModule:
					return DemolishModule(user, repo.ModuleRepo.GetById(Convert.ToInt32(arg(0))));
				case RequestCode.ConstructShip:
					return ConstructShip(user, repo.ShipComponentsRepo.GetByType((ShipType)Convert.ToInt32(arg(0))), Convert.ToInt32(arg(1)), Convert.ToBoolean(arg(2)));
				case RequestCode.DecommissionShip:
					return DecommissionShip(user, repo.ShipRepo.GetUserShip(user.Id, Convert.ToInt32(arg(0))), Convert.ToInt32(arg(1)));
				case RequestCode.ResearchTechnology:
					return ResearchTechnology(user, repo.TechnologyRepo.GetById(Convert.ToInt32(arg(0))), Convert.ToBoolean(arg(1)));
				case RequestCode.GetStarInfo:
					var star = repo.StarRepo.GetById(Convert.ToInt32(arg(0)));
					return star == null ? Reply.Fail("Common.ServerError") : Reply.Ok(star);
				default:
					return null;
			}
		}

		/// <summary>
		/// A new module at the place asked for, with CanConstructModule (place included) or, bought,
		/// CanBuyModule; it costs the resources of level 0 and takes the construction time.
		/// </summary>
		Reply ConstructModule(User user, ModuleType type, bool isBuyCompleted, int x, int y, ModuleRotation rotation)
		{
			var mc = repo.ModuleComponentsRepo.GetByType(type);
			if (mc == null)
			{
				return Reply.Fail("Common.ServerError");
			}
			var verification = new Verification(repo);
			string message;
			if (!(isBuyCompleted
				? verification.CanBuyModule(out message, user, x, y, rotation, type, mc, true)
				: verification.CanConstructModule(out message, user, x, y, rotation, type, mc, true)))
			{
				return Reply.Fail(message);
			}
			var module = new Module { Id = NextId<Module>(), UserId = user.Id, Type = type, Level = 1, CoordX = x, CoordY = y, Rotation = rotation };
			if (!verification.CanDemolishModule(user, mc, module, repo.ModuleRepo.GetUserModules(user.Id).ToList(), false, out message))
			{
				return Reply.Fail(message);
			}

			var seconds = PayForModule(user, null, mc, isBuyCompleted);
			Start(module, seconds);
			repo.ModuleRepo.AddOrUpdate(module);
			PushToAll(module);
			Push(user.Id, user);
			CompleteGuide(module);
			return Reply.Ok((int)seconds);
		}

		/// <summary>
		/// Moves a module where the station's placing view shows it green: CanBuildModuleInPlace
		/// among the other modules, and CanDemolishModule with it at the new place.
		/// </summary>
		Reply RelocateModule(User user, Module module, int x, int y, ModuleRotation rotation)
		{
			if (module == null || module.UserId != user.Id)
			{
				return Reply.Fail("Common.VerificationError");
			}
			var others = repo.ModuleRepo.GetUserModules(user.Id).Where(m => m.Id != module.Id).ToList();
			var verification = new Verification(repo);
			if (!verification.CanBuildModuleInPlace(x, y, rotation, module.Type, others))
			{
				return Reply.Fail("ModuleInfo.CantConstractInThisPlace");
			}
			string message;
			var before = Tuple.Create(module.CoordX, module.CoordY, module.Rotation);
			Place(module, x, y, rotation);
			if (!verification.CanDemolishModule(user, repo.ModuleComponentsRepo.GetByType(module.Type), module, repo.ModuleRepo.GetUserModules(user.Id).ToList(), false, out message))
			{
				Place(module, before.Item1, before.Item2, before.Item3);
				return Reply.Fail(message);
			}
			PushToAll(module);
			return Reply.Ok(true);
		}

		/// <summary>
		/// The next level, with CanUpgradeModule or, instant, CanBuyModuleUpgrade; it costs what the
		/// panel shows for the current level.
		/// </summary>
		Reply UpgradeModule(User user, Module module, bool isInstant)
		{
			var verification = new Verification(repo);
			if (module == null || module.UserId != user.Id
				|| !(isInstant ? verification.CanBuyModuleUpgrade(user, module) : verification.CanUpgradeModule(user, module)))
			{
				return Reply.Fail("Common.VerificationError");
			}
			var mc = repo.ModuleComponentsRepo.GetByType(module.Type);
			var seconds = PayForModule(user, module, mc, isInstant);
			module.Level++;
			Start(module, seconds);
			PushToAll(module);
			Push(user.Id, user);
			CompleteGuide(module);
			return Reply.Ok((int)seconds);
		}

		/// <summary>
		/// Removes a module that CanDemolishModule allows and gives back the share the panel's
		/// confirmation shows. The client keeps rows it is sent, so the removed one goes out with
		/// no owner (UserId 0).
		/// </summary>
		Reply DemolishModule(User user, Module module)
		{
			if (module == null)
			{
				return Reply.Fail("Common.VerificationError");
			}
			var mc = repo.ModuleComponentsRepo.GetByType(module.Type);
			string message;
			if (!new Verification(repo).CanDemolishModule(user, mc, module, repo.ModuleRepo.GetUserModules(user.Id).ToList(), true, out message))
			{
				return Reply.Fail(message);
			}
			var share = SharedConstants.ShipAndModuleDestroyReturnResourcesPercentage / 100f;
			module.Level -= 1;
			Pay(user, -(Calculator.CalcModuleReqDarkMatter(module, mc) * share), -(Calculator.CalcModuleReqSilver(module, mc) * share),
				-(Calculator.CalcModuleReqAlloys(module, mc) * share), -(Calculator.CalcModuleReqElectronics(module, mc) * share),
				-(Calculator.CalcModuleReqHelium(module, mc) * share));
			module.Level += 1;
			repo.ModuleRepo.Delete(module);
			module.UserId = 0;
			PushToAll(module);
			Push(user.Id, user);
			return Reply.Ok(true);
		}

		/// <summary>
		/// Ships of a type at the station, with CanConstructShip or, instant, CanBuyShip; the
		/// quantity times each ship's resources and time.
		/// </summary>
		Reply ConstructShip(User user, ShipComponents sc, int quantity, bool isInstant)
		{
			var verification = new Verification(repo);
			if (sc == null || quantity <= 0
				|| !(isInstant ? verification.CanBuyShip(quantity, user, sc) : verification.CanConstructShip(quantity, user, sc)))
			{
				return Reply.Fail("Common.VerificationError");
			}
			var urt = repo.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, sc.ReqTechnologyId);
			Pay(user, quantity * Calculator.CalcShipConstructionReqDarkMatter(null, sc, urt), quantity * Calculator.CalcShipConstructionReqSilver(null, sc, urt),
				quantity * Calculator.CalcShipConstructionReqAlloys(null, sc, urt), quantity * Calculator.CalcShipConstructionReqElectronics(null, sc, urt),
				quantity * Calculator.CalcShipConstructionReqHelium(null, sc, urt));
			// The panel shows this time, with the boosters it reads.
			var seconds = quantity * Calculator.CalcShipConstructionTimeSec(null, sc, urt, Boosters(user, BonusType.DecreaseModulesConstructionTime));
			if (isInstant)
			{
				user.Imperials -= Calculator.CalcShipConstructionCostImperials(null, quantity, sc, urt);
				seconds = 0;
			}
			var now = DateTime.Now;
			var ship = new Ship { Id = NextId<Ship>(), UserId = user.Id, Type = sc.Type, Quantity = quantity, IsUnderConstruction = seconds > 0,
				ConstructionStartDate = now, ConstructionEndDate = now.AddSeconds(seconds) };
			repo.ShipRepo.AddOrUpdate(ship);
			Push(user.Id, ship);
			Push(user.Id, user);
			return Reply.Ok((int)seconds);
		}

		/// <summary>
		/// Scraps that many ships of a row and gives back the share the confirmation shows; a row
		/// left empty is removed (sent with Quantity 0 and no owner).
		/// </summary>
		Reply DecommissionShip(User user, Ship ship, int quantity)
		{
			if (ship == null || ship.IsUnderConstruction || quantity <= 0 || quantity > ship.Quantity)
			{
				return Reply.Fail("Common.VerificationError");
			}
			var sc = repo.ShipComponentsRepo.GetByType(ship.Type);
			var share = quantity * SharedConstants.ShipAndModuleDestroyReturnResourcesPercentage / 100f;
			Pay(user, -(Calculator.CalcShipConstructionReqDarkMatter(ship, sc, null) * share), -(Calculator.CalcShipConstructionReqSilver(ship, sc, null) * share),
				-(Calculator.CalcShipConstructionReqAlloys(ship, sc, null) * share), -(Calculator.CalcShipConstructionReqElectronics(ship, sc, null) * share),
				-(Calculator.CalcShipConstructionReqHelium(ship, sc, null) * share));
			ship.Quantity -= quantity;
			if (ship.Quantity <= 0)
			{
				repo.ShipRepo.Delete(ship);
				ship.UserId = 0;
			}
			Push(user.Id, ship);
			Push(user.Id, user);
			return Reply.Ok(quantity);
		}

		/// <summary>
		/// The next level of a technology, with the checks of the panel's research buttons:
		/// IsEnoughResourcesForTechnology, the required technology's level
		/// (IsUserResearchedReqTechnologyToLevel), no other research (IsUserResearchingTech) and the
		/// station level (IsHasRequiredBaseLvl); instant also needs the imperials.
		/// </summary>
		Reply ResearchTechnology(User user, Technology tech, bool isInstant)
		{
			if (tech == null)
			{
				return Reply.Fail("Common.ServerError");
			}
			var verification = new Verification(repo);
			var urt = repo.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, tech.Id);
			if (!verification.IsEnoughResourcesForTechnology(tech, user, urt)
				|| (tech.ReqTechnologyId.HasValue && !verification.IsUserResearchedReqTechnologyToLevel(user, tech))
				|| verification.IsUserResearchingTech(user)
				|| !Calculator.IsHasRequiredBaseLvl(tech, urt, repo.ModuleRepo.GetUserSpaceStationLevel(user.Id))
				|| (isInstant && user.Imperials < Calculator.CalcTechResearchCostImperials(tech, urt)))
			{
				return Reply.Fail("Common.VerificationError");
			}
			Pay(user, Calculator.CalcTechResearchReqDarkMatter(tech, urt), Calculator.CalcTechResearchReqSilver(tech, urt), Calculator.CalcTechResearchReqAlloys(tech, urt),
				Calculator.CalcTechResearchReqElectronics(tech, urt), Calculator.CalcTechResearchReqHelium(tech, urt));
			var seconds = Calculator.CalcTechResearchTimeSec(tech, urt, Boosters(user, BonusType.DecreaseTechsResearchTime));
			if (isInstant)
			{
				user.Imperials -= Calculator.CalcTechResearchCostImperials(tech, urt);
				seconds = 0;
			}
			if (urt == null)
			{
				urt = new UserResearchedTechnology { UserId = user.Id, TechnologyId = tech.Id };
				repo.UserResearchedTechnologyRepo.AddOrUpdate(urt);
			}
			var now = DateTime.Now;
			urt.Level++;
			urt.IsResearching = seconds > 0;
			if (!urt.IsResearching)
			{
				UpdateBonuses(user);
				CompleteGuide(urt);
			}
			urt.ResearchStartDate = now;
			urt.ResearchEndDate = now.AddSeconds(seconds);
			PushToAll(urt);
			Push(user.Id, user);
			return Reply.Ok((int)seconds);
		}

		/// <summary>
		/// Ends the constructions and research whose end date has passed (the repositories' own
		/// queries), pushes them (modules and research to every player, ships to their owners),
		/// rebuilds the owners' bonuses and completes their guide tasks. Answers whether anything ended.
		/// </summary>
		bool FinishDue()
		{
			var modules = repo.ModuleRepo.GetConstructionCompletedModules().ToList();
			foreach (var module in modules)
			{
				module.IsUnderConstruction = false;
				PushToAll(module);
				UpdateBonuses(repo.UserRepo.GetById(module.UserId));
				CompleteGuide(module);
			}
			var ships = repo.ShipRepo.GetConstructionCompletedShips().ToList();
			foreach (var ship in ships)
			{
				ship.IsUnderConstruction = false;
				Push(ship.UserId, ship);
			}
			var urts = repo.UserResearchedTechnologyRepo.GetResearchingCompleteTechnologies().ToList();
			foreach (var urt in urts)
			{
				urt.IsResearching = false;
				PushToAll(urt);
				UpdateBonuses(repo.UserRepo.GetById(urt.UserId));
				CompleteGuide(urt);
			}
			return modules.Count + ships.Count + urts.Count > 0;
		}

		/// <summary>
		/// The guide task a finished construction (level 1) or upgrade completes, for the guides'
		/// lists (GuidesWindow): connection chambers have none there.
		/// </summary>
		void CompleteGuide(Module module)
		{
			if (module.IsUnderConstruction || Calculator.IsConnectionChamber(module.Type))
			{
				return;
			}
			var mc = repo.ModuleComponentsRepo.GetByType(module.Type);
			// GuideInfoWindow's reward is the share of what the level before cost (level 0: the blueprint's cost).
			var before = new Module { Type = module.Type, Level = module.Level - 1 };
			AddGuideProgress(new UserGuideProgress { UserId = module.UserId, GuideType = module.Level == 1 ? GuideType.BuildModule : GuideType.UpgradeModule,
				ModuleComponentType = module.Type, CurrentValue = module.Level },
				Calculator.CalcModuleReqDarkMatter(before, mc), Calculator.CalcModuleReqSilver(before, mc), Calculator.CalcModuleReqAlloys(before, mc),
				Calculator.CalcModuleReqElectronics(before, mc), Calculator.CalcModuleReqHelium(before, mc));
		}

		/// <summary>
		/// The guide task a finished research completes: the technology to its new level.
		/// </summary>
		void CompleteGuide(UserResearchedTechnology urt)
		{
			var tech = repo.TechnologyRepo.GetById(urt.TechnologyId);
			// GuideInfoWindow's reward is the share of what the level before cost (none: not opened).
			var before = urt.Level == 1 ? null : new UserResearchedTechnology { TechnologyId = tech.Id, Level = urt.Level - 1 };
			AddGuideProgress(new UserGuideProgress { UserId = urt.UserId, GuideType = GuideType.StudyTechnology, TechnologyId = tech.Id, CurrentValue = urt.Level },
				Calculator.CalcTechResearchReqDarkMatter(tech, before), Calculator.CalcTechResearchReqSilver(tech, before), Calculator.CalcTechResearchReqAlloys(tech, before),
				Calculator.CalcTechResearchReqElectronics(tech, before), Calculator.CalcTechResearchReqHelium(tech, before));
		}

		/// <summary>
		/// Adds the completed task with the reward GuideInfoWindow shows for it,
		/// SharedConstants.RewardPercentageForTask percent of the cost (no imperials), and pushes it.
		/// </summary>
		void AddGuideProgress(UserGuideProgress progress, double darkMatter, double silver, double alloys, double electronics, double helium)
		{
			var share = SharedConstants.RewardPercentageForTask / 100d;
			progress.Id = NextId<UserGuideProgress>();
			progress.IsCompleted = true;
			progress.RewardDarkMatter = share * darkMatter;
			progress.RewardSilver = share * silver;
			progress.RewardAlloys = share * alloys;
			progress.RewardElectronics = share * electronics;
			progress.RewardHelium = share * helium;
			repo.UserGuideProgressRepo.AddOrUpdate(progress);
			Push(progress.UserId, progress);
		}

		/// <summary>
		/// Takes the resources from the user (negative amounts give them back).
		/// </summary>
		static void Pay(User user, double darkMatter, double silver, double alloys, double electronics, double helium)
		{
			user.DarkMatter -= darkMatter;
			user.Silver -= silver;
			user.Alloys -= alloys;
			user.Electronics -= electronics;
			user.Helium -= helium;
		}

		/// <summary>
		/// The user's bonuses of a type, as the panels read them for the times they show.
		/// </summary>
		List<UserBonus> Boosters(User user, BonusType type)
		{
			return repo.UserBonusRepo.GetUserUserBonusesByType(user.Id, type).ToList();
		}

		/// <summary>
		/// Takes what the panel shows for the level before (null for a new module) and, bought at once, its
		/// imperials; gives the seconds it takes, none when bought at once.
		/// </summary>
		double PayForModule(User user, Module before, ModuleComponents mc, bool isInstant)
		{
			Pay(user, Calculator.CalcModuleReqDarkMatter(before, mc), Calculator.CalcModuleReqSilver(before, mc), Calculator.CalcModuleReqAlloys(before, mc),
				Calculator.CalcModuleReqElectronics(before, mc), Calculator.CalcModuleReqHelium(before, mc));
			if (isInstant)
			{
				user.Imperials -= Calculator.CalcModuleCostImperials(before, mc);
				return 0;
			}
			return Calculator.CalcModuleConstructionOrUpgradeTimeSec(before, mc, Boosters(user, BonusType.DecreaseModulesConstructionTime));
		}

		/// <summary>
		/// Starts a construction of that many seconds; 0 ends it at once.
		/// </summary>
		static void Start(Module module, double seconds)
		{
			var now = DateTime.Now;
			module.IsUnderConstruction = seconds > 0;
			module.ConstructionStartDate = now;
			module.ConstructionEndDate = now.AddSeconds(seconds);
		}

		static void Place(Module module, int x, int y, ModuleRotation rotation)
		{
			module.CoordX = x;
			module.CoordY = y;
			module.Rotation = rotation;
		}
	}
}
