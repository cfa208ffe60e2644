/*
 * Lookups over all alliances, each fetched through the shared GetAll and then filtered in memory.
 * Alliance and member queries reach the user repository through the RepoContainer. Id lookup
 * accepts a preloaded list so callers can reuse one fetch.
 */
using System.Collections.Generic;
using System.Linq;
using SharedLib.Data;
using Entities;

namespace SharedLib.Repositories
{
    /** 
    *  Точка обращения к таблице в БД
    */

    public class AllianceRepo : BaseRepo<Alliance>
    {
        public AllianceRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }
        
        // Получить по id
        public Alliance GetById(int id, IEnumerable<Alliance> whereSearch = null)
        {
            if (whereSearch == null)
                whereSearch = GetAll();

            // Passing whereSearch lets a caller that already holds the alliance list skip another
            // GetAll. A null result means no alliance has this id.
            return whereSearch.FirstOrDefaultExt(x => x.Id == id);
        }

        // Получить по названию
        public Alliance GetByName(string name)
        {
            // The name match uses string.Equals, so it is case-sensitive, unlike the user name
            // lookup in UserRepo.
            return
                GetAll()
                    .FirstOrDefaultExt(x => x.Name.Equals(name));
        }

        public Alliance GetUserAlliance(int userId)
        {
            var user = RepoContainer.UserRepo.GetById(userId);
            if (user.AllianceId != null)
                return
                    RepoContainer.AllianceRepo.GetById(user.AllianceId.Value);
            else
                return null;
        }

        // Все альянсы, в которые можно вступить
        public IEnumerable<Alliance> GetAvailableAlliances()
        {
            // Other alliance types are excluded.
            return
            GetAll().WhereExt(x => x.Type == AllianceType.Anarchy || x.Type == AllianceType.Democratic);
            
        }

        /// <summary>
        /// Counts only users returned by GetUsersInAlliance, which builds on GetActiveUsers, so
        /// deleted users are not counted.
        /// </summary>
        public int GetMembersInAllianceTotal(int allianceId)
        {
            var usersInAlliance = RepoContainer.UserRepo.GetUsersInAlliance(allianceId);
            var membersInAlliance = usersInAlliance.Count();
            return membersInAlliance;
        }
    }
}
