/*
 * Computes game-balance values for a space-strategy model: player and alliance ratings, ship,
 * module and technology stats, build and research costs and times, fleet capacity, resource
 * storage, and map movement. Many stats use a band multiplier chosen by level, times a base value,
 * times the summed percentage bonuses. Costs and times instead grow through PeriodicFunction's
 * compounding steps. Time results subtract their bonuses as plain seconds and never drop below 10,
 * and CalcAnyObjectCostImperials turns such times into an Imperials price. The recalculation
 * methods at the end rebuild a user's permanent bonuses from modules, technologies and alliance
 * type through RepoContainer, reusing preloaded lists when the caller supplies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using OpenTK;
using SharedLib.Data;

namespace SharedLib
{
	/// <summary>
	/// Stateless helpers except for the shared rnd field; most are extension methods on entities,
	/// so a null receiver reaches the method body instead of failing at the call.
	/// </summary>
	public static class Calculator
	{
		/// <summary>
		/// Base limit plus the bonus sum, with the sum truncated toward zero; for example an
		/// initial value of 10 plus bonuses 2.5 and 1.0 gives 10 + 3 = 13.
		/// </summary>
		public static long CalcMaxNumberOfMembers(this Alliance alliance,
			List<UserBonus> userUserBonusesOfType)
		{
			var resault = SharedConstants.AllianceMaxMembersInitial +
				(long)userUserBonusesOfType.Sum(x => x.CurrentBonusValue);

			return resault;
		}

		/// <summary>
		/// Computes the module, technology and ship parts separately and hands them to the
		/// four-argument overload, which adds the PvP and PvE ratings stored on the user.
		/// </summary>
		public static long CalcUserRating(
			User user,
			List<Module> userModules,
			ILookup<int, UserResearchedTechnology> urtByTech,
			List<Ship> userShips,
			Dictionary<ModuleType, ModuleComponents> moduleComponents,
			Dictionary<int, Technology> techs,
			Dictionary<ShipType, ShipComponents> shipComponents,
			List<UserBonus> increaseRatingBonuses)
		{
			return CalcUserRating(
				user,
				CalcUserModuleRating(user, userModules, urtByTech, moduleComponents, increaseRatingBonuses),
				CalcUserTechRating(user, urtByTech, techs, increaseRatingBonuses),
				CalcUserShipRating(user, urtByTech, userShips, techs, shipComponents, increaseRatingBonuses));
		}

		/// <summary>
		/// Plain sum; for example module 500, tech 300, ship 200, RatingPVP 40 and RatingPVE 10
		/// give 1050.
		/// </summary>
		public static long CalcUserRating(
			User user,
			long moduleRating,
			long techRating,
			long shipRating)
		{
			var rating = 0L;

			//module rating
			rating += moduleRating;

			//tech rating
			rating += techRating;

			//ship rating
			rating += shipRating;

			rating += user.RatingPVP;
			rating += user.RatingPVE;

			return rating;
		}

		/// <summary>
		/// Indexing moduleComponents by module type throws KeyNotFoundException for any module
		/// whose type has no components entry.
		/// </summary>
		public static long CalcUserModuleRating(User user, List<Module> userModules, ILookup<int, UserResearchedTechnology> urtByTech, Dictionary<ModuleType, ModuleComponents> moduleComponents, List<UserBonus> increaseRatingBonuses)
		{
			var rating = 0L;
			foreach (var module in userModules)
			{
				rating += CalcModuleAddedRatingPts(module, moduleComponents[module.Type], increaseRatingBonuses);
			}

			return rating;
		}
		/// <summary>
		/// The lookup is keyed by technology id, and only the first record of each group is
		/// counted, so duplicate records for one technology add nothing.
		/// </summary>
		public static long CalcUserTechRating(User user,
			ILookup<int, UserResearchedTechnology> urtByTech,
			Dictionary<int, Technology> techs,
			List<UserBonus> increaseRatingBonuses)
		{
			var rating = 0L;

			foreach (var urt in urtByTech.Select(x=> x.FirstOrDefault()))
			{
				// Skips a group that yields no record.
				if (urt == null) continue;

				// techs must contain every researched technology id, otherwise the indexer throws.
				rating += CalcAddedRatingPts(techs[urt.TechnologyId], urt, increaseRatingBonuses);

			}

			return rating;
		}

		/// <summary>
		/// A missing key in an ILookup yields an empty sequence, so ships whose required tech has
		/// no record get a null urt and the 1.0 level multiplier in CalcShipAnyParam.
		/// </summary>
		public static long CalcUserShipRating(User user, ILookup<int, UserResearchedTechnology> urtByTech, List<Ship> userShips, Dictionary<int, Technology> techs, Dictionary<ShipType, ShipComponents> shipComponents, List<UserBonus> increaseRatingBonuses)
		{
			var rating = 0L;
			foreach (var ship in userShips)
			{
				var comp = shipComponents[ship.Type];
				rating += CalcShipAddedRatingPts(ship, (long)ship.Quantity, comp, urtByTech[comp.ReqTechnologyId].FirstOrDefault(), increaseRatingBonuses);
			}

			return rating;
		}

		/// <summary>
		/// Alliance score is the sum of members' RatingOverall plus the bonus total for the
		/// alliance's government type; the result is truncated to long.
		/// </summary>
		public static long CalcRatingPts(this Alliance alliance, List<User> users,
										List<UserBonus> usersAnarchyUserBonuses,
										List<UserBonus> usersDemocraticUserBonuses,
										List<UserBonus> usersSocialismUserBonuses,
										List<UserBonus> usersDictatorshipUserBonuses)
		{
			double allianceMembersRatingSum = 0;

			allianceMembersRatingSum = users
				.FindAll(u => u.AllianceId == alliance.Id)
				.Sum(u => u.RatingOverall);

			// Only member ids are passed on, so AdditionalAllianceBonus can match user bonuses by
			// UserId.
			var allianceUsers = users.FindAll(x => x.AllianceId == alliance.Id).Select(x => x.Id).ToList();

			var resultAllianceBonus = AdditionalAllianceBonus(alliance, allianceUsers, usersAnarchyUserBonuses, usersDemocraticUserBonuses, usersSocialismUserBonuses, usersDictatorshipUserBonuses);

			var allianceRatingPts = allianceMembersRatingSum + resultAllianceBonus;

			return (long)allianceRatingPts;
		}

		/// <summary>
		/// Selects the bonus list that matches the alliance type and keeps only entries owned by
		/// the given members, then sums their CurrentBonusValue.
		/// </summary>
		public static double AdditionalAllianceBonus(
			Alliance alliance,
			List<int> allianceUserIds,
			List<UserBonus> usersAnarchyUserBonuses,
			List<UserBonus> usersDemocraticUserBonuses,
			List<UserBonus> usersSocialismUserBonuses,
			List<UserBonus> usersDictatorshipUserBonuses)
		{
			var usersUserBonuses = new List<UserBonus>();

			switch (alliance.Type)
			{
				case AllianceType.Anarchy:
					usersUserBonuses = usersAnarchyUserBonuses.FindAll(ub => allianceUserIds.Contains(ub.UserId));
					break;
				case AllianceType.Democratic:
					usersUserBonuses = usersDemocraticUserBonuses.FindAll(ub => allianceUserIds.Contains(ub.UserId));
					break;
				case AllianceType.Socialism:
					usersUserBonuses = usersSocialismUserBonuses.FindAll(ub => allianceUserIds.Contains(ub.UserId));
					break;
				case AllianceType.Dictatorship:
					usersUserBonuses = usersDictatorshipUserBonuses.FindAll(ub => allianceUserIds.Contains(ub.UserId));
					break;
				// An unlisted alliance type keeps the empty list, so the sum is 0.
				default:
					break;
			}

			return usersUserBonuses.Sum(x=> x.CurrentBonusValue);
		}


		#region ship//tech//module
		/// <summary>
		/// Switching on the nullable value works after the null check; any armament type not listed
		/// falls through to 1.
		/// </summary>
		public static int GetArmamentRadius(ArmamentType? armamentType)
		{
			if (armamentType == null) return 0;

			switch (armamentType)
			{
				case ArmamentType.Laser: return 4; //AbilityType.ActiveDelayedDetonationMiningShell
				case ArmamentType.Blaster: return 2; //AbilityType.ActiveEMPMissile
				case ArmamentType.Missile: return 8; //AbilityType.ActiveGuidedMissile
				case ArmamentType.HeavyGun: return 6; //AbilityType.ActiveContactDetonationMiningShell
			}

			return 1;
		}

		/// <summary>
		/// How close to the center the bombs will hit
		/// </summary>
		public static float GetArmamentOptimalRadius(ArmamentType? armamentType)
		{
			if (armamentType == null) return 0;

			switch (armamentType)
			{
				case ArmamentType.Laser: return GetArmamentRadius(armamentType) / 2f; //AbilityType.ActiveDelayedDetonationMiningShell
				case ArmamentType.Blaster: return 0; //AbilityType.ActiveEMPMissile
				case ArmamentType.Missile: return GetArmamentRadius(armamentType); //AbilityType.ActiveGuidedMissile
				case ArmamentType.HeavyGun: return GetArmamentRadius(armamentType); //AbilityType.ActiveContactDetonationMiningShell
			}

			return 0f;
		}

		/// <summary>
		/// Every non-null armour type gets radius 1.
		/// </summary>
		public static int GetArmourRadius(ArmourType? armourType)
		{
			if (armourType == null) return 0;

			return 1;
		}
		/// <summary>
		/// Requried<see cref="DarkMatter"/> by count considering <paramref name="reqUrt"/>
		/// </summary>
		public static long CalcShipConstructionReqDarkMatter(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt)
		{
			return CalcShipConstucstionReqAnyResource(shipComponents.ReqDarkMatter, reqUrt);
		}

		/// <summary>
		/// Requried<see cref="Silver"/> by count considering <paramref name="reqUrt"/>
		/// </summary>
		public static long CalcShipConstructionReqSilver(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt)
		{
			return CalcShipConstucstionReqAnyResource(shipComponents.ReqSilver, reqUrt);
		}

		/// <summary>
		/// Requried<see cref="Alloys"/> by count considering <paramref name="reqUrt"/>
		/// </summary>
		public static long CalcShipConstructionReqAlloys(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt)
		{
			return CalcShipConstucstionReqAnyResource(shipComponents.ReqAlloys, reqUrt);
		}

		/// <summary>
		/// Requried<see cref="Electronics"/> by count considering <paramref name="reqUrt"/>
		/// </summary>
		public static long CalcShipConstructionReqElectronics(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt)
		{
			return CalcShipConstucstionReqAnyResource(shipComponents.ReqElectronics, reqUrt);
		}
		/// <summary>
		/// Requried<see cref="Helium"/> by count considering <paramref name="reqUrt"/>
		/// </summary>
		public static long CalcShipConstructionReqHelium(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt)
		{
			return CalcShipConstucstionReqAnyResource(shipComponents.ReqHelium, reqUrt);
		}

		/// <summary>
		/// With level 0 PeriodicFunction returns its input unchanged, so the result is the
		/// component's base requirement cast to long.
		/// </summary>
		private static long CalcShipConstucstionReqAnyResource(long reqResourceInitial, UserResearchedTechnology reqUrt)
		{
			int? reqUrtLvl = null;

			if (reqUrt != null) reqUrtLvl = reqUrt.GetTechTrueLevel();

			return (long)PeriodicFunction(0, reqResourceInitial);
		}

		/// <summary>
		/// Construction time in seconds considering <paramref name="userUserBonusesOfType"/>
		/// </summary>
		public static double CalcShipConstructionTimeSec(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt, List<UserBonus> userUserBonusesOfType)
		{
			int? reqUrtLvl = null;

			if (reqUrt != null) reqUrtLvl = reqUrt.GetTechTrueLevel();

			double result = PeriodicFunction(0, shipComponents.ConstructionTimeSec);

			var userBonus = 0.0;

			if (userUserBonusesOfType != null)
			{
				userBonus = userUserBonusesOfType.Sum(x => x.CurrentBonusValue);
			}

			result = result - userBonus;

			if (result <= 0.0) result = 10.0;
			return result;
		}

		/// <summary>
		/// Requried<see cref="Imperials"/> by count considering <paramref name="reqUrt"/>
		/// </summary>
		public static long CalcShipConstructionCostImperials(this Ship ship, double quantity, ShipComponents shipComponents, UserResearchedTechnology reqUrt)
		{
			var reqTimeSec = ship.CalcShipConstructionTimeSec(shipComponents, reqUrt, new List<UserBonus>()) * quantity;

			return SharedLib.Calculator.CalcAnyObjectCostImperials(reqTimeSec);
		}

		/// <summary>
		/// Passes null instead of reqUrt, so the level multiplier is 1.0 and the speed is only
		/// scaled by the percentage bonuses.
		/// </summary>
		public static double CalcShipSpeed(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt, List<UserBonus> userUserBonusesOfType)
		{
			return CalcShipAnyParam(shipComponents.Speed, null, userUserBonusesOfType);
		}

		public static long CalcShipMiningPower(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt, List<UserBonus> userUserBonusesOfType)
		{
			return (long)CalcShipAnyParam(shipComponents.MiningPower, null, userUserBonusesOfType);
		}

		/// <summary>
		/// Each ship's power is truncated to long before it is multiplied by the ship's fractional
		/// Quantity, then the sum is truncated again; a ship type missing from shipsComponents
		/// makes shipComponent null and the next lookup throws.
		/// </summary>
		public static long CalcShipsMiningPower(List<Ship> ships, List<ShipComponents> shipsComponents, List<UserResearchedTechnology> reqUrts, List<UserBonus> userUserBonusesOfType)
		{
			double resault = 0;

			foreach (var ship in ships)
			{
				var shipComponent = shipsComponents.Find(x => x.Type == ship.Type);
				var reqUrt = reqUrts.Find(x => x.TechnologyId == shipComponent.ReqTechnologyId);

				resault += ship.Quantity * ship.CalcShipMiningPower(shipComponent, reqUrt, userUserBonusesOfType);
			}

			return (long)resault;
		}

		public static long CalcShipHitPoints(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt, List<UserBonus> userUserBonusesOfType)
		{
			return (long)CalcShipAnyParam(shipComponents.HitPoints, null, userUserBonusesOfType);
		}

		public static long CalcShipMaintenanceCostHelium(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt)
		{
			return (long)CalcShipAnyParam(shipComponents.MaintenanceCostHelium, null, new List<UserBonus>());
		}

		public static long CalcShipWarehouse(this Ship ship, ShipComponents shipComponents, UserResearchedTechnology reqUrt)
		{
			return (long)CalcShipAnyParam(shipComponents.Warehouse, null, new List<UserBonus>());
		}

		/// <summary>
		/// The cast binds before the multiplication, so the per-ship value is truncated first; for
		/// example RatingPts 10 at true level 0, not researching, gives 10.5, then 10, then times
		/// quantity 3 gives 30.
		/// </summary>
		public static long CalcShipAddedRatingPts(this Ship ship, long quantity, ShipComponents shipComponents, UserResearchedTechnology reqUrt, List<UserBonus> userUserBonusesOfType)
		{
			return (long)CalcShipAnyParam(shipComponents.RatingPts, reqUrt, userUserBonusesOfType) * quantity;
		}

		/// <summary>
		/// Picks a level multiplier by band and multiplies the base value by it and by (1 +
		/// bonus%/100).
		/// </summary>
		private static double CalcShipAnyParam(double initValue, UserResearchedTechnology reqUrt, List<UserBonus> userUserBonusesOfType)
		{
			var levelPrc = 0.0;

			// No tech, or a tech still being researched to its first level, leaves the multiplier
			// at 1.0.
			if (reqUrt == null ||
				reqUrt.GetTechTrueLevel() == 0 && reqUrt.IsResearching)
			{
				levelPrc = 1.0;
			}
			else if (reqUrt.GetTechTrueLevel() < 10)
			{
				levelPrc = 1.05 * (reqUrt.GetTechTrueLevel() + 1);
			}
			else if (reqUrt.GetTechTrueLevel() >= 10 && reqUrt.GetTechTrueLevel() < 20)
			{
				levelPrc = 1.10 * (reqUrt.GetTechTrueLevel() + 1);
			}
			else if (reqUrt.GetTechTrueLevel() >= 20 && reqUrt.GetTechTrueLevel() < 30)
			{
				levelPrc = 1.20 * (reqUrt.GetTechTrueLevel() + 1);
			}
			else if (reqUrt.GetTechTrueLevel() >= 30)
			{
				levelPrc = 1.40 * (reqUrt.GetTechTrueLevel() + 1);
			}


			var userBonus = 0.0;

			if (userUserBonusesOfType != null)
			{
				userBonus = userUserBonusesOfType.Sum(x => x.CurrentBonusValue);
			}

			// Example: base 100 with multiplier 1.0 and bonuses summing to 20 gives 100 * 1.2 =
			// 120.
			var result = levelPrc * initValue * (1 + userBonus / 100.0);

			return result;
		}

		public static long CalcShipWeaponPower(
			this Ship ship,
			long weaponDefaultPower,
			UserResearchedTechnology reqUrt, List<UserBonus> userUserBonusesOfType)
		{
			return (long)CalcShipAnyParam(weaponDefaultPower, null, userUserBonusesOfType);
		}

		/// <summary>
		/// While a module is under construction, its Level already holds the target level, so one
		/// is subtracted to get the level that is in effect; a null module counts as level 0.
		/// </summary>
		public static int GetModuleTrueLevel(this Module module)
		{
			int level = 0;

			if (module != null)
			{
				if (module.IsUnderConstruction && module.Level > 0)
				{
					level = module.Level - 1;
				}
				else
				{
					level = module.Level;
				}
			}

			return level;
		}

		/// <summary>
		/// A null module passes a null level, which CalcModuleAnyParam treats like level 0 with a
		/// multiplier of 1.0.
		/// </summary>
		public static long CalcModuleAddedRatingPts(
			this Module module,
			ModuleComponents moduleComponents,
			List<UserBonus> userUserBonusesOfType)
		{
			var initValue = (double)moduleComponents.RatingPts;

			return CalcModuleAnyParam(initValue, module?.GetModuleTrueLevel(), userUserBonusesOfType);
		}

		public static double CalcModuleWeaponPower(
			this Module module,
			double weaponDefaultPower,
			UserResearchedTechnology reqUrt,
			List<UserBonus> userUserBonusesOfType)
		{
			return CalcModuleAnyParam(weaponDefaultPower, module?.GetModuleTrueLevel(), userUserBonusesOfType);
		}

		public static long CalcModuleProductionPower(
			this Module module,
			ModuleComponents moduleComponents,
			List<UserBonus> userUserBonusesOfType)
		{
			var initValue = moduleComponents.ProductionPower;

			return CalcModuleAnyParam(initValue, module?.GetModuleTrueLevel(), userUserBonusesOfType);
		}

		/// <summary>
		/// Storage that raiders cannot take grows with PeriodicFunction of the module level and
		/// then with percentage bonuses; resource types not listed get 0.
		/// </summary>
		public static long CalcModuleProtectedWarehouseVolume(this Module module,
			ModuleComponents moduleComponents,
			ResourceType resourceType,
			List<UserBonus> userUserBonusesOfType)
		{
			var level = module?.GetModuleTrueLevel();

			switch (resourceType)
			{
				case ResourceType.DarkMatter:
					return CalcModuleAnyByPeriodical(moduleComponents.WarehouseForDarkMatter, level, userUserBonusesOfType);
				case ResourceType.Silver:
					return CalcModuleAnyByPeriodical(moduleComponents.WarehouseForSilver, level, userUserBonusesOfType);
				case ResourceType.Alloys:
					return CalcModuleAnyByPeriodical(moduleComponents.WarehouseForAlloys, level, userUserBonusesOfType);
				case ResourceType.Electronics:
					return CalcModuleAnyByPeriodical(moduleComponents.WarehouseForElectronics, level, userUserBonusesOfType);
				case ResourceType.Helium:
					return CalcModuleAnyByPeriodical(moduleComponents.WarehouseForHelium, level, userUserBonusesOfType);
				default:
					return 0;
			}
		}

		/// <summary>
		/// Sums the protected storage of every module; First throws if a module type has no
		/// components entry.
		/// </summary>
		public static long CalcProtectedUserWarehouse(
			List<Module> userModules,
			List<ModuleComponents> moduleComponents,
			ResourceType resourceType,
			List<UserBonus> userUserBonusesOfType)
		{
			return userModules.Sum(x => x.CalcModuleProtectedWarehouseVolume(
				moduleComponents.First(y => y.Type == x.Type),
				resourceType,
				userUserBonusesOfType));
		}

		/// <summary>
		/// Only stock above the protected amount counts; for example 5000 Silver with 3000
		/// protected gives 2000, and 2000 with 3000 protected gives 0.
		/// </summary>
		public static double CalcNotProtectedUserWarehouseResourcesCount(User user, ResourceType resType,
																		List<Module> userModules,
																		List<ModuleComponents> moduleComponents,
			List<UserBonus> increaseModulesWarehousesBonuses)
		{
			var protectedWarehouse = CalcProtectedUserWarehouse(userModules,
																moduleComponents,
																resType,
																increaseModulesWarehousesBonuses);

			var userWarehouse = GetUserResourceByType(user, resType);

			if (userWarehouse < protectedWarehouse) return 0;

			return userWarehouse - protectedWarehouse;
		}

		public static double GetUserResourceByType(User user, ResourceType resourceType)
		{
			switch (resourceType)
			{
				case ResourceType.DarkMatter: return user.DarkMatter;
				case ResourceType.Silver: return user.Silver;
				case ResourceType.Alloys: return user.Alloys;
				case ResourceType.Electronics: return user.Electronics;
				case ResourceType.Helium: return user.Helium;
				default:
					return 0;
			}
		}

		public static long CalcModuleHitPoints(this Module module, ModuleComponents moduleComponents, List<UserBonus> userUserBonusesOfType)
		{
			var initValue = moduleComponents.HitPoints;

			return CalcModuleAnyParam(initValue, module?.GetModuleTrueLevel(), userUserBonusesOfType);
		}

		/// <summary>
		/// Both branches end in the static overload; a null module is treated as level 0.
		/// </summary>
		public static double CalcModuleConstructionOrUpgradeTimeSec(
			this Module module,
			ModuleComponents moduleComponents,
			List<UserBonus> userUserBonusesOfType)
		{
			if (module == null)
			{
				return CalcModuleConstructionOrUpgradeTimeSec(moduleComponents, null, userUserBonusesOfType);
			}
			else
			{
				return CalcModuleConstructionOrUpgradeTimeSec(moduleComponents, module.GetModuleTrueLevel(), userUserBonusesOfType);
			}
		}

		/// <summary>
		/// Grows linearly with station level; for example InitMaxQuantity 2 and
		/// AdditionalPerLevelMaxQuantity 1 at station level 3 give 5.
		/// </summary>
		public static int GetModulesMaxCounts(int spaceStationLevel, ModuleComponents moduleComponent)
		{
			return moduleComponent.InitMaxQuantity + (moduleComponent.AdditionalPerLevelMaxQuantity * spaceStationLevel);
		}

		/// <summary>
		/// The level is grown by PeriodicFunction, and the summed bonus is then subtracted in
		/// seconds; for example base 600 at level 2 is 600 * 1.5 * 1.5 = 1350, and a bonus of 100
		/// leaves 1250.
		/// </summary>
		public static double CalcModuleConstructionOrUpgradeTimeSec(
			ModuleComponents moduleComponents,
			int? level,
			List<UserBonus> userUserBonusesOfType = null)
		{
			var result = PeriodicFunction(level.GetValueOrDefault(), moduleComponents.ConstructionTimeSec);

			var userBonus = 0.0;

			if (userUserBonusesOfType != null)
			{
				userBonus = userUserBonusesOfType.Sum(x => x.CurrentBonusValue);
			}

			result = result - userBonus;

			// Keeps the duration positive when the bonuses exceed the scaled time.
			if (result <= 0.0) result = 10;
			return result;
		}

		/// <summary>
		/// First throws when a package item names a card id that is not in cards.
		/// </summary>
		public static long CalcPackageBaseCost(List<PackageItem> packageItems, List<Card> cards)
		{
			long result = 0;
			foreach (var cardInPackage in packageItems)
			{
				var card = cards.First(x => x.Id == cardInPackage.CardId);
				result += card.CostImp * cardInPackage.Quantity;
			}

			return result;
		}
		public static long CardsInPackageCost(Package package)
		{
			return package.CostImp;
		}

		/// <summary>
		/// Percent saved relative to baseCost, truncated before subtraction; for example base 1000
		/// and result 750 give 25, and result 333 gives 100 - 33 = 67. A result above the base
		/// gives a negative value.
		/// </summary>
		public static int CalcPackageDiscountPercentage(long baseCost, long ResultCost)
		{
			// Guards the division and treats a free package as having no discount.
			if (baseCost == 0 || ResultCost == 0) return 0;

			var resault = 100 - (int)((100.0 / baseCost) * ResultCost);
			return resault;
		}

		/// <summary>
		/// Returns the stored per-month count only when the last purchase was in the same calendar
		/// month number as SharedTime.Now; a null record or another month gives 0.
		/// </summary>
		public static int CalcUserPurchasesCountInThisMonth(UserPackagePurchase userPurchasedPackage)
		{
			if (userPurchasedPackage != null)
			{
				if (userPurchasedPackage.LastPurchaseDateTime.Month == SharedTime.Now.Month)
				{
					return userPurchasedPackage.PackagePurchasesCountPerMonth;
				}
			}

			return 0;
		}

		/// <summary>
		/// Recursive growth with one multiplication per level, so the recursion depth equals the
		/// level. Levels at or below zero return the base value. Levels 1, 2, 4, 5, 6, 8 and so on
		/// multiply by 1.5, and levels 3, 7, 11 and so on multiply by 2.5; for example with base
		/// 100, level 1 is 150, level 2 is 225, level 3 is 562.5 and level 4 is 843.75.
		/// </summary>
		public static double PeriodicFunction(int level, double zeroLevelValue)
		{
			if (level <= 0) return zeroLevelValue;

			var firstCoef = 1.5;
			var secondCoef = 2.5;

			var firstPeriodCount = 3;
			var secondPeriodCount = 1;

			// With counts 3 and 1, the test is (level + 4) % 4 < 3, which is false only when level
			// % 4 == 3.
			if (IsInFirstPeriod(level, firstPeriodCount, secondPeriodCount))
			{
				return PeriodicFunction(level - 1, zeroLevelValue) * firstCoef;
			}
			else
			{
				return PeriodicFunction(level - 1, zeroLevelValue) * secondCoef;
			}
		}

		/// <summary>
		/// Integer convenience overload that discards the position within the cycle.
		/// </summary>
		public static bool IsInFirstPeriod(int num, int firstPeriodCount, int secontPeriodCount)
		{
			float _;
			return IsInFirstPeriod(num,
				firstPeriodCount, secontPeriodCount,
				out _);
		}

		/// <summary>
		/// Treats a timeline as repeating cycles: a first phase of firstPeriodCount units, then a
		/// second phase of secondPeriodCount units. periodNum is the position inside the current
		/// cycle. Adding one full cycle before the modulo maps values down to minus one cycle into
		/// the 0..cycle range.
		/// </summary>
		public static bool IsInFirstPeriod(float num,
			float firstPeriodCount, float secondPeriodCount,
			out float periodNum)
		{
			periodNum = (num + firstPeriodCount + secondPeriodCount) % (firstPeriodCount + secondPeriodCount);
			return (int)Math.Floor(periodNum) < firstPeriodCount;
		}

		/// <summary>
		/// Minutes since StartDate are placed on the purchase/pause cycle; for example 60 purchase
		/// and 30 pause minutes at 75 minutes give (75 + 90) % 90 = 75, which is not below 60, so
		/// the package is paused.
		/// </summary>
		public static bool IsPackageNowInNotPausePeriod(Package package, out float periodNum)
		{
			var startDate = package.StartDate;

			var timeFromStartToNow = (SharedTime.Now - startDate).TotalMinutes;

			return IsInFirstPeriod((float)timeFromStartToNow, (float)package.PurchaseTimeMin, (float)package.PurchasePauseTimeMin, out periodNum);
		}
		#endregion

		/// <summary>
		/// Prices the construction or upgrade time without user bonuses.
		/// </summary>
		public static long CalcModuleCostImperials(this Module module, ModuleComponents moduleComponents)
		{
			var reqTimeSec = module.CalcModuleConstructionOrUpgradeTimeSec(moduleComponents, new List<UserBonus>());

			return SharedLib.Calculator.CalcAnyObjectCostImperials(reqTimeSec);
		}

		public static long CalcModuleReqDarkMatter(this Module module, ModuleComponents moduleComponents)
		{
			return CalcModuleAnyByPeriodical(moduleComponents.ReqDarkMatter, module?.GetModuleTrueLevel(), null);
		}

		public static long CalcModuleReqSilver(this Module module, ModuleComponents moduleComponents)
		{
			return CalcModuleAnyByPeriodical(moduleComponents.ReqSilver, module?.GetModuleTrueLevel(), null);
		}

		public static long CalcModuleReqAlloys(this Module module, ModuleComponents moduleComponents)
		{
			return CalcModuleAnyByPeriodical(moduleComponents.ReqAlloys, module?.GetModuleTrueLevel(), null);
		}

		public static long CalcModuleReqElectronics(this Module module, ModuleComponents moduleComponents)
		{
			return CalcModuleAnyByPeriodical(moduleComponents.ReqElectronics, module?.GetModuleTrueLevel(), null);
		}

		public static long CalcModuleReqHelium(this Module module, ModuleComponents moduleComponents)
		{
			return CalcModuleAnyByPeriodical(moduleComponents.ReqHelium, module?.GetModuleTrueLevel(), null);
		}

		/// <summary>
		/// Value the bonus would have one level above the module's true level; a null module counts
		/// as the first level, so the result is bonus.Value.
		/// </summary>
		public static double CalcModuleBonusNextLevelValue(this Module module, Bonus bonus)
		{
			var bonusCoefModuleLevel = module == null ? 1 : 1 * (module.GetModuleTrueLevel() + 1);

			var bonusResult = bonus.Value * bonusCoefModuleLevel;

			return bonusResult;
		}

		/// <summary>
		/// True levels 0 and 1 both give coefficient 1, and higher levels scale linearly, so level
		/// 4 gives 4 * bonus.Value; a null module gives 0.
		/// </summary>
		public static double CalcModuleBonusValue(this Module module, Bonus bonus)
		{
			if (module == null)
				return 0.0d;

			var bonusCoefModuleLevel = module.GetModuleTrueLevel() == 0 ? 1 : 1 * module.GetModuleTrueLevel();

			var bonusResult = bonus.Value * bonusCoefModuleLevel;

			return bonusResult;
		}

		/// <summary>
		/// prevLevelModule is the same object, not a copy, so Level is lowered in place for the
		/// old-value call and must be raised again before anything else reads it.
		/// </summary>
		public static double CalcModuleBonusAddedValue(this Module module, Bonus bonus)
		{
			if (module == null)
				return 0.0d;

			Module prevLevelModule = null;
			if (module.Level > 0)
			{
				prevLevelModule = module;
				prevLevelModule.Level--;
			}

			// Called as an extension method, so it is valid on a null prevLevelModule.
			var oldValue = prevLevelModule.CalcModuleBonusValue(bonus);
			if (prevLevelModule != null) prevLevelModule.Level++;

			// The new value uses the raw Level rather than the true level; for example Level 3
			// gives 3v - 2v = v, while Level 1 gives v - v = 0 because levels 0 and 1 share
			// coefficient 1.
			var newValue = (bonus.Value * (module.Level == 0 ? 1 : 1 * module.Level));

			var bonusResult = newValue - oldValue;

			return bonusResult;
		}

		#region modules
		/// <summary>
		/// Level multipliers step up by band on the level itself, not level + 1: level 5 gives 5.5,
		/// level 10 gives 13, level 20 gives 30 and level 30 gives 51. Null and 0 both give 1.0,
		/// and the result is truncated to long.
		/// </summary>
		public static long CalcModuleAnyParam(double initValue, int? level, List<UserBonus> userUserBonusesOfType)
		{
			double levelPrc = 0;
			//couse uroven = 0 lomaet gameplay
			if (level == 0 || level == null)
			{
				levelPrc = 1.0;
			}

			else if (level < 10)
			{
				levelPrc = 1.10 * level.Value;
			}
			else if (level >= 10 && level < 20)
			{
				levelPrc = 1.30 * level.Value;
			}
			else if (level >= 20 && level < 30)
			{
				levelPrc = 1.50 * level.Value;
			}
			else if (level >= 30)
			{
				levelPrc = 1.70 * level.Value;
			}

			var userBonus = 0.0;

			if (userUserBonusesOfType != null)
			{
				userBonus = userUserBonusesOfType.Sum(x => x.CurrentBonusValue);
			}

			var result = levelPrc * initValue * (1 + userBonus / 100.0);

			return (long)result;
		}

		/// <summary>
		/// With user bonuses
		/// </summary>
		public static long CalcModuleAnyByPeriodical(long reqResourceInitial, int? level, List<UserBonus> userUserBonusesOfType = null)
		{
			var userBonus = 0.0;

			if (userUserBonusesOfType != null)
			{
				userBonus = userUserBonusesOfType.Sum(x => x.CurrentBonusValue);
			}

			var result = (PeriodicFunction(level.GetValueOrDefault(), reqResourceInitial) * (1 + userBonus / 100.0));

			return (long)result;
		}
		#endregion

		#region technology
		/// <summary>
		/// Returns 0 if not open, and UserResearchedTechnology.GetLevel() if userResearchedTech.IsResearching = false, and UserResearchedTechnology.GetLevel() - 1 if userResearchedTech.IsResearching = true
		/// </summary>
		public static int GetTechTrueLevel(this UserResearchedTechnology urs)
		{
			int level = 0;

			if (urs != null)
			{
				if (urs.IsResearching && urs.Level > 0)
				{
					level = urs.Level - 1;
				}
				else
				{
					level = urs.Level;
				}
			}

			return level;
		}

		/// <summary>
		/// A tech with no base requirement is always allowed. Otherwise the station level needed
		/// rises by one for each researched level; for example ReqBaseLvl 3 with a true level of 2
		/// needs station level 5.
		/// </summary>
		public static bool IsHasRequiredBaseLvl(Technology _tech, UserResearchedTechnology _urt, int userSpaceStationLvl)
		{
			if (_tech.ReqBaseLvl != null)
			{
				if (_urt == null)
				{
					if (userSpaceStationLvl < _tech.ReqBaseLvl.Value)
					{
						return false;
					}
				}
				else if (userSpaceStationLvl < _tech.ReqBaseLvl.Value + _urt.GetTechTrueLevel())
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns the same threshold that IsHasRequiredBaseLvl tests against, or 0 when the tech
		/// has no base requirement.
		/// </summary>
		public static int GetRequiredBaseLvl(Technology _tech, UserResearchedTechnology _urt, int userSpaceStationLvl)
		{
			if (_tech.ReqBaseLvl != null)
			{
				if (_urt == null)
				{
					return _tech.ReqBaseLvl.Value;
				}
				else
				{
					return (_tech.ReqBaseLvl.Value + _urt.GetTechTrueLevel());
				}
			}

			return 0;
		}


		/// <summary>
		/// Maps each fleet type to the bonus that grants extra slots of that type; any value not
		/// listed throws.
		/// </summary>
		public static BonusType GetBonusTypeOfFleetType(this FleetType fleetType)
		{
			switch (fleetType)
			{
				case FleetType.Company: return BonusType.AbilityToCreateCompanyFleetType;
				case FleetType.Division: return BonusType.AbilityToCreateDivisionFleetType;
				case FleetType.Regiment: return BonusType.AbilityToCreateRegimentFleetType;
				case FleetType.Brigade: return BonusType.AbilityToCreateBrigadeFleetType;
				case FleetType.Corps: return BonusType.AbilityToCreateCorpsFleetType;
				case FleetType.Army: return BonusType.AbilityToCreateArmyFleetType;
				case FleetType.Front: return BonusType.AbilityToCreateFrontFleetType;
				case FleetType.Base: return BonusType.AbilityToCreateBaseFleetType;
				default:
					throw new NotImplementedException("GetBonusTypeOfFleetType");
			}
		}

		/// <summary>
		/// Each fleet uses this many generals, and CalcFleetMaxShips also uses it as the slot
		/// multiplier; values not listed throw.
		/// </summary>
		public static int GetFleetTypeGeneralsRequired(this FleetType fleetType)
		{
			switch (fleetType)
			{
				case FleetType.Company: return 1;
				case FleetType.Division: return 5;
				case FleetType.Regiment: return 10;
				case FleetType.Brigade: return 20;
				case FleetType.Corps: return 30;
				case FleetType.Army: return 50;
				case FleetType.Front: return 100;
				case FleetType.Base: return 5;
				default:
					throw new NotImplementedException("GetFleetTypeOccupiedSlots");
			}
		}


		public static long CalcAddedRatingPts(this Technology tech, UserResearchedTechnology urt, List<UserBonus> userUserBonusesOfType)
		{
			return CalcTechAnyParam(tech.RatingPts, urt, userUserBonusesOfType);
		}

		/// <summary>
		/// Each true level of the building adds 10 percent; for example level 3 gives
		/// DefaultUserHelpMaxResources * 1.3, truncated. No building gives 0.
		/// </summary>
		public static long CalcMaxResourcesToAllianceUserHelp(Module tradeCenterBuilding)
		{
			if (tradeCenterBuilding == null) return 0;

			var addMultiply = tradeCenterBuilding.GetModuleTrueLevel() * 0.1;

			var result = (long)(SharedConstants.DefaultUserHelpMaxResources * (1 + addMultiply));

			return result;
		}

		/// <summary>
		/// Progress from startDate to endDate measured at SharedTime.Now; the result is below 0
		/// before the start and above 100 after the end.
		/// </summary>
		public static double CalcElapsedTimePercentage(DateTime startDate, DateTime endDate)
		{
			return 100.0 * (SharedTime.Now - startDate).TotalSeconds
				/ (endDate - startDate).TotalSeconds;
		}

		/// <summary>
		/// Uses the raw Level + 1, not the true level; a null record gives coefficient 1.
		/// </summary>
		public static double CalcTechBonusNextLevelValue(this Technology tech, Bonus bonus, UserResearchedTechnology urt)
		{
			var bonusCoefTechLevel = urt == null ? 1 : 1 * (urt.Level + 1);

			var bonusResult = bonus.Value * bonusCoefTechLevel;

			return bonusResult;
		}

		/// <summary>
		/// As with modules, true levels 0 and 1 share coefficient 1; a null record gives 0.
		/// </summary>
		public static double CalcTechBonusValue(this Technology tech, Bonus bonus, UserResearchedTechnology urt)
		{
			if (urt == null)
				return 0.0d;

			var bonusCoefTechLevel = urt.GetTechTrueLevel() == 0 ? 1 : 1 * urt.GetTechTrueLevel();

			var bonusResult = bonus.Value * bonusCoefTechLevel;

			return bonusResult;
		}

		public static double CalcTechBonusAddedValue(this Technology tech, Bonus bonus, UserResearchedTechnology urt)
		{
			if (urt == null)
				return 0.0d;

			// Level is lowered on the caller's record and restored after the old value is
			// computed, so the record is changed for the duration of the call.
			UserResearchedTechnology prevLevelUrt = null;
			if (urt.Level > 0)
			{
				prevLevelUrt = urt;
				prevLevelUrt.Level--;
			}

			var oldValue = tech.CalcTechBonusValue(bonus, prevLevelUrt);
			if (prevLevelUrt != null) urt.Level++;

			var newValue = (bonus.Value * (urt.Level == 0 ? 1 : 1 * urt.Level));

			var bonusResult = newValue - oldValue;

			return bonusResult;
		}

		/// <summary>
		/// A null record is passed as -1, which the level overload turns into level 0, so an
		/// unresearched tech and a finished level 0 take the same time.
		/// </summary>
		public static double CalcTechResearchTimeSec(this Technology tech, UserResearchedTechnology urt, List<UserBonus> userUserBonusesOfType)
		{
			if (urt != null)
				return tech.CalcTechResearchTimeSec(urt.GetTechTrueLevel(), userUserBonusesOfType);
			else
				return tech.CalcTechResearchTimeSec(-1, userUserBonusesOfType);
		}

		/// <summary>
		/// Only levels above -1 are used; any smaller value falls back to 0. The bonus is
		/// subtracted in seconds and the result is at least 10 after that.
		/// </summary>
		public static double CalcTechResearchTimeSec(this Technology tech, int level, List<UserBonus> userUserBonusesOfType = null)
		{
			int? _level = null;

			if (level > -1) _level = level;

			var result = PeriodicFunction(_level.GetValueOrDefault(), tech.ResearchTimeSec);

			var userBonus = 0.0;

			if (userUserBonusesOfType != null)
			{
				userBonus = userUserBonusesOfType.Sum(x => x.CurrentBonusValue);
			}
			//minus
			result = result - userBonus;

			if (result <= 0.0) result = 10;

			return result;
		}

		/// <summary>
		/// Prices research time without bonuses through the shared minutes-to-Imperials rule.
		/// </summary>
		public static long CalcTechResearchCostImperials(this Technology tech, UserResearchedTechnology urt)
		{
			var reqTimeSec = tech.CalcTechResearchTimeSec(urt, new List<UserBonus>());

			return SharedLib.Calculator.CalcAnyObjectCostImperials(reqTimeSec);
		}

		public static long CalcTechResearchReqDarkMatter(this Technology tech, UserResearchedTechnology urt)
		{
			return CalcTechResearchReqAnyResource(tech.ReqDarkMatter, urt);
		}

		public static long CalcTechResearchReqSilver(this Technology tech, UserResearchedTechnology urt)
		{
			return CalcTechResearchReqAnyResource(tech.ReqSilver, urt);
		}

		public static long CalcTechResearchReqAlloys(this Technology tech, UserResearchedTechnology urt)
		{
			return CalcTechResearchReqAnyResource(tech.ReqAlloys, urt);
		}

		public static long CalcTechResearchReqElectronics(this Technology tech, UserResearchedTechnology urt)
		{
			return CalcTechResearchReqAnyResource(tech.ReqElectronics, urt);
		}

		public static long CalcTechResearchReqHelium(this Technology tech, UserResearchedTechnology urt)
		{
			return CalcTechResearchReqAnyResource(tech.ReqHelium, urt);
		}

		/// <summary>
		/// A null record selects the -1 path, which gives the 1.0 multiplier.
		/// </summary>
		private static long CalcTechAnyParam(double initValue, UserResearchedTechnology urt, List<UserBonus> userUserBonusesOfType)
		{
			if (urt == null)
				return CalcTechAnyParamByLevel(initValue, -1, userUserBonusesOfType);
			else
				return CalcTechAnyParamByLevel(initValue, urt.GetTechTrueLevel(), userUserBonusesOfType);
		}

		/// <summary>
		/// Multipliers use level + 1 with gentle band slopes: level 0 gives 1.025, level 9 gives
		/// 10.25 and level 10 gives 11.55. Only -1 gives the flat 1.0.
		/// </summary>
		public static long CalcTechAnyParamByLevel(double initValue, int level, List<UserBonus> userUserBonusesOfType = null)
		{
			var levelPrc = 0.0;
			//couse uroven = 0 lomaet gameplay
			if (level == -1)
			{
				levelPrc = 1.0;
			}
			else if (level < 10)
			{
				levelPrc = 1.025 * (level + 1);
			}
			else if (level >= 10 && level < 20)
			{
				levelPrc = 1.05 * (level + 1);
			}
			else if (level >= 20 && level < 30)
			{
				levelPrc = 1.075 * (level + 1);
			}
			else if (level >= 30)
			{
				levelPrc = 1.10 * (level + 1);
			}

			var userBonus = 0.0;

			if (userUserBonusesOfType != null)
			{
				userBonus = userUserBonusesOfType.Sum(x => x.CurrentBonusValue);
			}

			var result = levelPrc * initValue * (1 + userBonus / 100.0);

			return (long)result;
		}

		/// <summary>
		/// A null record and a finished level 0 both reach PeriodicFunction at level 0, so both
		/// cost the base amount.
		/// </summary>
		private static long CalcTechResearchReqAnyResource(long reqResourceInitial, UserResearchedTechnology urt)
		{
			if (urt == null) return CalcTechResearchReqAnyResource(reqResourceInitial, -1);

			var urtLevel = urt.GetTechTrueLevel();

			return CalcTechResearchReqAnyResource(reqResourceInitial, urtLevel);
		}

		public static long CalcTechResearchReqAnyResource(long reqResourceInitial, int level)
		{
			if (level == -1) level = 0;

			return (long)PeriodicFunction(level, reqResourceInitial);
		}

		#endregion

		/// <summary>
		/// Armament types not listed map to the general weapon-damage bonus.
		/// </summary>
		public static BonusType GetShipWeaponBonusType(ArmamentType armamentType)
		{
			switch (armamentType)
			{
				case ArmamentType.Missile: return BonusType.IncreaseWeaponsMissleDamage;
				case ArmamentType.Blaster: return BonusType.IncreaseWeaponsBlasterDamage;
				case ArmamentType.Laser: return BonusType.IncreaseWeaponsLaserDamage;
				case ArmamentType.HeavyGun: return BonusType.IncreaseWeaponsGunDamage;
				default:
					return BonusType.IncreaseWeaponsDamage;
			}
		}
		/// <summary>
		/// Armament types not listed map to the general ship weapon-damage bonus, not a
		/// module-specific one.
		/// </summary>
		public static BonusType GetModuleWeaponBonusType(ArmamentType armamentType)
		{
			switch (armamentType)
			{
				case ArmamentType.Missile: return BonusType.IncreaseModuleWeaponsMissleDamage;
				case ArmamentType.Blaster: return BonusType.IncreaseModuleWeaponsBlasterDamage;
				case ArmamentType.Laser: return BonusType.IncreaseModuleWeaponsLaserDamage;
				case ArmamentType.HeavyGun: return BonusType.IncreaseModuleWeaponsGunDamage;
				default:
					return BonusType.IncreaseWeaponsDamage;
			}
		}

		/// <summary>
		/// Solves a quadratic in the 2D offset between target and shooter; a negative discriminant
		/// returns false with pos left at the default vector. Of the two candidate times, the first
		/// is kept unless it is negative or the second is smaller and positive.
		/// </summary>
		public static bool GetInterceptPos(Vector3d targetPos1, Vector3d targetSpeedAndDir1,
		 Vector3d pos2, float speed2, out Vector3d pos)
		{
			pos = new Vector3d();
			float xd = targetPos1.X - pos2.X;
			float yd = targetPos1.Y - pos2.Y;
			float v2 = speed2;
			var n = xd * targetSpeedAndDir1.Y - yd * targetSpeedAndDir1.X;

			var e = -2 * xd * n * (-2 * xd * n) - 4 * (xd * xd + yd * yd) * (n * n - yd * yd * (v2 * v2));

			if (e >= 0)
			{
				var t1 = (2 * xd * n + (float)Math.Sqrt(e)) / (2 * (xd * xd + yd * yd));
				var t2 = (2 * xd * n - (float)Math.Sqrt(e)) / (2 * (xd * xd + yd * yd));
				var o1 = yd / (t1 - targetSpeedAndDir1.Y);
				var o2 = yd / (t2 - targetSpeedAndDir1.Y);
				var o = o1;
				if (o < 0 || (o > o2 && o2 > 0)) { o = o2; }

				pos = targetPos1 + (targetSpeedAndDir1 * (o));
				return true;
			}
			return false;
		}

		public static bool IsArmourModule(ModuleType mType)
		{
			return mType == ModuleType.HeavyArmour || mType == ModuleType.EnergyShield || mType == ModuleType.AntiMissileSystem || mType == ModuleType.ThermalShield;
		}

		public static bool IsArmamentModule(ModuleType mType)
		{
			return mType == ModuleType.LaserArmament ||
				mType == ModuleType.GunArmament || mType == ModuleType.MissilesLauncher ||
				mType == ModuleType.BlasterArmament;
		}

		public static bool IsConnectionChamber(ModuleType mType)
		{
			switch (mType)
			{
				case ModuleType.ConnectionChamberCross:
				case ModuleType.ConnectionChamberTShape:
				case ModuleType.ConnectionChamberTube: return true;
			}
			return false;
		}

		/// <summary>
		/// Both users must share a non-null AllianceId; a null alliance on userB is read as 0.
		/// </summary>
		public static bool IsUserFromOneAlliance(User userA, User userB)
		{
			return userA.AllianceId != null && userA.AllianceId.Value == userB.AllianceId.GetValueOrDefault();
		}

		/// <summary>
		/// Card names hold an enum name, optionally prefixed with "ShipType."; Enum.Parse is
		/// case-sensitive here and throws when the rest is not a ShipType name.
		/// </summary>
		public static ShipType GetCardShipType(Card card)
		{

			var cardName = card.Name;
			cardName = cardName.Replace("ShipType.", string.Empty);

			return (ShipType)Enum.Parse(typeof(ShipType), cardName);
		}

		/// <summary>
		/// Quantities are rounded up per ship before multiplying, so 2.3 ships needing 4 points
		/// each count as 3 * 4 = 12.
		/// </summary>
		public static long ShipsInFleetPts(List<Ship> shipsInFleet, List<ShipComponents> shipComponents)
		{
			return shipsInFleet.Sum(x => (int)Math.Ceiling(x.Quantity) * shipComponents.Find(y => y.Type == x.Type).ReqCommandPoints);
		}

		/// <summary>
		/// The check is made against the Base capacity, which adds the extra-slot bonuses of
		/// every fleet type, not against the capacity of any particular fleet. The new points are
		/// compared with points already held in fleets.
		/// </summary>
		public static bool IsHaveNoMaxShips(RepoContainer repo, int _userId, ShipType shipType, long quantity, IEnumerable<ShipComponents> shipComponents = null)
		{
			var shipComponent = repo.ShipComponentsRepo.GetByType(shipType, shipComponents);

			// Points the purchase would add, compared below with ships outside the base defence
			// fleet.
			var countCommandPts = shipComponent.ReqCommandPoints * quantity;

			long allShipsInFleetsPts = ShipsInFleetPts(repo.ShipRepo.GetUserShipsNotInBaseDefenceFleet(_userId).ToList(), repo.ShipComponentsRepo.GetAll().ToList());

			var userBonuses = repo.UserBonusRepo.GetUserUserBonuses(_userId);

			long maxPts = Calculator.CalcFleetMaxShips(repo, FleetType.Base, userBonuses.ToList());

			return (allShipsInFleetsPts + countCommandPts <= maxPts);
		}

		public static bool IsCanUserBonusCard(RepoContainer repo, int userId, int bonusIdWantUse, ref string message)
		{
			// Any existing non-permanent bonus with this id blocks the card, and message is set to
			// a localization key.
			var userNotPermamentBonuses = repo.UserBonusRepo.GetUserNotPermamentBonuses(userId, bonusIdWantUse);

			if (userNotPermamentBonuses.Count() == 0) return true;

			message = "Verification.NotPermamentBonusAlreadyUser";
			return false;
		}

		/// <summary>
		/// Проверить открыта ли технология кораблей и не превышен ли лимит кораблей при покупке
		/// </summary>
		/// <returns></returns>
		public static bool IsCanUseShipCard(RepoContainer repo, int _userId, Card card, ref string message,
			IEnumerable<UserResearchedTechnology> urs = null, IEnumerable<ShipComponents> shipComponents = null)
		{
			var shipType = GetCardShipType(card);

			var shipComponent = repo.ShipComponentsRepo.GetByType(shipType, shipComponents);

			if (!IsHaveNoMaxShips(repo, _userId, shipType, card.Quantity, shipComponents))
			{
				message = "Verification.MaxShips";
				return false;
			}

			UserResearchedTechnology reqUrt = repo.UserResearchedTechnologyRepo.GetByUserAndTechId(_userId, shipComponent.ReqTechnologyId, urs);

			// A tech that is still being researched to its first level counts as not opened.
			if (reqUrt == null || (reqUrt.IsResearching && reqUrt.GetTechTrueLevel() == 0))
			{
				message = "Verification.TechNotOpened";

				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads every table once and recalculates without saving per user, then writes all
		/// returned bonuses in a single OnlyUpdate call.
		/// </summary>
		public static void RecalculateUsersStaticBonuses(RepoContainer repo)
		{
			List<User> users = repo.UserRepo.GetAll().ToList();
			List<Bonus> bonuses = repo.BonusRepo.GetAll().ToList();
			List<UserBonus> userPermamentBonuses = repo.UserBonusRepo.GetAllPermamentUserBonuses().ToList();
			List<UserResearchedTechnology> userResearchedTechs = repo.UserResearchedTechnologyRepo.GetAll().ToList();
			List<Module> userModules = repo.ModuleRepo.GetAll().ToList();
			List<ModuleComponents> moduleComponents = repo.ModuleComponentsRepo.GetAll().ToList();
			List<Technology> technologies = repo.TechnologyRepo.GetAll().ToList();
			List<Alliance> alliances = repo.AllianceRepo.GetAll().ToList();

			var userBonusesChanged = new List<UserBonus>();

			foreach (var user in users)
			{
				userBonusesChanged.AddRange(RecalculateUserPermamentBonusesAndGetChanged(repo, user, false,
					userPermamentBonuses, userResearchedTechs, userModules,
					moduleComponents, technologies, bonuses, alliances));
			}
			repo.UserBonusRepo.OnlyUpdate(userBonusesChanged);
		}

		/// <summary>
		/// Rebuilds one user's permanent bonuses from scratch. Each value is reset to 0,
		/// contributions from modules, researched techs and the alliance type are summed per Bonus,
		/// and each sum is then merged into the matching permanent user bonus. The returned list
		/// holds all of the user's permanent bonuses, including new ones, not only the changed
		/// ones.
		/// </summary>
		public static List<UserBonus> RecalculateUserPermamentBonusesAndGetChanged(RepoContainer repo, User user, bool saveToDatabase = true, List<UserBonus> whereSearchUserPermamentBonuses = null,
			IEnumerable<UserResearchedTechnology> whereSearchUserResearchedTechs = null,
			IEnumerable<Module> whereSearchUserModules = null,
			IEnumerable<ModuleComponents> moduleComponents = null,
			IEnumerable<Technology> technologies = null,
			IEnumerable<Bonus> bonuses = null,
			IEnumerable<Alliance> alliances = null)
		{
			var userId = user.Id;

			// Each repository call narrows the supplied list to this user, or loads it when the
			// list is null.
			whereSearchUserPermamentBonuses = repo.UserBonusRepo.GetAllPermamentUserBonuses(userId, whereSearchUserPermamentBonuses).ToList();

			whereSearchUserResearchedTechs = repo.UserResearchedTechnologyRepo.GetUserResearchedTechnologies(userId, whereSearchUserResearchedTechs).ToList();

			whereSearchUserModules = repo.ModuleRepo.GetUserModules(userId, whereSearchUserModules).ToList();

			if (technologies == null)
			{
				technologies = repo.TechnologyRepo.GetAll().ToList();
			}

			if (moduleComponents == null)
			{
				moduleComponents = repo.ModuleComponentsRepo.GetAll().ToList();
			}

			if (bonuses == null)
			{
				bonuses = repo.BonusRepo.GetAll().ToList();
			}

			// Resetting first means the additions below rebuild totals instead of adding onto last
			// run's values.
			foreach (var userPermBonus in whereSearchUserPermamentBonuses)
			{
				userPermBonus.CurrentBonusValue = 0;
			}

			// ToDictionary throws on duplicate ids; the same applies to module types and
			// technology ids below.
			var bonusById = bonuses.ToDictionary(x => x.Id);
			var bonusByValue = new Dictionary<Bonus, double>();

			var moduleComponentByType = moduleComponents.ToDictionary(x => x.Type);
			foreach (var module in whereSearchUserModules)
			{
				var moduleComponent = moduleComponentByType[module.Type];

				// Modules and techs that provide no bonus add nothing.
				if (moduleComponent.ProvidedBonusId == null) continue;

				var bonus = bonusById[moduleComponent.ProvidedBonusId.Value];

				var newValue = module.CalcModuleBonusValue(bonus);
				SetOrAddValue(bonusByValue, bonus, newValue);
			}

			var techById = technologies.ToDictionary(x => x.Id);
			foreach (var urt in whereSearchUserResearchedTechs)
			{
				var tech = techById[urt.TechnologyId];

				if (tech.ProvidedBonusId == null) continue;

				var bonus = bonusById[tech.ProvidedBonusId.Value];

				var newValue = tech.CalcTechBonusValue(bonus, urt);
				SetOrAddValue(bonusByValue, bonus, newValue);
			}

			if (user.AllianceId != null)
			{
				var alliance = repo.AllianceRepo.GetById(user.AllianceId.Value, alliances);

				var allianceTypeBonuses = repo.BonusRepo.GetAllianceBonuses(alliance.Type, bonuses);

				foreach (var bonus in allianceTypeBonuses)
				{
					// Alliance type bonuses add their flat Value, with no level scaling.
					SetOrAddValue(bonusByValue, bonus, bonus.Value);
				}
			}

			//add new or update
			var changedPermamentUserBonusesByBonusValueChanges = new List<UserBonus>();
			foreach (var bonusVal in bonusByValue)
			{
				var userPermBonus = repo.UserBonusRepo.FindPermamentUserBonusesByType(
					userId,
					bonusVal.Key.Type,
					whereSearchUserPermamentBonuses,
					bonuses);

				userPermBonus = repo.UserBonusRepo.CreateOrAddUserBonus(
					userId, bonusVal.Key,
					userPermBonus,
					bonusVal.Value);

				// Id 0 marks a bonus created by CreateOrAddUserBonus that is not stored yet, so it
				// is appended to be saved and returned.
				if (userPermBonus.Id == 0)
				{
					whereSearchUserPermamentBonuses.Add(userPermBonus);
				}

				changedPermamentUserBonusesByBonusValueChanges.Add(userPermBonus);
			}

			if (saveToDatabase)
			{
				repo.UserBonusRepo.OnlyUpdate(whereSearchUserPermamentBonuses);
			}

			return whereSearchUserPermamentBonuses;
		}

		public static void SetOrAddValue<T>(Dictionary<T, double> dictionary, T key, double value)
		{
			if (!dictionary.ContainsKey(key))
			{
				dictionary.Add(key, value);
			}
			else
			{
				dictionary[key] += value;
			}
		}

		public static bool IsChatBan(BanType banType)
		{
			switch (banType)
			{
				case BanType.Chat:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Seeds with the count and folds each value in with an unchecked multiply, so overflow
		/// wraps instead of throwing; for example [5] gives 1 * 314159 + 5 = 314164.
		/// </summary>
		public static int GetHashOfIntegers(params int[] integers)
		{
			int hash = integers.Length;

			for (int i = 0; i < integers.Length; i++)
			{
				hash = unchecked((hash * 314159) + integers[i]);
			}

			return hash;
		}

		public static float CalcDistanceBetweenPts(float x1, float y1, float x2, float y2)
		{
			return (float)Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
		}
		/// <summary>
		/// Charges 5 per started minute, but anything under 5 minutes is free; for example 1250 s
		/// is 20.83 minutes, which gives 104.17, rounded up to 105.
		/// </summary>
		public static long CalcAnyObjectCostImperials(double reqTimeSec)
		{
			double impPerMin = 5;

			var reqTimeMin = reqTimeSec / 60;

			if (reqTimeMin < 5) { return 0; }

			return (long)Math.Ceiling(reqTimeMin * impPerMin);
		}

		/// <summary>
		/// The matched tech record does not affect the result, because CalcShipWarehouse passes
		/// null; capacity is Warehouse truncated, times the quantity rounded up.
		/// </summary>
		public static long GetShipTotalWarehouse(this Ship ship, List<ShipComponents> shipComponents, List<UserResearchedTechnology> userResearchedTechs)
		{
			var shipComponent = shipComponents.FirstOrDefault(x => x.Type == ship.Type);

			var userResearchedTech = userResearchedTechs.FirstOrDefault(x => x.UserId == ship.UserId && x.TechnologyId == shipComponent.ReqTechnologyId);

			return ship.CalcShipWarehouse(shipComponent, userResearchedTech) *
				(long)Math.Ceiling(ship.Quantity);
		}
		/// <summary>
		/// Hourly mining power is divided by ResourceMiningTaskPerHour to get one task's yield,
		/// which is then capped by free fleet storage.
		/// </summary>
		public static double CalcMinedResourceQuantity(
			this Fleet fleet,
			List<Ship> shipsInFleet,
			List<ShipComponents> shipsComponents,
			List<UserResearchedTechnology> reqUrts,
			List<UserBonus> userUserBonusesOfType)
		{
			double howManyWantToPutToWarehouseOfShip =
				(double)CalcShipsMiningPower(shipsInFleet, shipsComponents, reqUrts, userUserBonusesOfType)
				/ (double)SharedConstants.ResourceMiningTaskPerHour;

			var quantity = fleet.CalcShipPossibleResourceСapacity(howManyWantToPutToWarehouseOfShip, shipsInFleet, shipsComponents, reqUrts);

			return quantity;
		}

		/// <summary>
		/// Входящие - Сколько можем поместить в склад корабля
		/// Исходящие - Сколько из них как фактически поместится
		/// </summary>
		/// <returns></returns>
		public static double CalcShipPossibleResourceСapacity(this Fleet fleet,
												double howManyWantToPutToWarehouseOfShip,
												List<Ship> shipsInFleet,
												List<ShipComponents> shipsComponents,
												List<UserResearchedTechnology> reqUrts)
		{
			// The five resource stocks share one storage capacity.
			var curResourceInWarehouse = fleet.DarkMatterInWarehouse + fleet.SilverInWarehouse + fleet.AlloysInWarehouse + fleet.ElectronicsInWarehouse + fleet.HeliumInWarehouse;

			long maxShipWarehouse = shipsInFleet.Sum(x => x.GetShipTotalWarehouse(shipsComponents, reqUrts));

			if (curResourceInWarehouse >= maxShipWarehouse) return 0;

			var limit1 = curResourceInWarehouse + howManyWantToPutToWarehouseOfShip;

			double overflow = 0;

			if (limit1 > maxShipWarehouse)
			{
				overflow = (limit1 - maxShipWarehouse);
			}

			// Example: 800 stored, capacity 1000, 300 offered gives 1100, an overflow of 100, and
			// 200 accepted; a full warehouse returns 0 earlier.
			var result = (howManyWantToPutToWarehouseOfShip - overflow);

			return result;
		}

		/// <summary>
		/// Returns the galaxy whose center (offset plus half the map size) is nearest; ties keep
		/// the earlier galaxy, and an empty list makes First throw.
		/// </summary>
		public static Galaxy GetGalaxyByCoords(List<Galaxy> galaxyes, float coordX, float coordY)
		{
			var galaxiesWithCenter = galaxyes
				.Select(x => new
				{
					g = x,
					x = (x.OffsetX + SharedConstants.GalaxyMapSize / 2f),
					y = (x.OffsetY + SharedConstants.GalaxyMapSize / 2f),
				});

			var resultGalaxy = galaxyes.First();
			var minDist = float.MaxValue;

			foreach (var galaxyInfo in galaxiesWithCenter)
			{
				var distanceBetweenCoordAndGalaxyCenter = CalcDistanceBetweenPts(coordX, coordY,
				galaxyInfo.x,
				galaxyInfo.y);

				if (distanceBetweenCoordAndGalaxyCenter < minDist)
				{
					minDist = distanceBetweenCoordAndGalaxyCenter;

					resultGalaxy = galaxyInfo.g;
				}
			}

			return resultGalaxy;
		}

		/// <summary>
		/// Moves one step toward the destination at speed / 1000 units per time unit; for example
		/// deltaTime 500 at speed 2000 covers 1000 units. A step that reaches or passes the target
		/// snaps to it and returns true. A null destCoordX leaves the coordinates unchanged and
		/// returns false. Only X is tested for null, and a null Y is read as 0.
		/// </summary>
		public static bool CalcSpaceObjectNewCoords(float deltaTime, long speed, ref float coordX, ref float coordY, float? destCoordX, float? destCoordY)
		{
			var resultArrive = false;

			var curPos = new Vector3d(coordX, coordY, 0);
			var destPos = new Vector3d(destCoordX.GetValueOrDefault(), destCoordY.GetValueOrDefault(), 0);

			if (destCoordX == null)
			{
				destPos = curPos;
			}

			var movemenVector = destPos - curPos;
			movemenVector.Normalize();

			var distanceToTravelThisDelta = deltaTime * speed / 1000;

			var distanceToTarget = Vector3d.Distance(curPos, destPos);

			if (destCoordX != null)
			{
				// Arrival is tested before the normalized vector is used, so a zero-length move
				// never reaches the else branch.
				if (distanceToTravelThisDelta >= distanceToTarget)
				{
					coordX = destPos.X;
					coordY = destPos.Y;

					resultArrive = true;
				}
				else
				{
					curPos += (movemenVector * distanceToTravelThisDelta);

					coordX = curPos.X;
					coordY = curPos.Y;
				}
			}

			return resultArrive;
		}

		/// <summary>
		/// Uses the same speed / 1000 scale as CalcSpaceObjectNewCoords, truncated to whole
		/// seconds; for example distance 10 at speed 2000 gives 5 s.
		/// </summary>
		public static TimeSpan GetDestinationTimeSec(float curX, float curY, float destX, float destY, float speed)
		{
			var distance = CalcDistanceBetweenPts(curX, curY, destX, destY) * 1000f;
			var movingSecs = (int)((double)distance / (double)speed);

			return new TimeSpan(0, 0, movingSecs);
		}

		/// <summary>
		/// Linear interpolation; perc01 outside 0..1 extrapolates past either end.
		/// </summary>
		public static Vector3d TranslateFromToByPerc01(Vector3d from, Vector3d to, float perc01)
		{
			var fromPos = from;
			var toPos = to;
			Vector3d movementDir = toPos - fromPos;
			Vector3d movementPerc = movementDir * perc01;
			Vector3d newPos = fromPos + movementPerc;

			return newPos;
		}

		#region Fleet releated

		/// <summary>
		/// Unlike ShipsInFleetPts, quantities are not rounded up per ship; the fractional total is
		/// truncated once at the end.
		/// </summary>
		public static long CalcOccupiedCommandPts(
			this List<Ship> ships,
			List<ShipComponents> shipsComponents)
		{
			var resault = (long)ships.Sum(s =>
				 s.Quantity *
				 shipsComponents.Find(sc => sc.Type == s.Type).ReqCommandPoints);

			return resault;
		}

		/// <summary>
		/// Capacity is InitialFleetSlotsPts * generals required, plus universal extra slots, plus
		/// the type's own extra slots. Base sums the extra slots of every FleetType.
		/// </summary>
		public static long CalcFleetMaxShips(
			RepoContainer repo,
			FleetType fleetType,
			List<UserBonus> allUserBonuses)
		{
			var fleetTypeRequiredGenerals = fleetType.GetFleetTypeGeneralsRequired();

			var universeInvaderFleetExtraSlots = repo.UserBonusRepo.GetUsersUserBonusesByType(BonusType.IncreaseNumOfCommanderPts, allUserBonuses);

			var invaderFleetExtraSlots = new List<UserBonus>();

			long total = 0;

			// The base fleet counts the extra-slot bonuses of every fleet type, so
			// GetBonusTypeOfFleetType must map each FleetType value or this throws.
			if (fleetType == FleetType.Base)
			{
				//SUMM OF ALL TYPES
				foreach (var type in ((FleetType[])Enum.GetValues(typeof(FleetType))))
				{
					var userBonuses = repo.UserBonusRepo.GetUsersUserBonusesByType(type.GetBonusTypeOfFleetType(), allUserBonuses);

					invaderFleetExtraSlots.AddRange(userBonuses);
				}
			}
			else
			{
				invaderFleetExtraSlots = repo.UserBonusRepo.GetUsersUserBonusesByType(fleetType.GetBonusTypeOfFleetType(), allUserBonuses).ToList();
			}

			total = ((long)universeInvaderFleetExtraSlots.Sum(x => x.CurrentBonusValue)) + ((long)invaderFleetExtraSlots.Sum(x => x.CurrentBonusValue));

			// Example: Division needs 5 generals, so capacity is 5 * InitialFleetSlotsPts plus the
			// truncated universal and type-specific bonus sums.
			long resault = SharedConstants.InitialFleetSlotsPts * fleetTypeRequiredGenerals + total;

			return resault;
		}

		/// <summary>
		/// The bonus sum is truncated, added to the initial count, and clamped to MaxGeneralsCount.
		/// </summary>
		public static long CalcMaxGenerals(List<UserBonus> userUserBonusesOfType)
		{
			var resault = SharedConstants.InitialMaxGenerals + (long)userUserBonusesOfType.Sum(x => x.CurrentBonusValue);

			if (resault > SharedConstants.MaxGeneralsCount)
			{
				resault = SharedConstants.MaxGeneralsCount;
			}

			return resault;
		}

		public static long CalcCurrentGeneralsCount(List<Fleet> userFleets)
		{
			var result = 0;
			foreach (var fleet in userFleets)
			{
				var fleetTypeRequiredGenerals = fleet.FleetType.GetFleetTypeGeneralsRequired();

				result += fleetTypeRequiredGenerals;
			}

			return result;
		}

		/// <summary>
		/// A fleet moves at its slowest ship's speed; speeds are computed without tech levels, and
		/// an empty or null ship list gets the fixed constant.
		/// </summary>
		public static long CalcFleetSpeed(List<Ship> shipsInFleet,
			List<ShipComponents> shipsComponents,
			List<UserResearchedTechnology> userUrts,
			List<UserBonus> userUserBonusesOfType)
		{
			if (shipsInFleet == null || shipsInFleet.Count == 0)
				return SharedConstants.fleetSpeedWithoutShips;

			if (userUrts == null)
			{
				userUrts = new List<UserResearchedTechnology>();
			}

			var result = (long)shipsInFleet.Min(x => x.CalcShipSpeed(shipsComponents.Find(sc => sc.Type == x.Type), null, userUserBonusesOfType));

			return result;
		}
		#endregion

		/// <summary>
		/// Shared by every call to CalcInitialResourcesTotal.
		/// </summary>
		static Random rnd = new Random();

		/// <summary>
		/// Random.Next excludes its upper bound, so Poor yields 60000 to 79999; any wealth type not
		/// listed yields 0.
		/// </summary>
		public static long CalcInitialResourcesTotal(ResourceWealthType resourceWealthType)
		{
			long result = 0;

			switch (resourceWealthType)
			{
				case ResourceWealthType.Poor:
					result = rnd.Next(60000, 80000);
					break;
				case ResourceWealthType.Mediocre:
					result = rnd.Next(100000, 150000);
					break;
				case ResourceWealthType.Average:
					result = rnd.Next(180000, 230000);
					break;
				case ResourceWealthType.Secure:
					result = rnd.Next(250000, 310000);
					break;
				case ResourceWealthType.Rich:
					result = rnd.Next(300000, 500000);
					break;
			}

			return result;
		}
	}
}
