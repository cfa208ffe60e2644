/*
 * Star queries filtered in memory over GetAll, some combined with user and fleet data reached
 * through the RepoContainer. Occupancy is based on users' StarId, and fleet coverage on fleets
 * grouped by star.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedLib.Data;
using Entities;

namespace SharedLib.Repositories
{
    /** 
    *  Точка обращения к таблице в БД
    */

    public class StarRepo : BaseRepo<Star>
    {

        public StarRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }


        public Star GetById(int starId)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == starId);
        }

        public Star GetByCoords(int coordX, int coordY)
        {
            return GetAll().FirstOrDefaultExt(x => x.CoordX == coordX && x.CoordY == coordY);
        }

        public IEnumerable<Star> GetStarsInGalaxy(int galaxyId)
        {
            return GetAll().WhereExt(x => x.GalaxyId == galaxyId);
        }


        public IEnumerable<Star> GetStarsForUserInGalaxy(int galaxyId)
        {
            return GetStarsInGalaxy(galaxyId);
        }

        public IEnumerable<Star> GetNotOccupiedStarsInGalaxy(int galaxyId)
        {
            var occupiedUsers = RepoContainer.UserRepo.GetUsersInGalaxy(galaxyId).WhereExt(x => x.StarId != null);
            // Occupied ids come only from active users in this galaxy who sit on a star. The list
            // is built once before the star filter runs.
            var occupiedStarsIds = occupiedUsers.SelectExt(x => x.StarId).ToList();

            var starsInGalaxy = GetStarsInGalaxy(galaxyId);

            // Keeps stars whose id matches no occupant. Example: stars 1, 2, 3 with a user on star
            // 2 give stars 1 and 3.
            var notOccupiedStars = starsInGalaxy.WhereExt(x => !occupiedStarsIds.Contains(x.Id));
            return notOccupiedStars;
        }

        public IEnumerable<Star> GetNotOccupiedYellowGiantsInGalaxy(int galaxyId)
        {
            return GetNotOccupiedStarsInGalaxy(galaxyId).WhereExt(x => x.Type == StarType.YellowGiant);
        }


        public IEnumerable<Star> GetUsersStars(List<User> users)
        {
            // Users without a star are dropped first, so StarId.Value is read only when set.
            var starIds = users.WhereExt(x => x.StarId != null).SelectExt(x => x.StarId.Value).ToList();
            return GetAll().WhereExt(x => starIds.Contains(x.Id));
        }


        public IEnumerable<Star> GetStarsRunOutOfResources()
        {
            // A star counts as run out only when all five resources are exactly zero.
            return GetAll().WhereExt(x => x.DarkMatter == 0 && x.Silver == 0 && x.Alloys == 0 && x.Electronics == 0 && x.Helium == 0);
        }

        public Star GetUserBaseStarSystem(int userId)
        {
            var user = RepoContainer.UserRepo.GetById(userId);
            // If the user has no StarId, the comparison with null fails for every star and the
            // result is null.
            return GetAll().FirstOrDefaultExt(x => x.Id == user.StarId);
            
        }

        public int GetStarsTotalOccupiedByUsersFleets(List<int> userIds)
        {
            var fleets = RepoContainer.FleetRepo.GetUsersFleetsInStars(userIds); 
            // Grouping by StarId and counting groups gives the number of distinct stars. Example:
            // fleets at stars 5, 5 and 9 give 2.
            var totalQty = fleets.GroupBy(x => x.StarId.Value).SelectExt(grp => grp.First().Id).Count();
            return totalQty;
        }
    }
}
