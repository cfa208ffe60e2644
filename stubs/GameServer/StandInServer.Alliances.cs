// Plain stand-in of the game server: the requests of alliances, chat, guides and the tutorial, and the e-mail settings.
// Checks, costs and numbers come from SharedLib (Verification, Calculator, SharedConstants, the repositories);
// where SharedLib gives none, the plainest reading is taken and said at the member.
using System;
using System.Collections.Generic;
using System.Linq;
using Chat;
using Entities;
using Entities.RequestResults;
using SharedLib;

namespace GameServer
{
	public partial class StandInServer
	{
		/// <summary>
		/// Private chat rooms by id, with their members' user ids.
		/// </summary>
		readonly Dictionary<int, List<int>> privateRooms = new Dictionary<int, List<int>>();

		/// <summary>
		/// Public chat rooms other than the main one, with their members' user ids; the main room
		/// (SharedConstants.MainChatRoomName, which Login joins every player to) holds the players online.
		/// </summary>
		readonly Dictionary<string, List<int>> publicRooms = new Dictionary<string, List<int>>();

		/// <summary>
		/// The messages said in each public room, oldest first.
		/// </summary>
		readonly Dictionary<string, List<ChatMessage>> roomHistory = new Dictionary<string, List<ChatMessage>>();

		/// <summary>
		/// Answers the request if it is one of these screens', else null. GetAllianceStat comes
		/// without a session (user null). Every call first hands over the alliance help that arrived.
		/// </summary>
		Reply HandleAlliances(RequestCode code, User user, Func<int, object> arg)
		{
			DeliverArrivedHelps();
			switch (code)
			{
				case RequestCode.GetAvailableAlliances:
					return Reply.Ok(repo.AllianceRepo.GetAvailableAlliances().ToList());
				case RequestCode.GetAllianceStat:
					return GetAllianceStat(Convert.ToInt32(arg(0)));
				case RequestCode.JoinAlliance:
					return JoinAlliance(user, Convert.ToInt32(arg(0)));
				case RequestCode.CreateAlliance:
					return CreateAlliance(user, Convert.ToString(arg(0)), Convert.ToString(arg(1)), (AllianceType)Convert.ToInt32(arg(2)));
				case RequestCode.Vote:
					return Vote(user, Convert.ToInt32(arg(0)), Convert.ToBoolean(arg(1)));
				case RequestCode.LeaveAlliance:
					return arg(0) == null ? LeaveAlliance(user) : RemoveMember(user, Convert.ToInt32(arg(0)));
				case RequestCode.SendHelpToUser:
					return SendHelpToUser(user, Convert.ToInt32(arg(0)), Enumerable.Range(1, 5).Select(i => Convert.ToInt64(arg(i))).ToArray());
				case RequestCode.TakeGuideReward:
					return TakeGuideReward(user, Convert.ToInt32(arg(0)));
				case RequestCode.SetTutorialIsDone:
					user.IsTutorialDone = true;
					Push(user.Id, user);
					return Reply.Ok(true);
				case RequestCode.ChatOperation:
					return ChatOperation(user, (ChatOperations)Convert.ToInt32(arg(0)), (object[])arg(1) ?? new object[0]);
				default:
					return null;
			}
		}

		/// <summary>
		/// The rows of the alliance tables a player keeps: every alliance, the polls of the player's
		/// alliance and those on the player's own application, and the help the player sent or gets.
		/// Null for the other tables.
		/// </summary>
		System.Collections.IList AllianceRows(Type type, User user)
		{
			if (type == typeof(Alliance))
			{
				return repo.AllianceRepo.GetAll().ToList();
			}
			if (type == typeof(Poll))
			{
				return repo.PollRepo.GetAll().Where(x => (user.AllianceId != null && x.ApplicationAllianceId == user.AllianceId) || x.CandidateUserId == user.Id).ToList();
			}
			if (type == typeof(UserHelp))
			{
				return repo.UserHelpRepo.GetForUser(user.Id).ToList();
			}
			return null;
		}

