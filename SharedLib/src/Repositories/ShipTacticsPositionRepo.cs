/*
 * Reads ship tactics positions, which place a ship in a wave cell given by row and column.
 * Position queries take an optional position set and fall back to GetAll(). The user and fleet
 * queries link each position to its ship through RepoContainer.ShipRepo and filter on that ship's
 * UserId and FleetId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedLib.Data;
using Entities;

namespace SharedLib.Repositories
{
    public class ShipTacticsPositionRepo : BaseRepo<ShipTacticsPosition>
    {
        public ShipTacticsPositionRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {
        }

        public IEnumerable<ShipTacticsPosition> GetShipTacticsPositions(int shipId, IEnumerable<ShipTacticsPosition> whereSearch = null)
        {
            return (whereSearch ?? GetAll()).WhereExt(x => x.ShipId == shipId);
        }

        public ShipTacticsPosition GetByShipIdAndCell(int shipId, int waveRowIndex, int waveColumnIndex,
            IEnumerable<ShipTacticsPosition> whereSearch = null)
        {
            return (whereSearch ?? GetAll()).FirstOrDefaultExt(x => x.ShipId == shipId && x.WaveRowIndex == waveRowIndex && x.WaveColumnIndex == waveColumnIndex);
        }

        public ShipTacticsPosition GetShipTacticsInCell(int userId, int? fleetId, int waveRowIndex, int waveColumnIndex, IEnumerable<ShipTacticsPosition> whereSearch = null)
        {
            var cellPositions = (whereSearch ?? GetAll())
                .WhereExt(x => x.WaveRowIndex == waveRowIndex && x.WaveColumnIndex == waveColumnIndex);
            // Positions in the cell are checked in order and the first whose ship belongs to the
            // user and fleet is returned; a position whose ship is not found ends the search with
            // null, even if a later position would match.
            foreach (var tacticsPosition in cellPositions)
            {
                var userShip = RepoContainer.ShipRepo.GetById(tacticsPosition.ShipId);
                if (userShip == null)
                    return null;
                if (userShip.FleetId == fleetId && userShip.UserId == userId)
                    return tacticsPosition;
            }
            return null;
        }

        public IEnumerable<ShipTacticsPosition> GetByUser(int userId, IEnumerable<ShipTacticsPosition> whereSearch = null, IEnumerable<Ship> whereSearchShips = null)
        {
            whereSearch = whereSearch ?? GetAll();
            // Collects the ids of the user's ships, searching whereSearchShips when it is given,
            // and keeps the positions whose ShipId is among them.
            var userShipsIds = RepoContainer.ShipRepo.GetUserShips(userId, whereSearchShips).SelectExt(x => x.Id);
            return whereSearch.WhereExt(x => userShipsIds.Contains(x.ShipId));
        }

        public IEnumerable<ShipTacticsPosition> GetShipsTacticsByFleet(int userId, int? fleetId, IEnumerable<ShipTacticsPosition> whereSearch = null,
            IEnumerable<Ship> whereSearchShips = null)
        {
            whereSearch = whereSearch ?? GetAll();
            // The ship list is built once, so the GetById call for each position searches this
            // same in-memory set rather than calling GetAll() per position.
            whereSearchShips = whereSearchShips ?? RepoContainer.ShipRepo.GetAll().ToList();
            var shipTacticsPositions = new List<ShipTacticsPosition>();
            foreach (var shipTacticsPosition in whereSearch)
            {
                var userShip = RepoContainer.ShipRepo.GetById(shipTacticsPosition.ShipId, whereSearchShips);
                if (userShip.FleetId == fleetId && userShip.UserId == userId)
                    shipTacticsPositions.Add(shipTacticsPosition);
            }
            return shipTacticsPositions;
        }
    }
}
