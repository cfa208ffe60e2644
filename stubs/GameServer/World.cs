// Plain stand-in of the game server: the fixed tables it hands out, made in code at start. The
// numbers are placeholders chosen so every screen has rows to show; they are no game design.
using System;
using System.Collections;
using System.Collections.Generic;
using Entities;
using SharedLib;

namespace GameServer
{
	/// <summary>
	/// Builds one list for each type in SharedSettings.FixedEntities. Galaxies, stars and ids come
	/// out the same on every start, so the users kept in the data file still point at them.
	/// </summary>
	public static class World
	{
		const int StarsPerGalaxy = 12;

		public static Dictionary<Type, IList> CreateFixedTables()
		{
			var galaxies = new List<Galaxy>
			{
				new Galaxy { Id = 1, Name = "Galaxy.Newcomers", Type = GalaxyType.Spiral, OffsetX = 0, OffsetY = 0, IsForNewUsers = true,
					AllResourcesKoeff = 1, DarkMatterKoeff = 1, SilverKoeff = 1, AlloysKoeff = 1, ElectronicsKoeff = 1, HeliumKoeff = 1 },
				new Galaxy { Id = 2, Name = "Galaxy.Veterans", Type = GalaxyType.Eleptical, OffsetX = SharedConstants.GalaxyMapSize, OffsetY = 0,
					AllResourcesKoeff = 1.5f, DarkMatterKoeff = 1, SilverKoeff = 1, AlloysKoeff = 1, ElectronicsKoeff = 1, HeliumKoeff = 1 }
			};

			var stars = new List<Star>();
			var step = SharedConstants.GalaxyMapSize / 4;
			foreach (var galaxy in galaxies)
			{
				for (int i = 0; i < StarsPerGalaxy; i++)
				{
					var wealth = (ResourceWealthType)(i % 5);
					stars.Add(new Star
					{
						Id = stars.Count + 1,
						Name = "Star " + (stars.Count + 1),
						Type = (StarType)(i % 5),
						GalaxyId = galaxy.Id,
						CoordX = galaxy.OffsetX + step / 2 + (i % 4) * step,
						CoordY = galaxy.OffsetY + step / 2 + (i / 4) * step,
						ResourceWealthType = wealth,
						DarkMatter = Calculator.CalcInitialResourcesTotal(wealth) / 10,
						Silver = Calculator.CalcInitialResourcesTotal(wealth),
						Alloys = Calculator.CalcInitialResourcesTotal(wealth),
						Electronics = Calculator.CalcInitialResourcesTotal(wealth),
						Helium = Calculator.CalcInitialResourcesTotal(wealth)
					});
				}
			}

			var bonuses = new List<Bonus>
			{
				new Bonus { Id = 1, Type = BonusType.DecreaseTechsResearchTime, Value = 10 },
				new Bonus { Id = 2, Type = BonusType.IncreaseResourcesMining, Value = 10 },
				new Bonus { Id = 3, Type = BonusType.IncreaseShipsHitpoints, Value = 5, DurationHour = 24 },
				new Bonus { Id = 4, Type = BonusType.IncreaseNumOfMembersInAlliance, Value = 5, IsForAlliance = true },
				// The bonuses BonusRepo.GetAllianceBonuses gives the alliance types.
				new Bonus { Id = 5, Type = BonusType.IncreaseResourcesMining, Value = 10, IsForAlliance = true },
				new Bonus { Id = 6, Type = BonusType.DecreaseModulesConstructionTime, Value = 10, IsForAlliance = true },
				new Bonus { Id = 7, Type = BonusType.IncreaseWeaponsDamage, Value = 10, IsForAlliance = true },
				new Bonus { Id = 8, Type = BonusType.IncreaseShipsSpeed, Value = 10, IsForAlliance = true },
				new Bonus { Id = 9, Type = BonusType.IncreaseShipsHitpoints, Value = 10, IsForAlliance = true },
				new Bonus { Id = 10, Type = BonusType.AbilityToCreateCompanyFleetType, Value = 1 }
			};

			// One root technology for each type; modules need the Modules root, ships the Ships root.
			var technologies = new List<Technology>();
			foreach (TechnologyType type in Enum.GetValues(typeof(TechnologyType)))
			{
				technologies.Add(new Technology
				{
					Id = (int)type,
					Name = "Technology." + type,
					Type = type,
					ProvidedBonusId = type == TechnologyType.Fundamental ? (int?)1 : type == TechnologyType.Ships ? (int?)10 : null,
					ResearchTimeSec = 600,
					RatingPts = 10,
					InstantResearchCostImp = Calculator.CalcAnyObjectCostImperials(600),
					ReqDarkMatter = 100, ReqSilver = 1000, ReqAlloys = 1000, ReqElectronics = 1000, ReqHelium = 500
				});
			}
			// The Alliances technology TechnologyRepo.GetAlliancesTechnology finds, under the Diplomacy root: joining an
			// alliance needs it, founding one needs it to SharedConstants.TechLevelForAllianceCreation. Each of its levels
			// needs a higher Diplomacy level, so that branch costs a tenth (and takes a tenth of the time) for a new player
			// to reach it.
			technologies.Add(new Technology { Id = technologies.Count + 1, Name = "Technology.Alliances", Type = TechnologyType.Diplomacy,
				ReqTechnologyId = (int)TechnologyType.Diplomacy });
			foreach (var tech in technologies.FindAll(x => x.Type == TechnologyType.Diplomacy))
			{
				tech.ResearchTimeSec = 60;
				tech.InstantResearchCostImp = Calculator.CalcAnyObjectCostImperials(60);
				tech.ReqDarkMatter = 10;
				tech.ReqSilver = tech.ReqAlloys = tech.ReqElectronics = 100;
				tech.ReqHelium = 50;
			}

			var moduleComponents = new List<ModuleComponents>();
			foreach (ModuleType type in Enum.GetValues(typeof(ModuleType)))
			{
				var index = (int)type;
				var isStation = type == ModuleType.SpaceStation;
				var isWarehouse = type >= ModuleType.SilverDepository && type <= ModuleType.HeliumReservoir;
				var mc = new ModuleComponents
				{
					Type = type,
					ModelIndex = index,
					ReqTechnologyId = (int)TechnologyType.Modules,
					InitMaxQuantity = isStation ? 1 : 2,
					AdditionalPerLevelMaxQuantity = isStation ? 0 : 1,
					Connections = Calculator.IsConnectionChamber(type) || isStation ? 4 : 1,
					ConstructionTimeSec = isStation ? 3600 : 300,
					HitPoints = isStation ? 5000 : 1000,
					RatingPts = 10,
					ProductionPower = type >= ModuleType.SilverMinerDrone && type <= ModuleType.HeliumExtractor ? 100 : 0,
					ReqDarkMatter = 50, ReqSilver = 500, ReqAlloys = 500, ReqElectronics = 500, ReqHelium = 200
				};
				if (type >= ModuleType.LaserArmament && type <= ModuleType.MissilesLauncher)
				{
					mc.ArmamentType = (ArmamentType)(index - (int)ModuleType.LaserArmament);
					mc.WeaponPower = 50;
				}
				// ModuleType lists the shields as EnergyShield, Thermal, Heavy, AntiMissile.
				mc.ArmourType = type == ModuleType.EnergyShield ? ArmourType.EnergyShield
					: type == ModuleType.ThermalShield ? ArmourType.ThermalShield
					: type == ModuleType.HeavyArmour ? ArmourType.HeavyArmour
					: type == ModuleType.AntiMissileSystem ? (ArmourType?)ArmourType.AntiMissileSystem : null;
				var warehouse = isStation ? 50000 : isWarehouse ? 100000 : 0;
				mc.WarehouseForDarkMatter = isStation ? 5000 : 0;
				mc.WarehouseForSilver = isStation || type == ModuleType.SilverDepository ? warehouse : 0;
				mc.WarehouseForAlloys = isStation || type == ModuleType.AlloysWarehouse ? warehouse : 0;
				mc.WarehouseForElectronics = isStation || type == ModuleType.ElectronicsWarehouse ? warehouse : 0;
				mc.WarehouseForHelium = isStation || type == ModuleType.HeliumReservoir ? warehouse : 0;
				moduleComponents.Add(mc);
			}

			var shipComponents = new List<ShipComponents>();
			foreach (ShipType type in Enum.GetValues(typeof(ShipType)))
			{
				// The name gives the class and, after the class, the armaments (LS, BL, GN, MS) and
				// after '_' the armour (ES, TH, HA, AMS); the scouts and the utility ships from Wanderer on
				// name no armour and take the energy shield as primary (as a ship naming no armament takes laser).
				var name = type.ToString();
				var tier = type < ShipType.Wanderer ? 1 + Array.FindIndex(ShipClasses, c => name.StartsWith(c)) : 2;
				var armaments = ReadCodes(name.Split('_')[0], ArmamentCodes);
				var armours = ReadCodes(name.Contains("_") ? name.Substring(name.IndexOf('_')) : string.Empty, ArmourCodes);
				shipComponents.Add(new ShipComponents
				{
					Type = type,
					ModelIndex = (int)type,
					DiameterPerc = 50 + tier * 10,
					ReqTechnologyId = (int)TechnologyType.Ships,
					ReqCommandPoints = tier,
					ConstructionTimeSec = 60 * tier,
					HitPoints = 100 * tier * tier,
					Speed = 400 - 40 * tier,
					SpeedInBattle = 10f / tier,
					MiningPower = type == ShipType.MiningBarge ? 100 : 0,
					Warehouse = type == ShipType.TransportBarge ? 10000 : 100 * tier,
					MaintenanceCostHelium = tier,
					RatingPts = tier,
					PrimaryArmamentType = armaments.Count > 0 ? (ArmamentType)armaments[0] : ArmamentType.Laser,
					PrimaryDmg = 10 * tier,
					PrimaryWeaponShootsMin = 10,
					SecondaryArmamentType = armaments.Count > 1 ? (ArmamentType?)armaments[1] : null,
					SecondaryDmg = armaments.Count > 1 ? 10 * tier : 0,
					SecondaryWeaponShootsMin = armaments.Count > 1 ? 10 : 0,
					ExtraArmamentType = armaments.Count > 2 ? (ArmamentType?)armaments[2] : null,
					ExtraDmg = armaments.Count > 2 ? 10 * tier : 0,
					ExtraWeaponShootsMin = armaments.Count > 2 ? 10 : 0,
					PrimaryArmourType = armours.Count > 0 ? (ArmourType)armours[0] : ArmourType.EnergyShield,
					SecondaryArmourType = armours.Count > 1 ? (ArmourType?)armours[1] : null,
					ExtraArmourType = armours.Count > 2 ? (ArmourType?)armours[2] : null,
					ReqDarkMatter = 5 * tier, ReqSilver = 100 * tier, ReqAlloys = 100 * tier, ReqElectronics = 100 * tier, ReqHelium = 50 * tier
				});
			}

			var cards = new List<Card>
			{
				new Card { Id = 1, Name = "Card.Silver", Type = CardType.Silver, Quantity = 10000, CostImp = 50 },
				new Card { Id = 2, Name = "Card.Alloys", Type = CardType.Alloys, Quantity = 10000, CostImp = 50 },
				new Card { Id = 3, Name = "Card.Electronics", Type = CardType.Electronics, Quantity = 10000, CostImp = 50 },
				new Card { Id = 4, Name = "Card.Helium", Type = CardType.Helium, Quantity = 10000, CostImp = 50 },
				new Card { Id = 5, Name = "Card.DarkMatter", Type = CardType.DarkMatter, Quantity = 1000, CostImp = 100 },
				new Card { Id = 6, Name = "Card.Imperials", Type = CardType.Imperials, Quantity = 100, CostImp = 0 },
				new Card { Id = 7, Name = "ShipType." + ShipType.ScoutLS, Type = CardType.Ship, Quantity = 10, CostImp = 100 },
				new Card { Id = 8, Name = "Card.Booster", Type = CardType.Booster, Quantity = 3600, CostImp = 30 },
				new Card { Id = 9, Name = "Card.SpaceStationProtection", Type = CardType.SpaceStationProtection, Quantity = 24, CostImp = 200 },
				new Card { Id = 10, Name = "Card.PirateProtection", Type = CardType.PirateProtection, Quantity = 24, CostImp = 100 },
				new Card { Id = 11, Name = "Card.Bonus", Type = CardType.Bonus, Quantity = 1, CostImp = 150, BonusId = 3 }
			};

			var shopItems = new List<ShopItem>
			{
				new ShopItem { Id = 1, Name = "ShopItem.Imperials", ServiceShopItemId = "imperials_100", CostUSD = 0.99f, Card1Id = 6 },
				new ShopItem { Id = 2, Name = "ShopItem.Resources", ServiceShopItemId = "resources_pack", CostUSD = 1.99f, Card1Id = 1, Card2Id = 2, Card3Id = 3, Card4Id = 4 }
			};

			var packages = new List<Package>
			{
				new Package { Id = 1, Name = "Package.Resources", Type = PackageType.Resources, CostImp = 150, MinSpaceStationLevel = 1,
					MaxPurchasesPerMonth = 3, PurchaseTimeMin = 24 * 60, PurchasePauseTimeMin = 0 },
				new Package { Id = 2, Name = "Package.Ships", Type = PackageType.Ships, CostImp = 250, MinSpaceStationLevel = 1,
					MaxPurchasesPerMonth = 1, PurchaseTimeMin = 24 * 60, PurchasePauseTimeMin = 0 }
			};

			var packageItems = new List<PackageItem>
			{
				new PackageItem { Id = 1, PackageId = 1, CardId = 1, Quantity = 2 },
				new PackageItem { Id = 2, PackageId = 1, CardId = 2, Quantity = 2 },
				new PackageItem { Id = 3, PackageId = 2, CardId = 7, Quantity = 3 }
			};

			var subcategories = new List<Subcategory>
			{
				new Subcategory { Id = 1, Type = CategoryType.CraftItems, Title = "Subcategory.Minerals", OrderNum = 1 },
				new Subcategory { Id = 2, Type = CategoryType.CraftItems, Title = "Subcategory.Cards", OrderNum = 2 }
			};

			var craftItems = new List<CraftItem>
			{
				new CraftItem { Id = 1, Type = CraftItemType.Corundum, ResultIterationCount = 1, CraftTimeSec = 60, SubcategoryId = 1 },
				new CraftItem { Id = 2, Type = CraftItemType.Argentite, ResultIterationCount = 1, CraftTimeSec = 60, SubcategoryId = 1 },
				new CraftItem { Id = 3, Type = CraftItemType.Card, ResultIterationCount = 1, CraftTimeSec = 300, SubcategoryId = 2, CardId = 8 },
				new CraftItem { Id = 4, Type = CraftItemType.Silver, ResultIterationCount = 1, CraftTimeSec = 0, SubcategoryId = 1 }
			};

			var craftItemReceipts = new List<CraftItemReceipt>
			{
				new CraftItemReceipt { Id = 1, CraftItemId = 3, ReqCraftItemId = 1, Quantity = 5 },
				new CraftItemReceipt { Id = 2, CraftItemId = 3, ReqCraftItemId = 2, Quantity = 5 },
				new CraftItemReceipt { Id = 3, CraftItemId = 1, ReqCraftItemId = 4, Quantity = 100 },
				new CraftItemReceipt { Id = 4, CraftItemId = 2, ReqCraftItemId = 4, Quantity = 100 }
			};

			return new Dictionary<Type, IList>
			{
				{ typeof(Bonus), bonuses },
				{ typeof(Card), cards },
				{ typeof(Galaxy), galaxies },
				{ typeof(ModuleComponents), moduleComponents },
				{ typeof(ShipComponents), shipComponents },
				{ typeof(ShopItem), shopItems },
				{ typeof(Star), stars },
				{ typeof(Technology), technologies },
				{ typeof(Package), packages },
				{ typeof(PackageItem), packageItems },
				{ typeof(CraftItem), craftItems },
				{ typeof(CraftItemReceipt), craftItemReceipts },
				{ typeof(Subcategory), subcategories }
			};
		}

		static readonly string[] ShipClasses = { "Scout", "Fighter", "Destroyer", "Cruiser", "Battleship", "Dreadnought" };
		static readonly string[] ArmamentCodes = { "LS", "BL", "GN", "MS" };
		// In ArmourType order: EnergyShield, HeavyArmour, AntiMissileSystem, ThermalShield.
		static readonly string[] ArmourCodes = { "ES", "HA", "AMS", "TH" };

		/// <summary>
		/// Reads the two- or three-letter codes in the order they stand and gives their indexes.
		/// </summary>
		static List<int> ReadCodes(string text, string[] codes)
		{
			var found = new List<int>();
			for (int i = 0; i < text.Length; i++)
			{
				for (int c = 0; c < codes.Length; c++)
				{
					if (string.CompareOrdinal(text, i, codes[c], 0, codes[c].Length) == 0)
					{
						found.Add(c);
						i += codes[c].Length - 1;
						break;
					}
				}
			}
			return found;
		}
	}
}
