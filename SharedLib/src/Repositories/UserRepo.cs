/*
 * User queries over the user table, almost all built on GetActiveUsers so deleted users are
 * skipped. The file also holds the rule deciding whether one user may attack another, based on
 * station levels from ModuleRepo. Deactivation marks a user deleted and saves it, which hides the
 * user from the active-user lookups.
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

    public class UserRepo : BaseRepo<User>
    {
        public UserRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }


        /// <summary>
        /// GetAll still returns rows with IsDeleted set. GetActiveUsers filters them out, and
        /// GetUsersWhereYouAffiliate is the only query here that reads GetAll directly.
        /// </summary>
        [Obsolete("Не желательно использовать, т.к. возвращает удаленных")]
        public override IEnumerable<User> GetAll()
        {
            return base.GetAll();
        }

        public IEnumerable<User> GetActiveUsers()
        {
            return GetAll().WhereExt(x => x.IsDeleted == false);
        }

        /// <summary>
        /// Исключает пользователей с перманентным баном
        /// Могут быть пользователи с баном на пару дней
        /// </summary>
        public IEnumerable<User> GetNotPermamentBannedUsers()
        {
            // The code removes only users with the Pirate role or with BanType.Chat. Other ban
            // types stay in the result.
            return GetActiveUsers().WhereExt(x => x.Role != UserRole.Pirate &&
                                                  x.BanType != BanType.Chat);
        }

        /// <summary>
        /// Проверяет, может ли атакующий атаковать защищающегося
        /// </summary>
        public bool IsHasRequeredStationLevelForAttack(User attacker, User defender, Galaxy galaxy)
        {
            // Pirate attackers can never attack in a galaxy for new users; elsewhere they need a
            // station level no higher than the defender's. Example: pirate level 5 against level 3
            // gives false. In a new-users galaxy, a non-pirate attacking a non-pirate may be at
            // most MaxLevelDifForBattle levels above the defender. Only an attacker that is higher
            // is limited, so a lower attacker always passes. All other cases return true.
            var attackerStationLevel = RepoContainer.ModuleRepo.GetUserSpaceStationLevel(attacker.Id);
            var defenderStationLevel = RepoContainer.ModuleRepo.GetUserSpaceStationLevel(defender.Id);

            if (attacker.Role == UserRole.Pirate)
            {
                if (galaxy.IsForNewUsers) //пираты не могут атаковать новичков
                    return false;
                return attackerStationLevel <= defenderStationLevel;
            }

            if (galaxy.IsForNewUsers && defender.Role != UserRole.Pirate)  //в галактике новичков разница уровней ограничена, кроме атаки на пиратов
            {
                if ((attackerStationLevel - defenderStationLevel) > SharedConstants.MaxLevelDifForBattle)
                    return false;
            }
            
            
            return true;
        }

        // Получить по id
        public User GetById(int userId, IEnumerable<User> whereSearch = null)
        {
            // The default search covers active users only. Passing whereSearch lets a caller reuse
            // a list it already loaded.
            if (whereSearch == null)
                whereSearch = GetActiveUsers();
            return whereSearch.FirstOrDefaultExt(x => x.Id == userId);
        }

        // Получить по имени
        public User GetByName(string userName)
        {
            // Both sides are upper-cased, so the name match ignores case.
            return GetActiveUsers().FirstOrDefaultExt(x => x.Name.ToUpper() == userName.ToUpper());
        }

        public User GetByDeviceId(String deviceId)
        {
            return GetActiveUsers().FirstOrDefaultExt(x => x.DeviceId.ToUpper().Equals(deviceId.ToUpper()));
        }

        public User GetByEmail(string email)
        {
            // When several active users share an email, the one with an approved email wins.
            // Without any approved email, the one with the latest LastLoginDate wins. With zero or
            // one match, that match or null is returned.
            var users = GetActiveUsers().WhereExt(x => x.Email.ToUpper().Equals(email.ToUpper())).ToList();
            if (users.Count <= 1) return users.FirstOrDefault();

            if(users.Exists(x => x.IsEmailApproved)) return users.FirstOrDefault(x => x.IsEmailApproved);

            return users.OrderByDescending(x => x.LastLoginDate).FirstOrDefault();
        }

        public User GetByRestoreCode(string code)
        {
            // RestoreCode is checked for null first, because deactivated users have it cleared.
            return GetActiveUsers().FirstOrDefaultExt(x => x.RestoreCode != null && x.RestoreCode.ToUpper().Equals(code.ToUpper()));
        }

        public User GetUserInStar(int starId)
        {
            return GetActiveUsers().FirstOrDefaultExt(x => x.StarId != null && x.StarId == starId);
        }

        public User GetAllianceLeaderUser(int allianceId)
        {
            return GetActiveUsers().FirstOrDefaultExt(x => x.AllianceId == allianceId && x.IsAllianceFounder);
        }

        public IEnumerable<User> GetUsersWhereYouAffiliate(int userId)
        {
            return GetAll().WhereExt(x => x.AffiliateUserId != null && x.AffiliateUserId.Value == userId);
        }

        // Referrals of user
        public IEnumerable<User> GetUserRefferals(int userId)
        {
            return GetActiveUsers().WhereExt(x => x.AffiliateUserId != null && x.AffiliateUserId.Value == userId);
        }

        public IEnumerable<User> GetPirateUsers()
        {
            return GetActiveUsers().WhereExt(x => x.Role == UserRole.Pirate);
        }

        public IEnumerable<User> GetPirateUsersOfGalaxy(int galaxyId)
        {
            return GetActiveUsers().WhereExt(x => x.Role == UserRole.Pirate && x.GalaxyId == galaxyId);
        }

        public IEnumerable<User> GetMovingUsers()
        {
            // A moving user has left its star (StarId null) and has both destination coordinates
            // set.
            return GetActiveUsers().WhereExt(x => x.StarId == null && x.DestCoordX != null && x.DestCoordY != null);
        }

        public IEnumerable<User> GetUsersInGalaxy(int galaxyId)
        {
            return GetActiveUsers().WhereExt(x => x.GalaxyId == galaxyId);
        }

        public IEnumerable<User> GetUsersInAlliances()
        {
            return GetActiveUsers().Where(x => x.AllianceId != null);
        }

        public IEnumerable<User> GetUsersInAlliance(int allianceId)
        {
            return GetUsersInAlliances().Where(x => x.AllianceId == allianceId);
        }

        public User DeactivateUser(String userName)
        {
            var user = GetByName(userName);
            return DeactivateUser(user);
        }

        public User DeactivateUser(User user)
        {
            // Clearing RestoreCode stops GetByRestoreCode from finding the account. IsDeleted
            // hides it from every active-user query. The change is saved with AddOrUpdate.
            user.RestoreCode = null;
            user.IsDeleted = true;

            RepoContainer.UserRepo.AddOrUpdate(user);

            return user;
        }
    }
}
