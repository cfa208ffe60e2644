/*
 * Queries ships by id, owner, fleet, type and construction state. Most methods filter GetAll()
 * directly, while the fleet and type queries build on GetUserShips, which, like GetById, can
 * search a ship set supplied by the caller instead. The methods named for the defence fleet match
 * ships whose FleetId is null, and construction state comes from IsUnderConstruction together with
 * the construction dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedLib;
using SharedLib.Data;
using Entities;


namespace SharedLib.Repositories
{
    public class ShipRepo : BaseRepo<Ship>
    {
        public ShipRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {
        }

        public Ship GetById(int shipId, IEnumerable<Ship> whereSearchShips = null)
        {
            if (whereSearchShips == null)
                whereSearchShips = GetAll();

            return whereSearchShips.FirstOrDefaultExt(x => x.Id == shipId);
        }

        public IEnumerable<Ship> GetUserShips(int userId, IEnumerable<Ship> whereSearchShips = null)
        {
            if (whereSearchShips == null)
                whereSearchShips = GetAll();

            return whereSearchShips.WhereExt(x => x.UserId == userId);
        }

        public Ship GetUserShip(int userId, int shipId)
        {
            return GetAll().FirstOrDefaultExt(x => x.UserId == userId && x.Id == shipId);
        }

        public IEnumerable<Ship> GetUserShipsInFleet(int userId, int? fleetId)
        {
            // A fleet id of 0 is turned into null here, so 0 and null both select ships with no
            // FleetId; the other fleet queries compare fleetId exactly as given.
            if (fleetId.HasValue && fleetId.Value == 0)
                fleetId = null;

            return GetUserShips(userId).WhereExt(x => x.FleetId == fleetId);
        }

        public IEnumerable<Ship> GetUserShipsInFleetByType(int userId, int? fleetId, ShipType shipType)
        {
            return GetUserShips(userId).WhereExt(x => x.FleetId == fleetId && x.Type == shipType);
        }

        /// <summary>
        /// Returns every ship of the user whose FleetId differs from fleetId, so with fleetId null
        /// this gives the ships that do have a fleet.
        /// </summary>
        public IEnumerable<Ship> GetUserShipsNotInFleet(int userId, int? fleetId)
        {
            return GetUserShips(userId).WhereExt(x => x.FleetId != fleetId);
        }

        /// <summary>
        /// Takes a ship of the type in that fleet that is not under construction, or the default
        /// when every match is still being built.
        /// </summary>
        public Ship GetUserShipInFleetByTypeNotUnderConstruction(int userId, int? fleetId, ShipType shipType)
        {
            return GetUserShipsInFleetByType(userId, fleetId, shipType).FirstOrDefaultExt(x => !x.IsUnderConstruction);
        }

        public IEnumerable<Ship> GetUserShipNotInFleetByType(int userId, int? fleetId, ShipType shipType)
        {
            return GetUserShips(userId).WhereExt(x => x.FleetId != fleetId && x.Type == shipType);
        }

        public IEnumerable<Ship> GetUserShipOfTypeNotUnderConstruction(int userId, ShipType shipType)
        {
            return GetAll().WhereExt(x => !x.IsUnderConstruction && x.Type == shipType && x.UserId == userId);
        }

        public IEnumerable<Ship> GetUserShipsNotUnderConstruction(int userId, int? fleetId)
        {
            return GetAll().WhereExt(x => !x.IsUnderConstruction && x.FleetId == fleetId && x.UserId == userId);
        }

        public IEnumerable<Ship> GetUserShipsNotUnderConstruction()
        {
            return GetAll().WhereExt(x => !x.IsUnderConstruction);
        }

        public Ship GetUserShipOfTypeNotUnderConstructionInDefenceFleet(int userId, ShipType shipType)
        {
            return GetAll().FirstOrDefaultExt(x => !x.IsUnderConstruction && x.Type == shipType && x.UserId == userId && x.FleetId == null);
        }

        public Ship GetUserShipOfTypeNotUnderConstructionInFleet(int userId, ShipType shipType, int? fleetId)
        {
            return GetAll().FirstOrDefaultExt(x => !x.IsUnderConstruction && x.Type == shipType && x.UserId == userId && x.FleetId == fleetId);
        }

        public IEnumerable<Ship> GetConstructionCompletedShips()
        {
            // Now is read once so every ship is compared against the same instant; a ship counts
            // as completed only while still flagged under construction and once its end date has
            // strictly passed.
            var dateTimeNow = SharedTime.Now;
            return GetAll().WhereExt(x => x.IsUnderConstruction && x.ConstructionEndDate < dateTimeNow);
        }

        public IEnumerable<Ship> GetUserShipsNotInBaseDefenceFleet(int userId)
        {
            return GetUserShips(userId).WhereExt(x => x.FleetId != null);
        }

        /// <summary>
        /// Sorts the user's ships newest end date first and picks the first whose start and end
        /// dates are equal, so ships with no construction time; two such ships ending at 10:00 and
        /// 12:00 give the 12:00 one.
        /// </summary>
        public Ship GetLastUserShipBought(int userId)
        {
            return GetUserShips(userId).OrderByDescending(x => x.ConstructionEndDate)
                .FirstOrDefaultExt(x => x.ConstructionStartDate == x.ConstructionEndDate);
        }

        public Ship GetUserShipUnderConstruction(int userId)
        {
            return GetUserShips(userId).FirstOrDefaultExt(x => x.IsUnderConstruction);
        }
    }
}
