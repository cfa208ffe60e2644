/*
 * Galaxy lookups, by id or flagged as open to new users, filtered in memory over GetAll.
 */
using System.Collections.Generic;
using SharedLib.Data;
using Entities;

namespace SharedLib.Repositories
{
    /** 
    *  Точка обращения к таблице в БД
    */
    public class GalaxyRepo : BaseRepo<Galaxy>
    {

        public GalaxyRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }

        public Galaxy GetById(int galaxyId)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == galaxyId);
        }

        public IEnumerable<Galaxy> GetAllForNewUsers()
        {
            return GetAll().WhereExt(x => x.IsForNewUsers);
        }
    }
}
