/*
 * Guide progress records, looked up by id, by user, by user and guide type, or together with
 * records of the users who name this user as affiliate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedLib.Data;
using Entities;

namespace SharedLib.Repositories
{
    public class UserGuideProgressRepo : BaseRepo<UserGuideProgress>
    {
        public UserGuideProgressRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }

        public UserGuideProgress GetById(int Id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == Id);
        }

        public IEnumerable<UserGuideProgress> GetByUserId(int userId)
        {
            return GetAll().WhereExt(x => x.UserId == userId);
        }

        public IEnumerable<UserGuideProgress> GetByUserIdAndType(int userId, GuideType type)
        {
            return GetAll().WhereExt(x => x.UserId == userId && x.GuideType == type);
        }

        // Возвращает также от refferals у которых IsRewardTaked = true
        public IEnumerable<UserGuideProgress> GetForUser(int userId)
        {
            // Referral ids come from GetUsersWhereYouAffiliate, which reads all users, deleted
            // ones included.
            var userIdsWhereYouIsAffiliate = RepoContainer.UserRepo.GetUsersWhereYouAffiliate(userId).SelectExt(x => x.Id);

            // && binds tighter than ||, so the user's own records are always kept. Referrals'
            // records are kept only when IsRewardTaked is true.
            return GetAll().WhereExt(x => x.UserId == userId ||  userIdsWhereYouIsAffiliate.Contains(x.UserId) && x.IsRewardTaked);
        }

        // Возвращает только награды от refferals
        public IEnumerable<UserGuideProgress> GetRewardsFromRefferals(int userId)
        {
            var userIdsWhereYouIsAffiliate = RepoContainer.UserRepo.GetUsersWhereYouAffiliate(userId).SelectExt(x => x.Id);

            // Unlike GetForUser, the user's own records are left out.
            return GetAll().WhereExt(x => userIdsWhereYouIsAffiliate.Contains(x.UserId) && x.IsRewardTaked);
        }


    }
}