		/// <summary>
		/// The alliance's members, numbers and the bonuses of its type. The overall rating is
		/// Calculator.CalcRatingPts with the members' rating bonuses; the position is its place among all
		/// alliances by that rating; the member cap is CalcMaxNumberOfMembers with the founder's
		/// member bonuses; star systems are the members' stars.
		/// </summary>
		Reply GetAllianceStat(int allianceId)
		{
			var alliance = repo.AllianceRepo.GetById(allianceId);
			if (alliance == null)
			{
				return Reply.Fail("Common.ServerError");
			}
			var members = repo.UserRepo.GetUsersInAlliance(allianceId).ToList();
			var bonuses = repo.BonusRepo.GetAllianceBonuses(alliance.Type).Where(x => x != null).ToList();
			return Reply.Ok(new AllianceStatResult
			{
				Alliance = alliance,
				StarSystem = members.Where(x => x.StarId != null).Select(x => x.StarId).Distinct().Count(),
				OverallRating = AllianceRating(alliance),
				PositionInRating = repo.AllianceRepo.GetAll().Count(x => AllianceRating(x) > AllianceRating(alliance)) + 1,
				MembersCurrent = members.Count,
				MembersMax = MembersMax(alliance),
				IsUserOnline = members.ToDictionary(x => x.Id, x => online.ContainsKey(x.Id)),
				Users = members.Select(x => PublicCopy(x, false)).ToList(),
				Bonuses = bonuses,
				BonusValues = bonuses.Select(x => (float)x.Value).ToList()
			});
		}

		long AllianceRating(Alliance alliance)
		{
			Func<BonusType, List<UserBonus>> of = type => repo.UserBonusRepo.GetUsersUserBonusesByType(type).ToList();
			return alliance.CalcRatingPts(repo.UserRepo.GetAll().ToList(), of(BonusType.AddRatingPtsToAnarchyAlliances),
				of(BonusType.AddRatingPtsToDemocraticAlliances), of(BonusType.AddRatingPtsToClosedAlliances), of(BonusType.AddRatingPtsToDictatorshipAlliances));
		}

		long MembersMax(Alliance alliance)
		{
			var founder = repo.UserRepo.GetAllianceLeaderUser(alliance.Id);
			return alliance.CalcMaxNumberOfMembers(founder == null ? new List<UserBonus>()
				: repo.UserBonusRepo.GetUserUserBonusesByType(founder.Id, BonusType.IncreaseNumOfMembersInAlliance).ToList());
		}

		/// <summary>
		/// Joins an Anarchy alliance at once; to any other type the application becomes a Poll for
		/// its members. Both cost SharedConstants.JoinAllianceCostImp, the price the join button shows.
		/// </summary>
		Reply JoinAlliance(User user, int allianceId)
		{
			var alliance = repo.AllianceRepo.GetById(allianceId);
			if (alliance == null || !new Verification(repo).CanJoinAlliance(user))
			{
				return Reply.Fail("Alliances.CantJoin");
			}
			if (repo.AllianceRepo.GetMembersInAllianceTotal(allianceId) >= MembersMax(alliance))
			{
				return Reply.Fail("Alliances.NoPlacesInAllianceTopic");
			}
			if (user.Imperials < SharedConstants.JoinAllianceCostImp)
			{
				return Reply.Fail("Alliances.NotEnoughImperials");
			}
			user.Imperials -= SharedConstants.JoinAllianceCostImp;
			if (alliance.Type == AllianceType.Anarchy)
			{
				SetAlliance(user, alliance.Id, false);
				return Reply.Ok(0);
			}

			var poll = new Poll { Id = NextId<Poll>(), Type = PollType.NewAllianceMember, StartDate = DateTime.Now, CandidateUserId = user.Id, ApplicationAllianceId = allianceId };
			repo.PollRepo.AddOrUpdate(poll);
			Push(user.Id, user);
			Push(user.Id, poll);
			foreach (var member in repo.UserRepo.GetUsersInAlliance(allianceId))
			{
				Push(member.Id, poll);
				Push(member.Id, user);
			}
			return Reply.Ok(0);
		}

