/*
 * Queries technologies by id, exact name, type or required technology; GetAlliancesTechnology
 * narrows the search to Diplomacy technologies through GetByType before matching the name.
 */
using System;
using System.Collections.Generic;
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class TechnologyRepo : BaseRepo<Technology>
    {
        public TechnologyRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {
        }

        public Technology GetById(int technologyId, IEnumerable<Technology> whereSearch = null)
        {
            if (whereSearch == null)
                whereSearch = GetAll();

            return whereSearch.FirstOrDefaultExt(x => x.Id == technologyId);
        }

        public Technology GetByName(string name)
        {
            // Name.Equals is an ordinal, case-sensitive comparison, so the name must match
            // exactly; GetByNameMultiple applies the same test but returns every match.
            return GetAll().FirstOrDefaultExt(x => x.Name.Equals(name));
        }


        public IEnumerable<Technology> GetByNameMultiple(string name)
        {
            return GetAll().WhereExt(x => x.Name.Equals(name));
        }
       
        public Technology GetAlliancesTechnology()
        {
            // The alliance technology is found among the Diplomacy technologies by its fixed name key.
            return GetByType(TechnologyType.Diplomacy).FirstOrDefaultExt(x => x.Name.Equals("Technology.Alliances"));
        }
        
        public IEnumerable<Technology> GetByType(TechnologyType techType)
        {
            return GetAll().WhereExt(x => x.Type == techType);
        }

        public IEnumerable<Technology> GetDependentTechnologies(int techId)
        {
            // Returns the technologies whose ReqTechnologyId equals techId, meaning those that
            // list it as their requirement; the null check leaves out technologies that have no
            // requirement.
            return GetAll().WhereExt(x => x.ReqTechnologyId != null && x.ReqTechnologyId == techId);
        }
    }
}
