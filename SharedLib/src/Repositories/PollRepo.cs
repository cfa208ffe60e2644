using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib.Data;
using SharedLib.Repositories;

namespace SharedLib.Repositories
{
    /// <summary>
    /// PollRepo
    /// </summary>
    public class PollRepo : BaseRepo<Poll>
    {
        public PollRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {
        }

        public Poll GetById(int id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == id);
        }

        public IEnumerable<Poll> GetAlliancePollsForUser(int allianceId, int userId)
        {
            // Ids of polls the user already has a UserPoll row for, so those are left out.
            List<int> userPollIds = RepoContainer.UserPollRepo.GetByUserId(userId).SelectExt(x => x.PollId).ToList();

            return GetAll().WhereExt(x =>
                x.ApplicationAllianceId == allianceId && !userPollIds.Contains(x.Id));
        }

        public IEnumerable<Poll> GetCandidateUserPolls(int userId)
        {
            // Polls with no candidate never match, so CandidateUserId may be unset on any poll.
            return GetAll().WhereExt(x => x.CandidateUserId == userId);
        }

        /// <summary>
        /// Selects all polls that started longer ago than the poll duration
        /// </summary>
        public IEnumerable<Poll> GetFinishedPolls()
        {
            // Example: with a 24 hour duration, polls that started over 24 hours before now are
            // finished.
            var deadlineDateTime = SharedTime.Now.AddHours(-SharedConstants.PollDurationHour);

            return GetAll().WhereExt(x => x.StartDate < deadlineDateTime);
        }
    }
}