		/// <summary>
		/// Founds an alliance of the given language (a SystemLanguage name), name and type, at the
		/// SharedConstants cost of that type; the founder is its first member.
		/// </summary>
		Reply CreateAlliance(User user, string language, string name, AllianceType type)
		{
			var verification = new Verification(repo);
			if (!verification.CanCreateAlliance(user))
			{
				return Reply.Fail("Alliances.CantCreate");
			}
			if (string.IsNullOrWhiteSpace(name))
			{
				return Reply.Fail("CreateAlliance.NameIsEmpty");
			}
			if (verification.IsAllianceNameExists(name.Trim()))
			{
				return Reply.Fail("CreateAlliance.NameIsTaken");
			}
			var cost = type == AllianceType.Anarchy ? SharedConstants.AnarchyAllianceCostImp
				: type == AllianceType.Democratic ? SharedConstants.DemocraticAllianceCostImp
				: type == AllianceType.Socialism ? SharedConstants.SocialismAllianceCostImp
				: SharedConstants.DictatorshipAllianceCostImp;
			if (user.Imperials < cost)
			{
				return Reply.Fail("Alliances.NotEnoughImperials");
			}
			user.Imperials -= cost;
			var alliance = new Alliance { Id = NextId<Alliance>(), Name = name.Trim(), Type = type, Language = language, EstablishmentDate = DateTime.Now };
			repo.AllianceRepo.AddOrUpdate(alliance);
			foreach (var other in online.Keys)
			{
				Push(other, alliance);
			}
			SetAlliance(user, alliance.Id, true);
			return Reply.Ok(alliance.Id);
		}

		/// <summary>
		/// Records the vote (Verification.CanVote: once per member and poll). When every member has
		/// voted the poll is decided: more yes than no takes the candidate in; the poll and its votes
		/// go, and the members and the candidate get PollFinished.
		/// </summary>
		Reply Vote(User user, int pollId, bool yes)
		{
			var poll = repo.PollRepo.GetById(pollId);
			if (poll == null || user.AllianceId != poll.ApplicationAllianceId || !new Verification(repo).CanVote(user, poll))
			{
				return Reply.Fail("Alliances.CantVote");
			}
			repo.UserPollRepo.AddOrUpdate(new UserPoll { UserId = user.Id, PollId = poll.Id });
			if (yes)
			{
				poll.VoicesYes++;
			}
			else
			{
				poll.VoicesNo++;
			}
			var members = repo.UserRepo.GetUsersInAlliance(poll.ApplicationAllianceId.Value).ToList();
			if (repo.UserPollRepo.GetByPollId(poll.Id).Count() < members.Count)
			{
				Push(user.Id, poll);
				return Reply.Ok(null);
			}

			var candidate = repo.UserRepo.GetById(poll.CandidateUserId.Value);
			Log(string.Format("Poll {0} on {1} decided: {2} yes, {3} no", poll.Id, candidate == null ? "?" : candidate.Name, poll.VoicesYes, poll.VoicesNo));
			foreach (var vote in repo.UserPollRepo.GetByPollId(poll.Id).ToList())
			{
				repo.UserPollRepo.Delete(vote);
			}
			repo.PollRepo.Delete(poll);
			if (candidate != null && poll.VoicesYes > poll.VoicesNo && candidate.AllianceId == null)
			{
				SetAlliance(candidate, poll.ApplicationAllianceId.Value, false);
				foreach (var member in members)
				{
					Push(member.Id, candidate);
				}
			}
			foreach (var member in members.Select(x => x.Id).Concat(new[] { poll.CandidateUserId.Value }).Distinct())
			{
				Send(member, EventCode.PollFinished, new Dictionary<byte, object>());
			}
			return Reply.Ok(null);
		}

