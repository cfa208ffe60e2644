/*
 * Decides whether a user may take game actions and answers each question with a bool. The actions
 * cover alliances, cards, fleets, ship building, station modules, research, crafting, mail and
 * polls, and some checks also return a message key through an out parameter. The checks read state
 * through the repositories in the RepoContainer given at construction and through Calculator's
 * cost and level formulas. Private helpers hold the shared rules: IsEnoughResources compares five
 * resource costs, the module checks require a finished building, and the grid helpers find which
 * neighbours a rotated module connects to. CanBuyModule and CanBuyOrConstructModule run
 * CanConstructModule first, which uses CanBuildModuleInPlace when asked to check placement.
 */
using System;

using System.Collections.Generic;

using System.Linq;


using Entities;
using SharedLib.Data;

namespace SharedLib
{
    public class Verification
    {

        /// <summary>
        /// Every repository lookup in this class goes through this container, except in CanCraft
        /// and BusyCraftQueue, which query the repo passed to them.
        /// </summary>
        private RepoContainer repoContainer;

        public Verification(RepoContainer repoContainer)
        {
            this.repoContainer = repoContainer;
        }

        /// <summary>
        /// True whenever the alliance repository returns an alliance for the name; how names are
        /// matched is left to GetByName.
        /// </summary>
        public bool IsAllianceNameExists(string allianceName)
        {
            Alliance alliance = repoContainer.AllianceRepo.GetByName(allianceName);
            if (alliance == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// The checks stop at the first failure, so a user already in an alliance is refused before
        /// any research or module lookup. The alliance tech only has to pass
        /// IsUserResearchedAllianceTechToInitLevel, and an Embassy must be finished.
        /// </summary>
        public bool CanJoinAlliance(User user)
        {
            if (user.AllianceId.HasValue)
            {
                return false;
            }

            if (!IsUserResearchedAllianceTechToInitLevel(user))
            {
                return false;
            }
            if (!IsUserConstructedEmbassyModule(user))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This is stricter than CanJoinAlliance. The alliance tech's stored Level must reach
        /// SharedConstants.TechLevelForAllianceCreation, and a finished Congress is needed instead
        /// of an Embassy.
        /// </summary>
        public bool CanCreateAlliance(User user)
        {
            if (user.AllianceId.HasValue)
            {
                return false;
            }

            if (!IsUserResearchedAllianceTechToNthLevel(user, SharedConstants.TechLevelForAllianceCreation))
            {
                return false;
            }

            if (!IsUserConstructedCongressModule(user))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The user must belong to an alliance and hold at least the leave fee. A balance exactly
        /// equal to SharedConstants.LeaveAllianceCostImp passes, because only a smaller balance is
        /// refused.
        /// </summary>
        public bool CanLeaveAlliance(User user)
        {
            if (!user.AllianceId.HasValue)
            {
                return false;
            }
            if (user.Imperials < SharedConstants.LeaveAllianceCostImp)
            {
                return false;
            }

            return true;
        }

        public bool IsCanBuyCard(User user, Card card)
        {
            if (card == null)
            {
                return false;
            }
            // checked makes an overflow throw OverflowException instead of wrapping to a
            // misleading sign. Example: 100 Imperials and a card costing 150 leave -50, so the
            // purchase is refused. A cost equal to the balance leaves 0 and is allowed.
            long left = checked(user.Imperials - card.CostImp);
            if (left < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each failure sets msg to its own key for the caller; msg stays empty when every check
        /// passes.
        /// </summary>
        public bool CanFormFleet(User user, FleetType fleetType, out string msg)
        {
            msg = string.Empty;

            if (!user.StarId.HasValue)
            {
                msg = "Verification.NotInStar";
                return false;
            }

            if (user.IsInBattle)
            {
                msg = "Common.VerificationError";
                return false;
            }

            //Пошаблонка не защитная и не транспортная флота
            if (fleetType != FleetType.Base)
            {
                // Every fleet type except Base needs at least one user bonus of the type
                // Calculator maps it to. Base fleets skip this lookup.
                BonusType bonusType = Calculator.GetBonusTypeOfFleetType(fleetType);
                List<UserBonus> userBonuses = repoContainer.UserBonusRepo.GetUserUserBonusesByType(user.Id, bonusType).ToList();
                if (userBonuses.Count == 0)
                {
                    msg = "Verification.TechNotOpened";
                    return false;
                }
            }

            //Есть ли свободные генералы
            int fleetsCount = repoContainer.FleetRepo.GetUserFleets(user.Id).Count();

            // Generals work as a budget: those used by existing fleets plus those the new type
            // needs must not exceed the maximum derived from IncreaseNumberOfFleets bonuses.
            // Example: 4 in use, 2 required and a maximum of 5 give 6 > 5, so the fleet is
            // refused; a maximum of 6 passes. checked turns an overflowing sum into
            // OverflowException.
            long currentGenerals = Calculator.CalcCurrentGeneralsCount(repoContainer.FleetRepo.GetUserFleets(user.Id).ToList());
            List<UserBonus> generalsBonus = repoContainer.UserBonusRepo.GetUserUserBonusesByType(user.Id, BonusType.IncreaseNumberOfFleets).ToList();
            long maxGenerals = Calculator.CalcMaxGenerals(generalsBonus);
            int fleetGeneralsRequired = Calculator.GetFleetTypeGeneralsRequired(fleetType);
            if (checked(currentGenerals + fleetGeneralsRequired) > maxGenerals)
            {
                msg = "Verification.CantFormFleet";
                return false;
            }
            // Separately from generals, the fleet count is capped. Once fleetsCount reaches
            // SharedConstants.MaxFleets, another fleet is refused with the same key.
            if (fleetsCount >= SharedConstants.MaxFleets)
            {
                msg = "Verification.CantFormFleet";
                return false;
            }

            return true;
        }

        public bool CanDisbandFleet(User user, Fleet fleet, out string msg)
        {
            msg = string.Empty;

            // A null fleet and a fleet whose Id is 0 are both rejected, with the same key.
            if (fleet == null || fleet.Id == 0)
            {
                msg = "Verification.CantDisbandDefenceFleet";
                return false;
            }

            if (fleet.IsInBattle)
            {
                msg = "Common.VerificationError";
                return false;
            }

            // Only an empty fleet can be disbanded; any ship still listed for this user in the
            // fleet blocks it.
            int shipsInFleetCount = repoContainer.ShipRepo.GetUserShipsInFleet(user.Id, fleet.Id).Count();
            if (shipsInFleetCount > 0)
            {
                msg = "Verification.CantDisbandFleetWithShips";
                return false;
            }

            return true;
        }

        public bool CanSetDestinationToSpaceStation(User user, List<Fleet> userFleets, int destCoordX, int destCoordY)
        {
            if (!IsCoordsInRange(destCoordX, destCoordY))
            {
                return false;
            }

            // Every fleet in the list needs a star equal to the user's. One fleet elsewhere, or a
            // user with no star while a fleet has one, refuses the order. An empty list skips the
            // loop and gives true.
            foreach (Fleet item in userFleets)
            {
                if (!item.StarId.HasValue || item.StarId != user.StarId)
                {
                    return false;
                }
            }

            return true;
        }

        public bool CanSetDestinationToFleet(User user, Fleet fleet, int destCoordX, int destCoordY)
        {
            if (fleet == null)
            {
                return false;
            }

            // The fleet must belong to the user; a fleet owned by anyone else is refused before
            // the coordinates are checked.
            if (fleet.UserId != user.Id)
            {
                return false;
            }

            if (!IsCoordsInRange(destCoordX, destCoordY))
            {
                return false;
            }

            return true;
        }

        private bool IsCoordsInRange(int destCoordX, int destCoordY)
        {
            return true;
        }

        /// <summary>
        /// Capacity is measured in command points. The ship type's ReqCommandPoints times quantity
        /// is added to the points already used in the target. Example: 3 ships of 5 points into a
        /// target using 20 of 30 gives 15 + 20 = 35 &gt; 30, so the move is refused; 2 ships give
        /// 30 and fit. shipsComponents must hold an entry for shipType, because Find returns null
        /// otherwise and reading ReqCommandPoints then throws.
        /// </summary>
        public bool CanAssignShipToFleet(User user, ShipType shipType, Fleet fleetOfShip,
            Fleet ToFleet, List<ShipComponents> shipsComponents, List<UserBonus> userUserBonuses, double quantity)
        {


            // A null ToFleet means the ships go to the station. The target then has no fleet id
            // and its capacity is computed as for a Base fleet.
            int? ToFleetId = null;
            FleetType toFleetType = FleetType.Base;
            if (ToFleet != null)
            {
                toFleetType = ToFleet.FleetType;
                ToFleetId = ToFleet.Id;
            }

            // Moving to the station: neither the user nor the source fleet may be in battle. The
            // user must be at a star, and the source fleet must be at that same star.
            if (ToFleet == null)
            {
                if (user.IsInBattle)
                {
                    return false;
                }

                if (fleetOfShip.IsInBattle)
                {
                    return false;
                }
                if (user.StarId == null)
                {
                    return false;
                }
                if (fleetOfShip.StarId == null || fleetOfShip.StarId.Value != user.StarId.Value)
                {
                    return false;
                }
            }
            else
            {
                // Moving between fleets: both fleets must be out of battle and both must be at the
                // user's star. The user's own battle state is not checked on this branch.
                if (fleetOfShip.IsInBattle)
                {
                    return false;
                }

                if (ToFleet.IsInBattle)
                {
                    return false;
                }

                if (fleetOfShip.StarId == null || user.StarId == null || fleetOfShip.StarId.Value != user.StarId.Value)
                {
                    return false;
                }
                if (ToFleet.StarId == null || user.StarId == null || ToFleet.StarId.Value != user.StarId.Value)
                {
                    return false;
                }
            }



            // Capacity uses the target's fleet type and the supplied bonuses. Occupied points are
            // summed over the ships the repository lists for the user under ToFleetId.
            long fleetMaxShips = Calculator.CalcFleetMaxShips(repoContainer, toFleetType, userUserBonuses);
            List<Ship> shipsInToFleet = repoContainer.ShipRepo.GetUserShipsInFleet(user.Id, ToFleetId).ToList();
            long currentOccupied = Calculator.CalcOccupiedCommandPts(shipsInToFleet, shipsComponents);
            ShipComponents shipComponents = shipsComponents.Find(x => x.Type == shipType);
            if (quantity * shipComponents.ReqCommandPoints + currentOccupied > fleetMaxShips)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The checks run in this order: bonus ship rules, a finished Spaceshipyard, the per-type
        /// ship limit, resource costs, and last whether the required technology has a research
        /// record. Each cost is Calculator's per-ship figure times quantityToConstuct.
        /// </summary>
        public bool CanConstructShip(int quantityToConstuct, User user, ShipComponents shipComponents)
        {
            if (!IsBonusShipAvailable(user, shipComponents))
            {
                return false;
            }

            if (!IsUserConstructedSpaceshipyardModule(user))
            {
                return false;
            }

            //Максимально допустимое кол-во для данного типа кораблей
            if (!Calculator.IsHaveNoMaxShips(repoContainer, user.Id, shipComponents.Type, quantityToConstuct, repoContainer.ShipComponentsRepo.GetAll()))
            {
                return false;
            }

            // The technology is loaded for its Id; urt is passed to the cost formulas as found,
            // null included.
            Technology tech = repoContainer.TechnologyRepo.GetById(shipComponents.ReqTechnologyId);
            UserResearchedTechnology urt = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, tech.Id);

            //Ресурсы, научные улучшения
            long reqDarkMatter = checked (quantityToConstuct * Calculator.CalcShipConstructionReqDarkMatter(null, shipComponents, urt));
            // checked makes an overflowing quantity-times-cost throw OverflowException instead of
            // wrapping, so a large quantity cannot produce a small or negative requirement.
            long reqSilver = checked(quantityToConstuct * Calculator.CalcShipConstructionReqSilver(null, shipComponents, urt));
            long reqAlloys = checked(quantityToConstuct * Calculator.CalcShipConstructionReqAlloys(null, shipComponents, urt));
            long reqElectronics = checked(quantityToConstuct * Calculator.CalcShipConstructionReqElectronics(null, shipComponents, urt));
            long reqHelium = checked(quantityToConstuct * Calculator.CalcShipConstructionReqHelium(null, shipComponents, urt));
            // All five resources must cover the totals; a single shortfall refuses the build.
            if (!IsEnoughResources(user, reqDarkMatter, reqSilver, reqAlloys, reqElectronics, reqHelium))
            {
                return false;
            }

            //Изучена ли нужная технология
            if (urt == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same gates as CanConstructShip, but the per-type limit is checked before the shipyard. A
        /// final Imperial price from Calculator for the whole quantity is also required, so the
        /// user needs both the resources and the Imperials.
        /// </summary>
        public bool CanBuyShip(int quantityToConstuct, User user, ShipComponents shipComponents)
        {
            if (!IsBonusShipAvailable(user, shipComponents))
            {
                return false;
            }

            //Максимально допустимое кол-во для данного типа кораблей
            if (!Calculator.IsHaveNoMaxShips(repoContainer, user.Id, shipComponents.Type, quantityToConstuct, repoContainer.ShipComponentsRepo.GetAll()))
            {
                return false;
            }

            if (!IsUserConstructedSpaceshipyardModule(user))
            {
                return false;
            }


            //Изучена ли нужная технология
            UserResearchedTechnology urt = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, shipComponents.ReqTechnologyId);

            //Ресурсы, научные улучшения
            long reqDarkMatter = checked (quantityToConstuct * Calculator.CalcShipConstructionReqDarkMatter(null, shipComponents, urt));
            long reqSilver = checked(quantityToConstuct * Calculator.CalcShipConstructionReqSilver(null, shipComponents, urt));
            long reqAlloys = checked(quantityToConstuct * Calculator.CalcShipConstructionReqAlloys(null, shipComponents, urt));
            long reqElectronics = checked(quantityToConstuct * Calculator.CalcShipConstructionReqElectronics(null, shipComponents, urt));
            long reqHelium = checked(quantityToConstuct * Calculator.CalcShipConstructionReqHelium(null, shipComponents, urt));

            if (!IsEnoughResources(user, reqDarkMatter, reqSilver, reqAlloys, reqElectronics, reqHelium))
            {
                return false;
            }
            //Изучена ли нужная технология
            if (urt == null)
            {
                return false;
            }

            //Также нужны еще и имперы
            if (user.Imperials < Calculator.CalcShipConstructionCostImperials(null, quantityToConstuct, shipComponents, urt))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only Guardian, Whip, Peacemaker and Wanderer are restricted; any other type passes. A
        /// restricted type needs an alliance, and each alliance type unlocks exactly one of them:
        /// Democratic Guardian, Dictatorship Whip, Socialism Peacemaker, Anarchy Wanderer. Example:
        /// a Dictatorship member asking for a Guardian leaves isAvailable false and is refused.
        /// </summary>
        private bool IsBonusShipAvailable(User user, ShipComponents shipComponents)
        {
            bool isItBonusShip = false;
            bool isAvailable = false;
            if (shipComponents.Type == ShipType.Guardian ||
                shipComponents.Type == ShipType.Whip ||
                shipComponents.Type == ShipType.Peacemaker ||
                shipComponents.Type == ShipType.Wanderer)
            {
                isItBonusShip = true;
                //Если к альянсу не приписан то нельзя и купить
                if (user.AllianceId != null)
                {
                    // The alliance must exist for the stored id; a null result would throw when
                    // Type is read.
                    Alliance alliance = repoContainer.AllianceRepo.GetById(user.AllianceId.Value);
                    //проверяю может ли быть куплен данный тип корабля для данного типа альянса
                    if (alliance.Type == AllianceType.Democratic && shipComponents.Type == ShipType.Guardian)
                    {
                        isAvailable = true;
                    }
                    else if (alliance.Type == AllianceType.Dictatorship && shipComponents.Type == ShipType.Whip)
                    {
                        isAvailable = true;
                    }
                    else if (alliance.Type == AllianceType.Socialism && shipComponents.Type == ShipType.Peacemaker)
                    {
                        isAvailable = true;
                    }
                    else if (alliance.Type == AllianceType.Anarchy && shipComponents.Type == ShipType.Wanderer)
                    {
                        isAvailable = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            if (isItBonusShip)
            {
                if (!isAvailable)
                {
                    return false;
                }
            }

            return true;
        }

        //Проверка на наличие постойки посольства
        public bool IsUserConstructedEmbassyModule(User user)
        {
            // False when the user has no Embassy, or has exactly one that is still under
            // construction. With two or more Embassy modules the answer is true without looking at
            // their construction state.
            List<Module> userEmbassyModules = repoContainer.ModuleRepo.GetUserModulesOfType(user.Id, ModuleType.Embassy).ToList();
            int userEmbassyCount = userEmbassyModules.Count();
            if (userEmbassyCount == 0)
            {
                return false;
            }
            if (userEmbassyCount == 1 && userEmbassyModules[0].IsUnderConstruction)
            {
                return false;
            }
            return true;
        }

        //Проверка на наличие постойки конгресса
        public bool IsUserConstructedCongressModule(User user)
        {
            // Same rule for Congress: none, or a single unfinished one, gives false.
            List<Module> userCongressModules = repoContainer.ModuleRepo.GetUserModulesOfType(user.Id, ModuleType.Congress).ToList();
            int userCongressCount = userCongressModules.Count();
            if (userCongressCount == 0)
            {
                return false;
            }
            if (userCongressCount == 1 && userCongressModules[0].IsUnderConstruction)
            {
                return false;
            }
            return true;
        }

        //Проверка на наличие постойки верфи
        public bool IsUserConstructedSpaceshipyardModule(User user)
        {
            // Same rule for the Spaceshipyard, which both ship checks require.
            List<Module> userSpaceshipyardModules = repoContainer.ModuleRepo.GetUserModulesOfType(user.Id, ModuleType.Spaceshipyard).ToList();
            int userSpaceshipyardCount = userSpaceshipyardModules.Count();
            if (userSpaceshipyardCount == 0)
            {
                return false;
            }
            if (userSpaceshipyardCount == 1 && userSpaceshipyardModules[0].IsUnderConstruction)
            {
                return false;
            }
           
            return true;
        }


        /// <summary>
        /// Placement needs a two-way connection. The new module must see at least one neighbour
        /// through its own connection sides, and one of those neighbours must see it back through
        /// its own sides. Coordinates above half of SharedConstants.ModulesMaxWidthAndHeightInCoord
        /// on either axis are refused, and so is a cell already holding a module.
        /// </summary>
        public bool CanBuildModuleInPlace(int _x, int _y, ModuleRotation _rot, ModuleType type, IEnumerable<Module> alreadyBuildedModules)
        {
            if (_x > SharedConstants.ModulesMaxWidthAndHeightInCoord / 2
                || _y > SharedConstants.ModulesMaxWidthAndHeightInCoord / 2)
            {
                return false;
            }

            Module newModule = new Module { CoordX = _x, CoordY = _y, Rotation = _rot, Type = type };
            if (newModule == null)
            {
                return false;
            }

            if (alreadyBuildedModules.Any(x=> (x.CoordX == newModule.CoordX) && (x.CoordY == newModule.CoordY)))
            {
                return false;
            }

            Module[] newModuleVisibledForConnection = GetVisibledForConnectionsModules(newModule, alreadyBuildedModules);

            // A module with no neighbour on any of its connection sides cannot be placed; an empty
            // array also counts as all null.
            if (newModuleVisibledForConnection.All(x => x == null))
            {
                return false;
            }

            // Each neighbour's view is computed over the grid with the candidate added, so
            // Contains can find the candidate among that neighbour's visible modules.
            IEnumerable<Module> alreadyBuildedModuleWithNew = alreadyBuildedModules.Union(new List<Module> { newModule });

            // Example: a one-connection module at (0,0) with Deg0 looks only at (0,-1). If that
            // cell holds a four-connection module, that module sees (0,0) on its top side, so the
            // placement is accepted.
            return newModuleVisibledForConnection.Any(x => GetVisibledForConnectionsModules(x, alreadyBuildedModuleWithNew).Contains(newModule));
        }

        //Модули которые видны для подключения у модуля. То есть близлежащие модули на каждое направление.
        private Module[] GetVisibledForConnectionsModules(Module moduleToCreate, IEnumerable<Module> modules)
        {
            if (moduleToCreate == null)
            {
                return new Module[0];
            }
            Module module = moduleToCreate;
 
            // The number of connections comes from the module type's components; rotation only
            // decides which sides they face.
            ModuleComponents moduleComponents = repoContainer.ModuleComponentsRepo.GetByType(module.Type);
            
            // Index order as built by GetNeighborModules: 0 left (x-1), 1 top (y+1), 2 right
            // (x+1), 3 bottom (y-1).
            Module[] neighborModules = GetNeighborModules(moduleToCreate, modules); //left, bottom, right, top

            // Rotation shifts the array by one place per 90 degrees, so the fixed slots read below
            // face different sides. Example for a one-connection module, which reads slot 3: Deg0
            // sees bottom, Deg90 left, Deg180 top, Deg270 right.
            if (module.Rotation == ModuleRotation.Deg90)
            {
                //left = top, botom = left, right = bottom, top = right
                neighborModules = new[] { neighborModules[1], neighborModules[2], neighborModules[3], neighborModules[0] };
            }
            else if (module.Rotation == ModuleRotation.Deg180)
            {
                neighborModules = new[] { neighborModules[2], neighborModules[3], neighborModules[0], neighborModules[1] };
                // left = right, bottom = top, right = left, top = bottom
            }
            else if (module.Rotation == ModuleRotation.Deg270)
            {
                //left = bottom, bottom = right, right = top, top = left
                neighborModules = new[] { neighborModules[3], neighborModules[0], neighborModules[1], neighborModules[2] };
            }

            //У каждого количество подключений может быть разное
            Module[] result = null;
            // Slots read for each connection count: 1 reads slot 3. 2 read slots 0 and 2, which
            // are left and right at Deg0 and top and bottom at Deg90. 3 add slot 3, and 4 read
            // every slot. Any other count leaves result null.
            if (moduleComponents.Connections == 1)
            {
                result = new Module[]{ neighborModules[3] };
            }
            else if (moduleComponents.Connections == 2)
            {
                result = new Module[]{ neighborModules[0], neighborModules[2] };
            }
            else if (moduleComponents.Connections == 3)
            {
                result = new Module[] { neighborModules[0], neighborModules[2], neighborModules[3] };
            }
            else if (moduleComponents.Connections == 4)
            {
                result = new Module[] { neighborModules[0], neighborModules[1], neighborModules[2], neighborModules[3] };
            }

            return result;
        }

        //Узнать с каких сторон имееются модули и вернуть их. С тем чтобы узнать к каким модулям подключать новый.
        //Квадрант может быть разным, в пределах диаметра. Поэтому нужно провеять по координатам, а не просто брать занятую ячейку На квадранте.
        private Module[] GetNeighborModules(Module building, IEnumerable<Module> modules)
        {
            if (building == null)
            {
                return new Module[0];
            }
            // Neighbours are found by coordinates, not by grid slot: left and right differ by one
            // in X, top and bottom by one in Y, with top at Y+1. FirstOrDefault gives null for an
            // empty side and the first match if two modules share a cell.
            Module left = modules.FirstOrDefault(x => (x.CoordY == building.CoordY) && (x.CoordX == building.CoordX - 1));
            Module right = modules.FirstOrDefault(x => (x.CoordY == building.CoordY) && (x.CoordX == building.CoordX + 1));
            Module top = modules.FirstOrDefault(x => (x.CoordY == building.CoordY + 1) && (x.CoordX == building.CoordX));
            Module bottom = modules.FirstOrDefault(x => (x.CoordY == building.CoordY - 1) && (x.CoordX == building.CoordX));

            // GetVisibledForConnectionsModules indexes this array by position, so the order must
            // stay left, top, right, bottom.
            var result = new[] { left, top, right, bottom };
            return result;
        }

        /// <summary>
        /// Answers whether the station stays connected without module. Every module that module
        /// sees through its connection sides must still reach the SpaceStation module through other
        /// modules, with module left out of the search. A module with no visible neighbours passes.
        /// </summary>
        private bool isCanConnectionToBaseWithoutModule(Module module)
        {
            List<Module> allUserModules = repoContainer.ModuleRepo.GetUserModules(module.UserId).ToList();

            List<Module> allUserModulesWithoutBase = allUserModules.FindAll(x => x.Type != ModuleType.SpaceStation);

            List<ModuleComponents> allUserModuleComponents = repoContainer.ModuleComponentsRepo.GetAll().ToList();

            ModuleComponents moduleBaseComponent = allUserModuleComponents.Find(x => x.Type == ModuleType.SpaceStation);
            Module userBase = allUserModules.Find(x => x.Type == ModuleType.SpaceStation);

            // Neighbours are taken from the full list, module included, and empty sides are
            // dropped.
            IEnumerable<Module> nearModulesForNewModules = GetVisibledForConnectionsModules(module, allUserModules).Where(x=> x != null);
            // Excluding by Id keeps the search from routing back through the module being removed.
            List<Module> userModulesWithoutCurrentModule = allUserModules.Where(x => x.Id != module.Id).ToList();
            List<Module> alreadyCheckedModules = new List<Module>();
            // The first neighbour that cannot reach the station ends the check with false. The
            // visited list is shared across all neighbours of this loop.
            foreach (Module item in nearModulesForNewModules)
            {
                if (!isHasConnectionToBase(ref alreadyCheckedModules, item, userModulesWithoutCurrentModule))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A depth-first search for the SpaceStation module that follows only the connection sides
        /// each module exposes. A module succeeds if it is the station itself or if some unvisited
        /// visible neighbour succeeds.
        /// </summary>
        private bool isHasConnectionToBase(ref List<Module> alreadyCheckedModules, Module module, List<Module> allUserModules)
        {
            // Marks this module as visited in the list the caller handed in.
            if (!alreadyCheckedModules.Contains(module))
            {
                alreadyCheckedModules.Add(module);
            }

            if (module.Type == ModuleType.SpaceStation)
            {
                return true;
            }

            // Neighbours are resolved within allUserModules. In the demolition check that list
            // excludes the module being removed, so no path goes through it.
            List<Module> nearModules = GetVisibledForConnectionsModules(module, allUserModules)
                .Where(x => x != null).ToList();

            // Recursive calls add to this copy, while the skip test below reads the list this call
            // received. Modules visited during one recursive branch are therefore seen as visited
            // by later recursive calls, but not by this loop.
            List<Module> newAlreadyCheckedModules = new List<Module>(alreadyCheckedModules);

            foreach (var nearModule in nearModules)
            {
                if (!alreadyCheckedModules.Contains(nearModule))
                {
                    if (nearModule.Type == ModuleType.SpaceStation)
                    {
                        return true;
                    }
                    // Returns on the first route found; a neighbour that fails is not tried again.
                    if (isHasConnectionToBase(ref newAlreadyCheckedModules, nearModule, allUserModules))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #region Методы проверки на строительство модулей и связанных структур

        /// <summary>
        /// The checks run in this order: battle, another module already under construction, the
        /// per-type count for the station's level, placement when checkPlace is set, the five
        /// resource costs, a connection-chamber limit, and the required technology. Each failure
        /// sets its own message key, and success leaves message empty. Passing urs and userModules
        /// lets callers reuse lists they already loaded.
        /// </summary>
        public bool CanConstructModule(
            out string message,
            User user,
            int coordX,
            int coordY,
            ModuleRotation rotation,
            ModuleType type,
            ModuleComponents moduleComponents,
            bool checkPlace,
            List<UserResearchedTechnology> urs = null,
            List<Module> userModules = null)
        {
            message = string.Empty;

            // With no list supplied, the user's modules are loaded once and reused for counting,
            // the station lookup and placement.
            if (userModules == null)
            {
                userModules = repoContainer.ModuleRepo.GetUserModules(user.Id).ToList();
            }

            int userCurrentModuleCount = userModules.Count(x=> x.Type == type);
            List<Module> userModulesWithoutBase = userModules.FindAll(x => x.Type != ModuleType.SpaceStation);

            List<ModuleComponents> allUserModuleComponents = repoContainer.ModuleComponentsRepo.GetAll().ToList();

            ModuleComponents moduleBaseComponent = allUserModuleComponents.Find(x => x.Type == ModuleType.SpaceStation);
            // userBase is the user's SpaceStation module; its true level decides how many modules
            // of each type may exist.
            Module userBase = userModules.Find(x => x.Type == ModuleType.SpaceStation);
            //Проверка на постройку этого вида у пользователя
            Module underConstruction = repoContainer.ModuleRepo.GetUserModuleUnderConstruction(user.Id);

            //Нельзя если с кем-то дерешься
            if (user.IsInBattle)
            {
                message = "Common.VerificationError";
                return false;
            }

            if (underConstruction != null)
            {
                message = "Verification.CantConstructAlreadyHaveUnderConst";
                return false;
            }

            // Example: if Calculator allows 2 modules of this type at the station's level and the
            // user already has 2, the check fails with the max-reached key.
            // CanBuyOrConstructModule tests for that key by name.
            if (userCurrentModuleCount >= Calculator.GetModulesMaxCounts(
                Calculator.GetModuleTrueLevel(userBase), moduleComponents))
            {
                message = "Verification.CantConstructModuleMaxReached";
                return false;
            }

            //Можно ли разместить в данном месте модуль

            if (checkPlace)
            {
                // Skipped when checkPlace is false, as in CanBuyOrConstructModule, which passes
                // placeholder coordinates.
                if (!CanBuildModuleInPlace(coordX, coordY, rotation, type, userModules))
                {
                    message = "ModuleInfo.CantConstractInThisPlace";
                    return false;
                }
            }

            //Ресурсы, научные улучшения, имперы

            long reqDarkMatter = Calculator.CalcModuleReqDarkMatter(null, moduleComponents);
            // Costs are for a new module, so Calculator receives null as the existing module; the
            // upgrade checks pass the module instead.
            long reqSilver = Calculator.CalcModuleReqSilver(null, moduleComponents);
            long reqAlloys = Calculator.CalcModuleReqAlloys(null, moduleComponents);
            long reqElectronics = Calculator.CalcModuleReqElectronics(null, moduleComponents);
            long reqHelium = Calculator.CalcModuleReqHelium(null, moduleComponents);
            if (!IsEnoughResources(user, reqDarkMatter, reqSilver, reqAlloys, reqElectronics, reqHelium))
            {
                message = "ModuleInfo.CantConstractNotEnoughResources";
                return false;
            }

            //Ограничение на кол-во постройки коннекшн чамберов:
            //ячейки под на одну ячейку высекать на один уровень базы, иже глоб.константа серв.
            if (IsConnectionChamber(moduleComponents.Type))
            {
                // Connection chambers are limited by the same station-level count, counted by
                // moduleComponents.Type.
                int baseLevel = Calculator.GetModuleTrueLevel(userBase);
                int userNumberOfTheseModules = userModules.Where(x => x.Type == moduleComponents.Type).Count();
                if (userNumberOfTheseModules >= Calculator.GetModulesMaxCounts(baseLevel, moduleComponents))
                {
                    message = "ModuleInfo.CantConstractLittleSpaceStationLevel";
                    return false;
                }
            }

            Technology reqTech = repoContainer.TechnologyRepo.GetById(moduleComponents.ReqTechnologyId);
            UserResearchedTechnology userReqTech = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, reqTech.Id, urs);

            // The technology must have a record and must not be under research right now, whatever
            // its level.
            if (userReqTech == null || userReqTech.IsResearching)
            {
                message = "ModuleInfo.CantConstractNotStadiedScience";
                return false;
            }

            return true;
        }

        public bool IsConnectionChamber(ModuleType type)
        {
            return type == ModuleType.ConnectionChamberCross ||
            type == ModuleType.ConnectionChamberTShape ||
            type == ModuleType.ConnectionChamberTube;
        }

        /// <summary>
        /// Runs every CanConstructModule check with fresh repository reads, then also requires the
        /// Imperial price. message keeps the key of the first failing check.
        /// </summary>
        public bool CanBuyModule(
           out string message,
           User user,
           int _x,
           int _y,
           ModuleRotation _rot,
           ModuleType type,
           ModuleComponents moduleComponents,
           bool isCheckPlace)
        {
            if (!CanConstructModule(out message, user, _x, _y, _rot, type, moduleComponents, isCheckPlace))
            {
                return false;
            }

            long costImperials = Calculator.CalcModuleCostImperials(null, moduleComponents);
            if (user.Imperials < costImperials)
            {
                message = "ModuleInfo.CantConstractNoImp";
                return false;
            }

            return true;
        }

        /// <summary>
        /// A looser test of whether a module type can be obtained at all, by building or by buying.
        /// Placement is not checked. Failing CanConstructModule for any reason other than the count
        /// limit is forgiven if the user can pay the Imperial price.
        /// </summary>
        public bool CanBuyOrConstructModule(
            User user,
            ModuleComponents moduleComponents,
            List<UserResearchedTechnology> urs = null,
            List<Module> userModules = null)
        {
            //Особенности проверки на возможность постройки
            bool isAbleToConstruct = false;
            string constructMessage;
            isAbleToConstruct = CanConstructModule(out constructMessage, user, 0, 0, ModuleRotation.Deg0, moduleComponents.Type, moduleComponents, false, urs, userModules);
            //Даже если не может констуировать от недостаточности ресурсов, то все равно его используем для проверки на макс кол-во зданий уже построеных, вся инфо то же

            if (constructMessage.Equals("Verification.CantConstructModuleMaxReached"))
            {
                return false;
            }

            // Example: with too few resources but enough Imperials, CanConstructModule fails yet
            // this check continues. With neither, the module is refused.
            if (!isAbleToConstruct && user.Imperials < Calculator.CalcModuleCostImperials(null, moduleComponents))
            {
                return false;
            }

            //Особенности исследования
            Technology reqTech = repoContainer.TechnologyRepo.GetById(moduleComponents.ReqTechnologyId);
            // This technology test is weaker than CanConstructModule's. Any record passes unless
            // its true level is 0 while it is being researched, so a tech at level 2 being raised
            // to 3 is accepted.
            UserResearchedTechnology userReqTech = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, reqTech.Id, urs);
            //если нисколько не исследовалась и сейчас исследуется то нельзя. Для того чтобы было начальное состояние, что уже что-то типа Шахты построено, надо всетаки чтобы хоть раз иссилдовалась тема
            if (userReqTech == null || (Calculator.GetTechTrueLevel(userReqTech) == 0 && userReqTech.IsResearching))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Upgrading by building needs all of these: the module belongs to the user, the user is
        /// out of battle, resources cover the cost, and no module is under construction. The
        /// required technology's true level must also be above the module's true level.
        /// </summary>
        public bool CanUpgradeModule(
            User user,
            Module module)
        {
            //Принадлежит ли юзверю
            if (module.UserId != user.Id)
            {
                return false;
            }

            //Нельзя если с кем-то дерешься
            if (user.IsInBattle)
            {
                return false;
            }

            ModuleComponents mc = repoContainer.ModuleComponentsRepo.GetByType(module.Type);

            // The costs depend on the existing module, not on a new one.
            long reqDarkMatter = Calculator.CalcModuleReqDarkMatter(module, mc);
            long reqSilver = Calculator.CalcModuleReqSilver(module, mc);
            long reqAlloys = Calculator.CalcModuleReqAlloys(module, mc);
            long reqElectronics = Calculator.CalcModuleReqElectronics(module, mc);
            long reqHelium = Calculator.CalcModuleReqHelium(module, mc);
            if (!IsEnoughResources(user,  reqDarkMatter,  reqSilver,  reqAlloys,  reqElectronics,  reqHelium))
            {
                return false;
            }

            //Если что то уже строит то нельзя
            Module underConstruction = repoContainer.ModuleRepo.GetUserModuleUnderConstruction(user.Id);
            if (underConstruction != null)
            {
                return false;
            }

            //Достаточно ли изучена технология
            Technology reqTech = repoContainer.TechnologyRepo.GetById(mc.ReqTechnologyId);
            // Example: a module at true level 3 needs its technology at true level 4 or more. At
            // exactly 3 the upgrade is refused, whether or not research is running.
            UserResearchedTechnology userReqTech = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, reqTech.Id);
            if (userReqTech == null)
            {
                return false;
            }

            //Если исследуется сейчас до уровня этого модуля то нельзя
            if (userReqTech.IsResearching && Calculator.GetTechTrueLevel(userReqTech) == Calculator.GetModuleTrueLevel(module))
            {
                return false;
            }

            //Уровень технологии должен быть выше строящейся
            if (Calculator.GetTechTrueLevel(userReqTech) <= Calculator.GetModuleTrueLevel(module))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the same ownership, battle, resource and technology tests as CanUpgradeModule,
        /// plus the Imperial price from CalcModuleCostImperials for this module. It makes no query
        /// for a module already under construction.
        /// </summary>
        public bool CanBuyModuleUpgrade(
            User user,
            Module module)
        {
            //Принадлежит ли юзверю
            if (module.UserId != user.Id)
            {
                return false;
            }

            //Нельзя если с кем-то дерешься
            if (user.IsInBattle)
            {
                return false;
            }

            ModuleComponents mc = repoContainer.ModuleComponentsRepo.GetByType(module.Type);
            Technology reqTech = repoContainer.TechnologyRepo.GetById(mc.ReqTechnologyId);
            UserResearchedTechnology userReqTech = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, reqTech.Id);

            long reqDarkMatter = Calculator.CalcModuleReqDarkMatter(module, mc);
            long reqSilver = Calculator.CalcModuleReqSilver(module, mc);
            long reqAlloys = Calculator.CalcModuleReqAlloys(module, mc);
            long reqElectronics = Calculator.CalcModuleReqElectronics(module, mc);
            long reqHelium = Calculator.CalcModuleReqHelium(module, mc);
            if (!IsEnoughResources(user, reqDarkMatter, reqSilver, reqAlloys, reqElectronics, reqHelium))
            {
                return false;
            }


            //Достаточно ли изучена технология
            if (userReqTech == null)
            {
                return false;
            }

            //Если исследуется сейчас до уровня этого модуля то нельзя
            if (userReqTech.IsResearching && Calculator.GetTechTrueLevel(userReqTech) == Calculator.GetModuleTrueLevel(module))
            {
                return false;
            }

            //Уровень технологии должен быть выше строящейся
            if (Calculator.GetTechTrueLevel(userReqTech) <= Calculator.GetModuleTrueLevel(module))
            {
                return false;
            }

            long moduleCost = Calculator.CalcModuleCostImperials(module, mc);
            if (user.Imperials < moduleCost)
            {
                return false;
            }

            return true;
        }

        //Модули базы можно только перестраивать
        public bool CanDemolishModule(
            User user,
            ModuleComponents moduleComponent,
            Module module,
            IEnumerable<Module> alreadyBuildedModules,
            bool isCheckPermanentModules,
            out string message
        )
        {
            // Refusals come in this order: the SpaceStation itself, permanent types when
            // isCheckPermanentModules is set, then battle, ownership or construction state. The
            // connectivity search runs last and is the only step that reads the repositories.
            message = string.Empty;

            if (module.Type == ModuleType.SpaceStation)
            {
                message = "Verification.CantDemolishModuleBase";
                return false;
            }

            // A type whose limit starts at 1 and never grows with level counts as permanent: the
            // user can have only one, and it cannot be removed.
            if (isCheckPermanentModules && moduleComponent.InitMaxQuantity == 1 && moduleComponent.AdditionalPerLevelMaxQuantity == 0)
            {
                message = "Verification.CantDemolishThisModule";
                return false;
            }

            //Нельзя если с кем-то дерешься
            //Принадлежит ли юзверю
            //Не строится ли в данный момент
            if (user.IsInBattle
                || module.UserId != user.Id
                || module.IsUnderConstruction)
            {
                message = "Common.VerificationError";
                return false;
            }

            // Refused when removing the module would cut any of its visible neighbours off from
            // the SpaceStation.
            bool isConnectionAvailable = isCanConnectionToBaseWithoutModule(module);
            if (!isConnectionAvailable)
            {
                message = "Verification.CantDemolishModuleConnections";
                return false;
            }

            return true;
        }


        #endregion

        #region Методы проверки на возминоть строительства с учетом влияния на другие объекты
        //Изучена ли технология Альянс до заданного уровня
        public bool IsUserResearchedAllianceTechToInitLevel(User user)
        {
            // If no alliance technology is defined, the check passes. Otherwise a record must
            // exist and must not be at stored Level 0 while being researched. Level 0 without
            // research, or any higher Level, passes.
            Technology allianceTech = repoContainer.TechnologyRepo.GetAlliancesTechnology();
            if (allianceTech != null)
            {
                UserResearchedTechnology urt = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, allianceTech.Id);
                if (urt == null || (urt != null && (urt.Level == 0 && urt.IsResearching)))
                {
                    return false;
                }
            }
            else
            {
                return true;
            }

            return true;
        }

        //Изучена ли технология Альянс до заданного уровня
        public bool IsUserResearchedAllianceTechToNthLevel(User user, int techLevel)
        {
            // Compares the stored Level, not Calculator's true level. Example: techLevel 3 with
            // Level 2 fails, and Level 3 passes. An undefined alliance technology passes.
            Technology allianceTech = repoContainer.TechnologyRepo.GetAlliancesTechnology();
            if (allianceTech != null)
            {
                UserResearchedTechnology urt = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, allianceTech.Id);
                if (urt == null || (urt != null && urt.Level < techLevel))
                {
                    return false;
                }
            }
            else
            {
                return true;
            }

            return true;
        }


        //Выполняет ли пользователь исследования
        public bool IsUserResearchingTech(User user)
        {
            // True whenever the repository reports any technology the user is researching now.
            UserResearchedTechnology urt = repoContainer.UserResearchedTechnologyRepo.GetUserResearchingTechnology(user.Id);
            if (urt != null)
            {
                return true;
            }
            return false;
        }

        //Достаточно ли юзверь. С заданным уровнем требуемой техники
        public bool IsUserResearchedReqTechnologyToLevel(User user, Technology tech, List<UserResearchedTechnology> urs = null)
        {
            UserResearchedTechnology urt = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, tech.Id, urs);
            UserResearchedTechnology urtReq = repoContainer.UserResearchedTechnologyRepo.GetByUserAndTechId(user.Id, tech.ReqTechnologyId.Value, urs);
            // True only when the prerequisite has a record and the technology either has no record
            // or a true level below the prerequisite's. Example: prerequisite at 5 and technology
            // at 4 passes, and technology at 5 fails. tech.ReqTechnologyId must have a value,
            // since .Value throws otherwise.
            if (urtReq == null || ((urt == null && urtReq == null)
                || (urt != null && Calculator.GetTechTrueLevel(urt) >= Calculator.GetTechTrueLevel(urtReq))))
            {
                return false;
            }
            return true;
        }

        //Хватает ли юзверю денег на иследование техники
        public bool IsEnoughResourcesForTechnology(Technology tech, User user, UserResearchedTechnology urt)
        {
            // Research costs come from Calculator's tech formulas for the given record, checked by
            // the same five-resource rule.
            return IsEnoughResources(user,
                Calculator.CalcTechResearchReqDarkMatter(tech, urt),
                Calculator.CalcTechResearchReqSilver(tech, urt),
                Calculator.CalcTechResearchReqAlloys(tech, urt),
                Calculator.CalcTechResearchReqElectronics(tech, urt),
                Calculator.CalcTechResearchReqHelium(tech, urt)
                );
        }
        #endregion

        #region Методы крафта
        //Проверка занятости очереди крафта
        public int BusyCraftQueue(SharedLib.Data.RepoContainer repo, int userId, List<UserCraftItem> currentCraftings = null)
        {
            // Callers that already hold the current crafting list pass it to avoid a second query,
            // as CanCraft does.
            if (currentCraftings == null)
            {
                currentCraftings = repo.UserCraftItemRepo.GetCurrentCrafting(userId).ToList();
            }
            if (currentCraftings.Count == 0)
            {
                return 0;
            }
            // The result is the number of items currently crafting, 0 for an empty list.
            return currentCraftings.Count;
        }

        //Проверка максимального кол-ва очереди крафта
        public int MaxCraftQueue(Module scienceLab)
        {
            // Without a ScienceLab there is no crafting queue at all.
            if (scienceLab == null)
            {
                return 0;
            }
            int trueLevel = Calculator.GetModuleTrueLevel(scienceLab);

            // One slot plus one per ten full true levels, since integer division drops the
            // remainder: levels 0-9 give 1, 10-19 give 2, and 25 gives 3.
            return checked(trueLevel / 10 + 1);
        }

        /// <summary>
        /// Refusals in order: the same item already crafting, no ScienceLab, a full queue, an item
        /// with no recipe, and any ingredient the user has too few of. message is set on every
        /// return path.
        /// </summary>
        public bool CanCraft(SharedLib.Data.RepoContainer repo, User user, CraftItem craftItem, int multiplier, out string message)
        {
            //Сведения о существующем крафтинге
            List<UserCraftItem> queueCrafting = repo.UserCraftItemRepo.GetCurrentCrafting(user.Id).ToList();

            // Each craft item can be queued only once, whatever the multiplier.
            if (queueCrafting.Exists(x=> x.CraftItemId == craftItem.Id))
            {
                message = "Craft.ItemAlreadyCrafting";
                return false;
            }

            //Длиннна очереди
            int busyQueuePlace = BusyCraftQueue(repo, user.Id, queueCrafting);

            //Макс длины очереди
            Module scienceLab = repo.ModuleRepo.GetUserModulesOfType(user.Id, ModuleType.ScienceLab).FirstOrDefault();
            // Only the first ScienceLab module found sets the queue size.
            if (scienceLab == null)
            {
                message = "Craft.NoModule";
                return false;
            }
            int maxQueueSize = MaxCraftQueue(scienceLab);
            // Example: a lab at true level 12 allows 2 slots, so with 2 items crafting the request
            // is refused.
            if (busyQueuePlace >= maxQueueSize)
            {
                message = "Craft.LevelError";
                return false;
            }

            //Хватает ли еще компонентов
            List<CraftItemReceipt> craftReceipt = repo.CraftItemReceiptRepo.GetByCraftItem(craftItem.Id).ToList();
            // An item with no recipe lines cannot be crafted.
            if (craftReceipt.Count == 0)
            {
                message = "Craft.CantCraft";
                return false;
            }
            foreach (var craftItemReceipt in craftReceipt)
            {

                // Each recipe line is scaled by multiplier, and checked turns an overflowing
                // product into OverflowException. Example: a line needing 3 with multiplier 4
                // requires 12, so holding 11 refuses the craft.
                long reqQuantity = checked(craftItemReceipt.Quantity * multiplier);
                CraftItem reqCraftItem = repo.CraftItemRepo.GetById(craftItemReceipt.ReqCraftItemId);

                // Availability is whatever GetAvailableUserCount reports for that ingredient.
                long userReqCraftQuantity = repo.UserCraftItemRepo.GetAvailableUserCount(user.Id, reqCraftItem);
                if (userReqCraftQuantity < reqQuantity)
                {
                    message = "Craft.CantCraftNotEnoughItems";
                    return false;
                }
            }

            message = string.Empty;
            return true;
        }
        #endregion

        #region Стандартизированные проверки хватает ли ресурсов
        /// <summary>
        /// Compares each required amount with the user's stock, and a requirement equal to the
        /// stock passes. All five comparisons run, and any single shortfall makes the result false.
        /// Example: needing 50 Silver while holding 40 fails even if the other four resources are
        /// covered.
        /// </summary>
        private bool IsEnoughResources(
            User user,
            long reqDarkMatter,
            long reqSilver,
            long reqAlloys,
            long reqElectronics,
            long reqHelium
            )
        {
            bool isResources = true;
            if (reqDarkMatter > user.DarkMatter)
            {
                isResources = false;
            }
            if (reqSilver > user.Silver)
            {
                isResources = false;
            }
            if (reqAlloys > user.Alloys)
            {
                isResources = false;
            }
            if (reqElectronics > user.Electronics)
            {
                isResources = false;
            }
            if (reqHelium > user.Helium)
            {
                isResources = false;
            }
            return isResources;
        }
        #endregion

        #region Дополнительные важные методы проверки
        //Может ли отправитель отправить сообщение получателю
        public bool CanSendMail(User senderUser, User receiverUser, string topic, string content, MailType mailType)
        {
            // Empty content is rejected only for Info mail. A null content throws here, because
            // Equals is called on it.
            if (senderUser == null || receiverUser == null || (content.Equals(string.Empty) && mailType == MailType.Info))
            {
                return false;
            }
            return true;
        }

        public bool CanVote(User user, Poll poll)
        {
            if ((poll == null || user == null))
            {
                return false;
            }

            // A stored UserPoll for this user and poll means the user has already voted, so each
            // user gets one vote per poll.
            UserPoll up = repoContainer.UserPollRepo.GetByUserAndPollId(user.Id, poll.Id);
            if (up != null)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
