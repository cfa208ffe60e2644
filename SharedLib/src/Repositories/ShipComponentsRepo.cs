/*
 * Looks up ShipComponents by ShipType, taking the first match from a supplied set or, when
 * whereSearch is null, from GetAll(). It works the same way as ModuleComponentsRepo.GetByType.
 */
using System.Collections.Generic;
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class ShipComponentsRepo : BaseRepo<ShipComponents>
    {
        public ShipComponentsRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }

        public ShipComponents GetByType(ShipType shipType, IEnumerable<ShipComponents> whereSearch = null)
        {
            if(whereSearch == null)
            {
                whereSearch = GetAll();
            }

            return whereSearch.FirstOrDefaultExt(x => x.Type == shipType);
        }
    }
}