		/// <summary>
		/// Leaves the alliance for SharedConstants.LeaveAllianceCostImp (Verification.CanLeaveAlliance).
		/// </summary>
		Reply LeaveAlliance(User user)
		{
			if (!new Verification(repo).CanLeaveAlliance(user))
			{
				return Reply.Fail("Alliances.CantLeave");
			}
			user.Imperials -= SharedConstants.LeaveAllianceCostImp;
			SetAlliance(user, null, false);
			return Reply.Ok(0);
		}

		/// <summary>
		/// The founder removes a member of the alliance (the kick button is the founder's only).
		/// </summary>
		Reply RemoveMember(User user, int memberId)
		{
			var member = repo.UserRepo.GetById(memberId);
			if (member == null || member.Id == user.Id || !user.IsAllianceFounder || member.AllianceId == null || member.AllianceId != user.AllianceId)
			{
				return Reply.Fail("Alliances.CantKick");
			}
			SetAlliance(member, null, false);
			Push(user.Id, member);
			return Reply.Ok(0);
		}

		/// <summary>
		/// Sets or clears the user's alliance, pushes the user and rebuilds the user's permanent
		/// bonuses (the alliance type's among them).
		/// </summary>
		void SetAlliance(User user, int? allianceId, bool founder)
		{
			user.AllianceId = allianceId;
			user.IsAllianceFounder = founder;
			Push(user.Id, user);
			UpdateBonuses(user);
		}

		/// <summary>
		/// Rebuilds the user's permanent bonuses (of the researched technologies, the modules and the
		/// alliance) with Calculator.RecalculateUserPermamentBonusesAndGetChanged, stores the new rows
		/// and pushes the changed ones.
		/// </summary>
		void UpdateBonuses(User user)
		{
			var bonuses = Calculator.RecalculateUserPermamentBonusesAndGetChanged(repo, user);
			foreach (var bonus in bonuses.Where(x => x.Id == 0))
			{
				bonus.Id = NextId<UserBonus>();
				repo.UserBonusRepo.AddOrUpdate(bonus);
			}
			Push(user.Id, bonuses.ToArray());
		}

		/// <summary>
		/// Sends dark matter, silver, alloys, electronics and helium to a member of one's alliance,
		/// in all at most Calculator.CalcMaxResourcesToAllianceUserHelp of the sender's trade centre.
		/// The resources leave at once and arrive after the flight from station to station at
		/// SharedConstants.SpaceStationSpeed (Calculator.GetDestinationTimeSec): SharedLib names no
		/// other duration for it.
		/// </summary>
		Reply SendHelpToUser(User user, int toUserId, long[] amounts)
		{
			var toUser = repo.UserRepo.GetById(toUserId);
			var tradeCenter = repo.ModuleRepo.GetUserModulesOfType(user.Id, ModuleType.TradeCenter).FirstOrDefault();
			if (toUser == null || toUser.Id == user.Id || !Calculator.IsUserFromOneAlliance(user, toUser) || amounts.Any(x => x < 0)
				|| amounts.Sum() == 0 || amounts.Sum() > Calculator.CalcMaxResourcesToAllianceUserHelp(tradeCenter))
			{
				return Reply.Fail("Alliances.CantSendHelp");
			}
			if (user.DarkMatter < amounts[0] || user.Silver < amounts[1] || user.Alloys < amounts[2] || user.Electronics < amounts[3] || user.Helium < amounts[4])
			{
				return Reply.Fail("Alliances.NotEnoughResources");
			}
			user.DarkMatter -= amounts[0];
			user.Silver -= amounts[1];
			user.Alloys -= amounts[2];
			user.Electronics -= amounts[3];
			user.Helium -= amounts[4];
			var now = DateTime.Now;
			var help = new UserHelp
			{
				Id = NextId<UserHelp>(),
				FromUserId = user.Id,
				ToUserId = toUser.Id,
				DarkMatter = amounts[0],
				Silver = amounts[1],
				Alloys = amounts[2],
				Electronics = amounts[3],
				Helium = amounts[4],
				StartDate = now,
				ArrivalDate = now + Calculator.GetDestinationTimeSec(user.CoordX, user.CoordY, toUser.CoordX, toUser.CoordY, SharedConstants.SpaceStationSpeed)
			};
			repo.UserHelpRepo.AddOrUpdate(help);
			Push(user.Id, user);
			Push(user.Id, help);
			Push(toUser.Id, help);
			return Reply.Ok(true);
		}

