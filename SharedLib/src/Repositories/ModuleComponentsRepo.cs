/*
 * Looks up ModuleComponents records, one per module type. GetByType takes the first record of a
 * ModuleType from a supplied set or, when that set is null, from GetAll().
 */
using System.Collections.Generic;
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class ModuleComponentsRepo : BaseRepo<ModuleComponents>
    {
        public ModuleComponentsRepo(RepoContainer repoContainer) : 
            base(repoContainer)
        {
        }

        public ModuleComponents GetByType(ModuleType moduleType, IEnumerable<ModuleComponents> moduleComponents = null)
        {
            if(moduleComponents == null)
            {
                moduleComponents = GetAll();
            }

            return moduleComponents.FirstOrDefaultExt(x => x.Type == moduleType);
        }

        public IEnumerable<ModuleComponents> GetMiningModulesComponents()
        {
            // The four mining types are SilverMinerDrone, HeliumExtractor, AlloyWorks and
            // ElectronicsFactory. ModuleRepo.GetMiningModules tests the same four.
            return GetAll().WhereExt(x => x.Type == ModuleType.SilverMinerDrone || x.Type == ModuleType.HeliumExtractor || x.Type == ModuleType.AlloyWorks
                || x.Type == ModuleType.ElectronicsFactory);
        }
    }
}
