/*
 * Links between users and polls, looked up by user, by poll, or by both.
 */
using System.Collections.Generic;
using SharedLib.Data;
using Entities;

namespace SharedLib.Repositories
{
    /** 
    *  Точка обращения к таблице в БД
    */
    public class UserPollRepo : BaseRepo<UserPoll>
    {

        public UserPollRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }


        public IEnumerable<UserPoll> GetByUserId(int userId)
        {
            return GetAll().WhereExt(x => x.UserId == userId);
        }


        public IEnumerable<UserPoll> GetByPollId(int pollId)
        {
            return GetAll().WhereExt(x => x.PollId == pollId);
        }


        public UserPoll GetByUserAndPollId(int userId, int pollId)
        {
            // The user's records are filtered first, then the first one with the poll id is taken;
            // null if none.
            return GetByUserId(userId).FirstOrDefaultExt(x => x.PollId == pollId);
        }




    }
}
