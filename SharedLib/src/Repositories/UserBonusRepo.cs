/*
 * Reads and builds user bonus records. Type-based queries go through GetUsersUserBonusesByType,
 * which asks RepoContainer.BonusRepo for the bonus ids of a type and keeps the user bonuses that
 * reference them. Callers can pass preloaded user-bonus and bonus sets, so both lookups search
 * those sets instead. A null ExpirationDate marks a permanent bonus, and CreateOrAddUserBonus
 * either adds to an existing permanent bonus or returns a new record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedLib;
using SharedLib.Data;
using Entities;


namespace SharedLib.Repositories
{
    public class UserBonusRepo : BaseRepo<UserBonus>
    {
        public UserBonusRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {
        }

        public IEnumerable<UserBonus> GetUserUserBonuses(int userId)
        {
            return GetAll().WhereExt(x => x.UserId == userId);
        }

        public IEnumerable<UserBonus> GetUserBonuses(int userId, int bonusId)
        {
            return GetAll().WhereExt(x => x.UserId == userId && x.BonusId == bonusId);
        }

        public IEnumerable<UserBonus> GetUserNotPermamentBonuses(int userId, int bonusId)
        {
            // Keeps only the bonuses that have an expiration date, which are the timed ones.
            return GetUserBonuses(userId, bonusId).WhereExt(x => x.ExpirationDate != null);
        }

        public IEnumerable<UserBonus> GetUserUserBonusesByType(int userId, BonusType bonusType, IEnumerable<UserBonus> whereSearch = null, IEnumerable<Bonus> allBonuses = null)
        {
            var userBonuses = GetUsersUserBonusesByType(bonusType, whereSearch, allBonuses);
            return userBonuses.WhereExt(x => x.UserId == userId);
        }

        public IEnumerable<UserBonus> GetUserUserShipBonusesByWeaponType(int userId, ArmamentType? armamentType, IEnumerable<UserBonus> whereSearch = null, IEnumerable<Bonus> allBonuses = null)
        {
            // Without an armament type no weapon bonus applies, so an empty list is returned.
            if (armamentType == null)
                return new System.Collections.Generic.List<UserBonus>();

            // The result holds the user's general IncreaseWeaponsDamage bonuses followed by those
            // of the weapon-specific type that Calculator maps the armament to; the module variant
            // below differs only in calling GetModuleWeaponBonusType.
            var res = new List<UserBonus>(GetUsersUserBonusesByType(BonusType.IncreaseWeaponsDamage, whereSearch, allBonuses).WhereExt(x => x.UserId == userId).ToList());
            if (armamentType != null)
            {
                var bonusType = Calculator.GetShipWeaponBonusType((ArmamentType)armamentType);
                res.AddRange(GetUsersUserBonusesByType(bonusType, whereSearch, allBonuses).WhereExt(x => x.UserId == userId).ToList());
            }
            return res;
        }

        public IEnumerable<UserBonus> GetUserUserModuleBonusesByWeaponType(int userId, ArmamentType? armamentType, IEnumerable<UserBonus> whereSearch = null, IEnumerable<Bonus> allBonuses = null)
        {
            if (armamentType == null)
                return new System.Collections.Generic.List<UserBonus>();

            var res = new List<UserBonus>(GetUsersUserBonusesByType(BonusType.IncreaseWeaponsDamage, whereSearch, allBonuses).WhereExt(x => x.UserId == userId).ToList());
            if (armamentType != null)
            {
                var bonusType = Calculator.GetModuleWeaponBonusType((ArmamentType)armamentType);
                res.AddRange(GetUsersUserBonusesByType(bonusType, whereSearch, allBonuses).WhereExt(x => x.UserId == userId).ToList());
            }
            return res;
        }

        public UserBonus FindPermamentUserBonusesByType(int userId, BonusType bonusType, IEnumerable<UserBonus> whereSearch = null, IEnumerable<Bonus> allBonuses = null)
        {
            // Returns the user's bonus of that type with no expiration date, or the default when
            // all of them are timed.
            return GetUsersUserBonusesByType(bonusType, whereSearch, allBonuses).WhereExt(x => x.UserId == userId).FirstOrDefaultExt(x => x.ExpirationDate == null);
        }

        public IEnumerable<UserBonus> GetAllPermamentUserBonuses(IEnumerable<UserBonus> whereSearch = null)
        {
            whereSearch = whereSearch ?? GetAll();
            return whereSearch.WhereExt(x => x.ExpirationDate == null);
        }

        public IEnumerable<UserBonus> GetAllPermamentUserBonuses(int userId, IEnumerable<UserBonus> whereSearch = null)
        {
            whereSearch = GetAllPermamentUserBonuses(whereSearch);
            return whereSearch.WhereExt(x => x.UserId == userId);
        }


        public UserBonus GetById(int id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == id);
        }

        public IEnumerable<UserBonus> GetUsersUserBonusesByType(BonusType bonusType, IEnumerable<UserBonus> whereSearch = null, IEnumerable<Bonus> allBonuses = null)
        {
            whereSearch = whereSearch ?? GetAll();
            // The ids are put into a list first, so the Contains check for each user bonus works
            // against one fixed set.
            var bonusIdsByType = RepoContainer.BonusRepo.GetByType(bonusType, allBonuses).SelectExt(x => x.Id).ToList();
            return whereSearch.Where(userBonus => bonusIdsByType.Contains(userBonus.BonusId));
        }

        /// <summary>
        /// A timed bonus always produces a new record that expires DurationHour hours after
        /// SharedTime.Now, so 24 gives a bonus ending a day from now, even when userPermamentBonus
        /// is passed. Without a duration, an existing permanent bonus has addedBonusVal added in
        /// place and is returned, so 5 plus 2 gives 7. Otherwise a new permanent record with a null
        /// expiration is returned. No repository call stores the result here.
        /// </summary>
        public UserBonus CreateOrAddUserBonus(int userId, Bonus bonus, UserBonus userPermamentBonus, double addedBonusVal)
        {
            DateTime? expDate = null;

            if (bonus.DurationHour != null)
            {
                expDate = SharedTime.Now.AddHours(bonus.DurationHour.Value);
            }
            else if (userPermamentBonus != null)
            {
                userPermamentBonus.CurrentBonusValue += addedBonusVal;
                return userPermamentBonus;
            }

            return new UserBonus
            {
                UserId = userId,
                BonusId = bonus.Id,
                ExpirationDate = expDate,
                CurrentBonusValue = addedBonusVal,
            };
        }
    }
}
