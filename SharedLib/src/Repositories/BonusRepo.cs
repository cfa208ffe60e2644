/*
 * Looks up Bonus records held by the BaseRepo base, either among GetAll() or within a set the
 * caller supplies, by Id, by BonusType, or by type limited to alliance bonuses. GetAllianceBonuses
 * chains these lookups. For each listed alliance type it asks GetByTypeForAlliance, through
 * RepoContainer.BonusRepo, for two bonus types and collects the results into a new list.
 */
using System.Collections.Generic;
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class BonusRepo : BaseRepo<Bonus>
    {
        public BonusRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {
        }

        public Bonus GetById(int id, IEnumerable<Bonus> whereSearch = null)
        {
            // When whereSearch is null the search runs over GetAll(). Passing a set keeps the
            // search inside records the caller already holds.
            if (whereSearch == null)
            {
                whereSearch = GetAll();
            }

            return whereSearch.FirstOrDefaultExt(x => x.Id == id);
        }

        public IEnumerable<Bonus> GetByType(BonusType bonusType, IEnumerable<Bonus> whereSearch = null)
        {
            if (whereSearch == null)
            {
                whereSearch = GetAll();
            }

            return whereSearch.WhereExt(x => x.Type == bonusType);
        }

        public Bonus GetByTypeForAlliance(BonusType bonusType, IEnumerable<Bonus> whereSearch = null)
        {
            // Narrows GetByType's result to the first bonus with IsForAlliance set. whereSearch is
            // passed straight through, so a null still means GetAll().
            return GetByType(bonusType, whereSearch).FirstOrDefaultExt(x => x.IsForAlliance);
        }

        /// <summary>
        /// Builds the listed bonuses per alliance type; an unlisted type gives an empty list, and a
        /// missing bonus adds null.
        /// </summary>
        public List<Bonus> GetAllianceBonuses(AllianceType allianceType, IEnumerable<Bonus> whereSearch = null)
        {
            List<Bonus> allianceBonuses = new List<Bonus>();

            // Every case looks up through RepoContainer.BonusRepo with the same whereSearch. For
            // example, Anarchy yields IncreaseResourcesMining followed by
            // DecreaseModulesConstructionTime.
            switch (allianceType)
            {
                case AllianceType.Anarchy:
                    allianceBonuses.Add(RepoContainer.BonusRepo.GetByTypeForAlliance(BonusType.IncreaseResourcesMining, whereSearch));
                    allianceBonuses.Add(RepoContainer.BonusRepo.GetByTypeForAlliance(BonusType.DecreaseModulesConstructionTime, whereSearch));
                    break;

                case AllianceType.Democratic:
                    allianceBonuses.Add(RepoContainer.BonusRepo.GetByTypeForAlliance(BonusType.IncreaseWeaponsDamage, whereSearch));
                    // Democratic keeps the ships-speed bonus in a local so its Value can be
                    // overwritten with 50 before it is added. The change is made on the object the
                    // lookup returned. Socialism adds the same ships-speed lookup without touching
                    // Value.
                    Bonus bonus = RepoContainer.BonusRepo.GetByTypeForAlliance(BonusType.IncreaseShipsSpeed, whereSearch);
                    bonus.Value = 50;
                    allianceBonuses.Add(bonus);
                    break;

                case AllianceType.Socialism:
                    allianceBonuses.Add(RepoContainer.BonusRepo.GetByTypeForAlliance(BonusType.IncreaseWeaponsDamage, whereSearch));
                    allianceBonuses.Add(RepoContainer.BonusRepo.GetByTypeForAlliance(BonusType.IncreaseShipsSpeed, whereSearch));
                    break;

                case AllianceType.Dictatorship:
                    allianceBonuses.Add(RepoContainer.BonusRepo.GetByTypeForAlliance(BonusType.IncreaseWeaponsDamage, whereSearch));
                    allianceBonuses.Add(RepoContainer.BonusRepo.GetByTypeForAlliance(BonusType.IncreaseShipsHitpoints, whereSearch));
                    break;
            }

            return allianceBonuses;
        }
    }
}
