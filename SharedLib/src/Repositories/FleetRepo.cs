/*
 * Filters Fleet records by owner, by star and by movement state, starting from GetAll() or from a
 * set the caller supplies. A fleet counts as in a star when StarId is set. It counts as moving
 * when StarId is null, both DestCoordX and DestCoordY are set, and IsInBattle is false. Pirate
 * lookups first get the pirate user Ids through RepoContainer.UserRepo and then match fleets on
 * UserId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class FleetRepo : BaseRepo<Fleet>
    {
        public FleetRepo(RepoContainer repoContainer) :
            base(repoContainer)
        {
        }

        public Fleet GetById(int fleetId)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == fleetId);
        }

        public IEnumerable<Fleet> GetUserFleets(int userId)
        {
            return GetAll().WhereExt(x => x.UserId == userId);
        }

        public IEnumerable<Fleet> GetUserFleetsInStar(int userId, int starId)
        {
            return GetUserFleets(userId).WhereExt(x => x.StarId == starId);
        }

        public IEnumerable<Fleet> GetFleetsInStar(int starId)
        {
            return GetAll().WhereExt(x => x.StarId == starId);
        }

        /// <summary>
        /// Is moving when has destination not in star
        /// </summary>
        public IEnumerable<Fleet> GetMovingFleets(IEnumerable<Fleet> sourceForWhereExt = null)
        {
            if (sourceForWhereExt == null)
            {
                sourceForWhereExt = GetAll();
            }

            // Example: a fleet with StarId null, DestCoordX 10, DestCoordY 4 and not in battle
            // matches. The same fleet with only DestCoordX set, or with IsInBattle true, does not.
            return sourceForWhereExt.WhereExt(x => x.StarId == null && x.DestCoordX != null && x.DestCoordY != null && x.IsInBattle == false);
        }

        public IEnumerable<Fleet> GetMovingFleetsAndInTheStarsNotInBattle(IEnumerable<Fleet> sourceForWhereExt = null)
        {
            if (sourceForWhereExt == null)
            {
                sourceForWhereExt = GetAll();
            }

            // Wider than GetMovingFleets: a fleet sitting in a star also matches even without a
            // destination. Any fleet with IsInBattle true is still left out.
            return sourceForWhereExt.WhereExt(x => (x.StarId != null || (x.DestCoordX != null && x.DestCoordY != null)) && !x.IsInBattle);
        }

        public IEnumerable<Fleet> GetFleetsInStars()
        {
            return GetAll().WhereExt(x => x.StarId != null);
        }

        public Fleet GetFleetInStar(int starId)
        {
            return GetAll().FirstOrDefaultExt(x => x.StarId != null && x.StarId == starId);
        }

        public IEnumerable<Fleet> GetUsersFleetsInStars(List<int> userIds)
        {
            // userIds.Contains is a linear List search run once per fleet, so the cost grows with
            // both the number of fleets and the number of Ids.
            return GetAll().WhereExt(f => userIds.Contains(f.UserId) && f.StarId != null);
        }

        public IEnumerable<Fleet> GetFollowerFleets(int fleetId, IEnumerable<Fleet> whereSearch = null)
        {
            if (whereSearch == null)
            {
                whereSearch = GetAll();
            }

            return whereSearch.WhereExt(x => x.FollowFleetId != null && x.FollowFleetId.Value == fleetId);
        }

        public IEnumerable<Fleet> GetPirateFleets()
        {
            // Pirate user Ids come from RepoContainer.UserRepo.GetPirateUsers(), and each fleet's
            // UserId is checked against them with Contains.
            IEnumerable<int> pirateUsersIds = RepoContainer.UserRepo.GetPirateUsers().SelectExt(x => x.Id);

            return GetAll().WhereExt(x => pirateUsersIds.Contains(x.UserId));
        }

        /// <summary>
        /// Gets fleets created from pirates
        /// </summary>
        public IEnumerable<Fleet> GetPirateFleetsInGalaxy(int pirateId, IEnumerable<Fleet> sourceForWhereExt = null)
        {
            if (sourceForWhereExt == null)
            {
                // With no source given, the search starts from all pirate fleets and then keeps
                // only those owned by pirateId.
                sourceForWhereExt = GetPirateFleets();
            }

            return sourceForWhereExt.WhereExt(x => x.UserId == pirateId);
        }
    }
}
