/*
 * Queries users' Module records from GetAll() or from a supplied set. GetUserModules is the base
 * filter on UserId. GetUserModulesOfType, GetUserModuleUnderConstruction and
 * GetLastUserModuleBought build on it. GetUserSpaceStationLevel uses the type filter to find the
 * station and hands it to Calculator.GetModuleTrueLevel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class ModuleRepo : BaseRepo<Module>
    {
        public ModuleRepo(RepoContainer repoContainer) :
            base(repoContainer)
        {
        }

        public Module GetById(int moduleId)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == moduleId);
        }

        public IEnumerable<Module> GetUserModules(int userId, IEnumerable<Module> whereSearchUserModules = null)
        {
            if (whereSearchUserModules == null)
            {
                whereSearchUserModules = GetAll();
            }

            return whereSearchUserModules.WhereExt(x => x.UserId == userId);
        }

        public int GetUserSpaceStationLevel(int userId, Module userSpaceStation = null, IEnumerable<Module> whereSearchSpaceStation = null)
        {
            if(userSpaceStation == null)
            {
                // With no station given, the user's first SpaceStation module is taken.
                // FirstOrDefault yields null when the user has none, and that null is what reaches
                // Calculator.GetModuleTrueLevel.
                userSpaceStation = RepoContainer.ModuleRepo.GetUserModulesOfType(userId, ModuleType.SpaceStation, whereSearchSpaceStation).FirstOrDefault();
            }

            return Calculator.GetModuleTrueLevel(userSpaceStation);
        }

        public IEnumerable<Module> GetUserModulesOfType(int userId, ModuleType moduleType, IEnumerable<Module> whereSearchModules = null)
        {
            return GetUserModules(userId, whereSearchModules).WhereExt(x => x.Type == moduleType);
        }

        public IEnumerable<Module> GetConstructionCompletedModules()
        {
            // Now is read once, so every module is compared with the same instant. A module
            // qualifies only while IsUnderConstruction is still true and its end date has passed.
            DateTime dateTimeNow = SharedTime.Now;

            return GetAll().WhereExt(x => x.IsUnderConstruction && x.ConstructionEndDate < dateTimeNow);
        }

        public Module GetUserModuleUnderConstruction(int userId)
        {
            return GetUserModules(userId).FirstOrDefaultExt(x => x.IsUnderConstruction);
        }

        public Module GetLastUserModuleBought(int userId)
        {
            // Sorts the user's modules by ConstructionEndDate, newest first, then takes the first
            // whose start and end are equal. A module with start and end both at 12:00 matches;
            // one running from 12:00 to 12:30 does not.
            return GetUserModules(userId).OrderByDescending(x => x.ConstructionEndDate).FirstOrDefaultExt(x => x.ConstructionStartDate == x.ConstructionEndDate);
        }

        public IEnumerable<Module> GetMiningModules()
        {
            // Only modules of the four mining types that are no longer under construction match.
            return GetAll().WhereExt(
                x => x.IsUnderConstruction == false &&
                (x.Type == ModuleType.SilverMinerDrone || x.Type == ModuleType.HeliumExtractor || x.Type == ModuleType.AlloyWorks ||
                x.Type == ModuleType.ElectronicsFactory));
        }
    }
}
