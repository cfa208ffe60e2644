/*
 * Per-user technology research records, queried for completed-but-unfinalised research, the
 * current research, and researched techs by type or ship. Type filters first collect technology
 * ids from TechnologyRepo into a list, then match user records against it. Several lookups accept
 * a preloaded list to avoid another GetAll.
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
    public class UserResearchedTechnologyRepo : BaseRepo<UserResearchedTechnology>
    {

        public UserResearchedTechnologyRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }

        
        /// <summary>
        /// A null result means the user has no record for that technology. whereSearch lets a
        /// caller pass an already loaded set.
        /// </summary>
        public UserResearchedTechnology GetByUserAndTechId(int userId, int techId, IEnumerable<UserResearchedTechnology> whereSearch = null)
        {
            if (whereSearch == null)
                whereSearch = GetAll();
            return whereSearch.FirstOrDefaultExt(x => x.UserId == userId && x.TechnologyId == techId);
        }

        // Пользовательские технологии, которые изучаются (IsResearching == true) и изучение которых закончилось (ResearchEndDate предшествует SharedTime.Now).
        //  Возвращает все технологии всех юзеров
        public IEnumerable<UserResearchedTechnology> GetResearchingCompleteTechnologies()
        {
            // The current time is read once, so every record is compared with the same cutoff. The
            // comparison is strict: a record ending exactly now is not returned yet.
            var dateTimeNow = SharedTime.Now;
            return GetAll().WhereExt(x => x.IsResearching && x.ResearchEndDate < dateTimeNow);
        }

        // Текущая изучаемая пользователем технология, если не найдено, то null
        public UserResearchedTechnology GetUserResearchingTechnology(int userId)
        {
            // If several records are marked as researching, only the first one is returned.
            return GetAll().FirstOrDefaultExt(x => x.UserId == userId && x.IsResearching == true);
        }

        // Все технологии пользователя (изучаемые и изученные)
        public IEnumerable<UserResearchedTechnology> GetUserResearchedTechnologies(int userId, IEnumerable<UserResearchedTechnology> whereSearchUserResearchedTechs = null)
        {
            if (whereSearchUserResearchedTechs == null)
                whereSearchUserResearchedTechs = GetAll();
            return whereSearchUserResearchedTechs.WhereExt(x => x.UserId == userId);
        }

        /// <summary>
        /// Unlike the overload above, this keeps only finished research, because IsResearching must
        /// be false.
        /// </summary>
        public IEnumerable<UserResearchedTechnology> GetUserResearchedTechnologies(int userId, TechnologyType techType)
        {
            // список id технологий определенного типа
            var techsOfType = RepoContainer.TechnologyRepo.GetByType(techType).SelectExt(x => x.Id).ToList();
            // все исследованные юзером технологии определенного типа
            return GetAll().WhereExt(x => x.UserId == userId && x.IsResearching == false && techsOfType.Contains(x.TechnologyId));
        }

        /// <summary>
        /// The result covers only users who belong to an alliance. It has no IsResearching filter,
        /// so technologies still being researched are included.
        /// </summary>
        public IEnumerable<UserResearchedTechnology> GetUsersInAlliancesResearchedTechsOfType(TechnologyType techType)
        {
            //все пользователи, которые в альянсах
            var userIdsInAlliances = RepoContainer.UserRepo.GetUsersInAlliances().SelectExt(x => x.Id).ToList();
            
            var techIdsOfType = RepoContainer.TechnologyRepo.GetByType(techType).SelectExt(x => x.Id).ToList();

            return GetAll().WhereExt(x => userIdsInAlliances.Contains(x.UserId) && techIdsOfType.Contains(x.TechnologyId));
        }

        public UserResearchedTechnology GetShipUserResearchedTech(int userid, ShipType shipType)
        {
            // The ship type maps to one components entry whose ReqTechnologyId is the tech to look
            // for. The result is null if the user has no record for it.
            var shipComponents = RepoContainer.ShipComponentsRepo.GetByType(shipType);

            return GetAll().FirstOrDefaultExt(x => x.UserId == userid && x.TechnologyId == shipComponents.ReqTechnologyId);
        }
    }
}