		/// <summary>
		/// Hands the help that arrived (UserHelpRepo.GetArrivedHelps) to its receivers and drops it.
		/// </summary>
		void DeliverArrivedHelps()
		{
			foreach (var help in repo.UserHelpRepo.GetArrivedHelps().ToList())
			{
				var toUser = repo.UserRepo.GetById(help.ToUserId);
				if (toUser != null)
				{
					toUser.DarkMatter += help.DarkMatter;
					toUser.Silver += help.Silver;
					toUser.Alloys += help.Alloys;
					toUser.Electronics += help.Electronics;
					toUser.Helium += help.Helium;
					Push(toUser.Id, toUser);
					Log(string.Format("Help {0} arrived at {1}", help.Id, toUser.Name));
				}
				repo.UserHelpRepo.Delete(help);
			}
		}

		/// <summary>
		/// Pays a completed guide task's reward once and marks it taken.
		/// </summary>
		Reply TakeGuideReward(User user, int progressId)
		{
			var progress = repo.UserGuideProgressRepo.GetById(progressId);
			if (progress == null || progress.UserId != user.Id || !progress.IsCompleted || progress.IsRewardTaked)
			{
				return Reply.Fail("Guide.CantTakeReward");
			}
			user.Imperials += progress.RewardImperials;
			user.DarkMatter += progress.RewardDarkMatter;
			user.Silver += progress.RewardSilver;
			user.Alloys += progress.RewardAlloys;
			user.Electronics += progress.RewardElectronics;
			user.Helium += progress.RewardHelium;
			progress.IsRewardTaked = true;
			progress.TakeRewardTime = DateTime.Now;
			Push(user.Id, user);
			Push(user.Id, progress);
			return Reply.Ok(true);
		}

