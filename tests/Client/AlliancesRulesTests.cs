/*
 * Checks alliance rules of Verification built over IUMobileApp.Repo, against a small data set the
 * constructor installs into IUMobileApp's static entity lists and current user. Because those
 * values are shared statics, the field initializers save what was there before and Dispose puts it
 * back. Each check builds a fresh Verification, so edits a test makes to the installed lists or to
 * the user are seen by the next assertion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The rules the alliance screens rest on, read through the client's own IUMobileApp.Repo as
    /// Alliances calls them (the tech, module and imperials cases tests/SharedLib/VerificationTests.cs
    /// covers are not repeated): the player's own row is IUMobileApp.User, the others come from the
    /// stored User list.
    /// </summary>
    [Collection("Client")]
    public class AlliancesRulesTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the values from before
        /// Init and the replacement lists below.
        /// </summary>
        readonly Dictionary<Type, IList> fixedEntities = IUMobileApp.FixedEntities;
        readonly Dictionary<Type, IList> userEntities = IUMobileApp.UserRelatedEntities;
        readonly User oldUser = IUMobileApp.User;
        /// <summary>
        /// The same instance becomes IUMobileApp.User, so a test that sets AllianceId here changes
        /// what Verification sees for the current user.
        /// </summary>
        readonly User user = new User { Id = 1, Imperials = 100 };
        /// <summary>
        /// The same object goes into the Poll list, so CanVote and PollRepo work on one instance;
        /// its ApplicationAllianceId 7 matches the seeded alliance.
        /// </summary>
        readonly Poll poll = new Poll { Id = 3, CandidateUserId = 2, ApplicationAllianceId = 7 };

        public AlliancesRulesTests()
        {
            // Init comes first so that the assignments below replace whatever it sets up.
            IUMobileApp.Init();
            IUMobileApp.FixedEntities = new Dictionary<Type, IList>
            {
                { typeof(Technology), new List<Technology> { new Technology { Id = 1, Name = "Technology.Alliances", Type = TechnologyType.Diplomacy } } }
            };
            IUMobileApp.UserRelatedEntities = new Dictionary<Type, IList>
            {
                { typeof(User), new List<User> { new User { Id = 2, Name = "Bob" } } },
                { typeof(Alliance), new List<Alliance> { new Alliance { Id = 7, Name = "Nova" } } },
                { typeof(UserResearchedTechnology), new List<UserResearchedTechnology> { new UserResearchedTechnology { UserId = 1, TechnologyId = 1, Level = 5 } } },
                { typeof(Module), new List<Module> { new Module { Id = 1, UserId = 1, Type = ModuleType.Embassy }, new Module { Id = 2, UserId = 1, Type = ModuleType.Congress } } },
                { typeof(Poll), new List<Poll> { poll } },
                { typeof(UserPoll), new List<UserPoll>() }
            };
            IUMobileApp.User = user;
        }

        /// <summary>
        /// Puts back the statics captured at construction, so later tests in the collection see
        /// their own data again.
        /// </summary>
        public void Dispose()
        {
            IUMobileApp.FixedEntities = fixedEntities;
            IUMobileApp.UserRelatedEntities = userEntities;
            IUMobileApp.User = oldUser;
        }

        /// <summary>
        /// Rebuilt on each access over the repository as it stands at that moment.
        /// </summary>
        static Verification Verify
        {
            get { return new Verification(IUMobileApp.Repo); }
        }

        [Fact]
        public void JoinCreateAndLeaveFollowTheCurrentUsersMembership()
        {
            // User 1 starts with no AllianceId, the alliance technology at level 5 and both an
            // Embassy and a Congress module, so join and create pass and leave fails.
            Assert.True(Verify.CanJoinAlliance(IUMobileApp.User));
            Assert.True(Verify.CanCreateAlliance(IUMobileApp.User));
            Assert.False(Verify.CanLeaveAlliance(IUMobileApp.User));
            // A researching level 0 record does not count as the alliance technology.
            IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(1, 1).Level = 0;
            IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(1, 1).IsResearching = true;
            Assert.False(Verify.CanJoinAlliance(IUMobileApp.User));

            // Joining alliance 7 flips create and leave, and lets GetUserAlliance find the seeded
            // alliance from user id 1.
            IUMobileApp.User.AllianceId = 7;
            Assert.False(Verify.CanCreateAlliance(IUMobileApp.User));
            Assert.True(Verify.CanLeaveAlliance(IUMobileApp.User));
            Assert.Equal("Nova", IUMobileApp.Repo.AllianceRepo.GetUserAlliance(1).Name);
        }

        [Fact]
        public void AllianceNamesAreMatchedExactly()
        {
            // Case counts: "nova" does not match "Nova", and an empty name matches nothing.
            Assert.True(Verify.IsAllianceNameExists("Nova"));
            Assert.False(Verify.IsAllianceNameExists("nova"));
            Assert.False(Verify.IsAllianceNameExists(""));
        }

        [Fact]
        public void AMemberVotesOnceAndTheVotedPollIsNoLongerShown()
        {
            // A member of the poll's alliance may vote on it; a null poll is refused.
            user.AllianceId = 7;
            Assert.True(Verify.CanVote(user, poll));
            Assert.False(Verify.CanVote(user, null));
            Assert.Single(IUMobileApp.Repo.PollRepo.GetAlliancePollsForUser(7, 1));

            // Adding the UserPoll row straight into the stored list is enough for both CanVote and
            // GetAlliancePollsForUser to treat the poll as voted.
            IUMobileApp.UserRelatedEntities[typeof(UserPoll)].Add(new UserPoll { UserId = 1, PollId = 3 });
            Assert.False(Verify.CanVote(user, poll));
            Assert.Empty(IUMobileApp.Repo.PollRepo.GetAlliancePollsForUser(7, 1));
        }
    }
}
