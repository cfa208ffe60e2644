/*
 * Looks up referral records by id, referring user or invited email, and uses the email lookup to
 * tell whether an address was invited by another user.
 */
using System;
using System.Collections.Generic;

using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class UserReferralsRepo : BaseRepo<UserReferrals>
    {
        public UserReferralsRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {        
        }

        public UserReferrals GetById(int Id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == Id);
        }

        public IEnumerable<UserReferrals> GetByUserId(int userId)
        {
            return GetAll().WhereExt(x => x.UserId == userId);
        }

        public UserReferrals GetByEmail(string email)
        {
            // A null or empty email returns null at once, so IsInvitedFromOtherUser reports false
            // for it.
            if (string.IsNullOrEmpty(email))
                return null;
            return GetAll().FirstOrDefaultExt(x => x.Email.ToUpper().Equals(email.ToUpper()));
        }
        public bool IsInvitedFromOtherUser(int youUserId, string email)
        {
            var res = GetByEmail(email);
            if (res == null)
                return false;
            // This is true only when a referral exists for the email and its UserId differs from
            // youUserId; an email invited by the same user gives false.
            if (res.UserId != youUserId)
                return true;
            return false;
        }
    }
}