		/// <summary>
		/// One chat operation: rooms, their members, messages, the user list and invitations, sent
		/// as the ChatEvents ChatClient1 has a method for. Public rooms answer their member count
		/// (ChatClient1.GetRoomUsersCount), private rooms the members (GetRoomUsers); a room's
		/// history is its messages newest first, as one page.
		/// </summary>
		Reply ChatOperation(User user, ChatOperations operation, object[] args)
		{
			Func<int, string> text = i => i < args.Length ? Convert.ToString(args[i]) ?? string.Empty : string.Empty;
			Func<int, int> number = i => i < args.Length ? Convert.ToInt32(args[i]) : 0;
			switch (operation)
			{
				case ChatOperations.PublicSendMessageRequest:
					if (RoomMembers(text(0)).Contains(user.Id))
					{
						if (!roomHistory.ContainsKey(text(0)))
						{
							roomHistory[text(0)] = new List<ChatMessage>();
						}
						roomHistory[text(0)].Add(new ChatMessage(DateTime.Now.ToString("HH:mm"), user.Name, text(1)));
						ChatSend(RoomMembers(text(0)), ChatEvents.AddMessage, text(0), user.Name, text(1));
					}
					break;
				case ChatOperations.PrivateSendMessageRequest:
					if (PrivateRoom(number(0)).Contains(user.Id))
					{
						ChatSend(PrivateRoom(number(0)), ChatEvents.AddMessageP, number(0), user.Name, text(1));
					}
					break;
				case ChatOperations.PublicServerRoomUsersRequest:
					ChatSend(new[] { user.Id }, ChatEvents.GetRoomUsersCount, text(0), RoomMembers(text(0)).Count);
					break;
				case ChatOperations.PrivateServerRoomUsersRequest:
					var users = PrivateRoom(number(0)).Select(x => new ChatUser(repo.UserRepo.GetById(x).Name, Group.User)).ToArray();
					ChatSend(new[] { user.Id }, ChatEvents.GetRoomUsers, number(0), users);
					break;
				case ChatOperations.PublicChannelHistoryRequest:
					var messages = roomHistory.ContainsKey(text(0)) ? roomHistory[text(0)].AsEnumerable().Reverse().ToArray() : new ChatMessage[0];
					ChatSend(new[] { user.Id }, ChatEvents.GetChannelHistory, text(0), number(1), 1, messages);
					break;
				case ChatOperations.InvitePlayerToPublicChannelRequest:
					var invitedToPublic = repo.UserRepo.GetByName(text(1));
					if (invitedToPublic != null)
					{
						ChatSend(new[] { invitedToPublic.Id }, ChatEvents.GetInviteToRoom, user.Name, text(0));
					}
					break;
				case ChatOperations.InvitePlayerToPrivateChannelRequest:
					// The client names no room: each invitation opens a new private room of the two.
					var invitedToPrivate = repo.UserRepo.GetByName(text(0));
					if (invitedToPrivate != null && invitedToPrivate.Id != user.Id)
					{
						var roomId = privateRooms.Keys.DefaultIfEmpty().Max() + 1;
						privateRooms[roomId] = new List<int> { user.Id };
						ChatSend(new[] { user.Id }, ChatEvents.JoinRoomP, roomId);
						ChatSend(new[] { invitedToPrivate.Id }, ChatEvents.GetInviteToRoomP, user.Name, roomId);
					}
					break;
				case ChatOperations.PublicAcceptInvite:
					if (text(0) != SharedConstants.MainChatRoomName && !RoomMembers(text(0)).Contains(user.Id))
					{
						ChatSend(RoomMembers(text(0)), ChatEvents.UserEnterRoom, text(0), user.Name);
						RoomMembers(text(0)).Add(user.Id);
						ChatSend(new[] { user.Id }, ChatEvents.JoinRoom, text(0), RoomType.Public, Group.User);
					}
					break;
				case ChatOperations.PrivateAcceptInvite:
					if (privateRooms.ContainsKey(number(0)) && !PrivateRoom(number(0)).Contains(user.Id))
					{
						ChatSend(PrivateRoom(number(0)), ChatEvents.UserEnterRoomP, number(0), user.Name);
						PrivateRoom(number(0)).Add(user.Id);
						ChatSend(new[] { user.Id }, ChatEvents.JoinRoomP, number(0));
					}
					break;
				case ChatOperations.PublicLeaveChannelRequest:
					RoomMembers(text(0)).Remove(user.Id);
					ChatSend(new[] { user.Id }, ChatEvents.LeaveRoom, text(0));
					ChatSend(RoomMembers(text(0)), ChatEvents.UserLeaveRoom, text(0), user.Name);
					break;
				case ChatOperations.PrivateLeaveChannelRequest:
					PrivateRoom(number(0)).Remove(user.Id);
					ChatSend(new[] { user.Id }, ChatEvents.LeaveRoomP, number(0));
					ChatSend(PrivateRoom(number(0)), ChatEvents.UserLeaveRoomP, number(0), user.Name);
					break;
			}
			// Declined invitations need no answer: the client drops them itself.
			return Reply.Ok(0);
		}

		/// <summary>
		/// The members of a public room; for the main room a new list of the players online.
		/// </summary>
		List<int> RoomMembers(string room)
		{
			if (room == SharedConstants.MainChatRoomName)
			{
				return online.Keys.ToList();
			}
			List<int> members;
			if (!publicRooms.TryGetValue(room, out members))
			{
				publicRooms[room] = members = new List<int>();
			}
			return members;
		}

		List<int> PrivateRoom(int id)
		{
			List<int> members;
			return privateRooms.TryGetValue(id, out members) ? members : new List<int>();
		}

		void ChatSend(IEnumerable<int> userIds, ChatEvents chatEvent, params object[] args)
		{
			foreach (var userId in userIds.ToList())
			{
				Send(userId, EventCode.ChatEvent, ChatEvent(chatEvent, args));
			}
		}
	}
}
