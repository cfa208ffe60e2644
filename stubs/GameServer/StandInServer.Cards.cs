// Plain stand-in of the game server: the requests of cards and boosters, the shop, crafting, the profile, referrals,
// mail and honours (BuyCard, ApplyCard, AddProtectionEndDate, the Boost* requests, ApplyShopItem, Craft, SetEmail,
// BuyPackage, SendInviteToReferral, SetAffiliate, MarkMailAsViewed, DeleteMail, SendMail, ResponseToAllianceInvitation,
// GetUserInfo, GetHonoursItems). Checks come from SharedLib; a booster card shortens the task's time by its quantity
// in seconds, a protection card adds its quantity in hours. The stand-in sends no e-mail: codes and invitations are
// printed in its log.
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using Entities.RequestResults;
using SharedLib;

namespace GameServer
{
	public partial class StandInServer
	{
		/// <summary>
		/// Answers the request if it is one of these screens', else null. Craftings whose time is over are
		/// finished first.
		/// </summary>
		Reply HandleCards(RequestCode code, User user, Func<int, object> arg)
		{
			FinishCraftings();
			Func<int, int> number = i => Convert.ToInt32(arg(i));
			Func<int, string> text = i => (Convert.ToString(arg(i)) ?? string.Empty).Trim();
			switch (code)
			{
				case RequestCode.GetUserRelatedEntityData:
					// Mail has no UserId: a player's rows are the mails received.
					return text(0) == typeof(Mail).Name ? Reply.Ok(repo.MailRepo.GetUserMails(user.Id).ToList()) : null;
				case RequestCode.BuyCard:
					return BuyCard(user, repo.CardRepo.GetById(number(0)));
				case RequestCode.ApplyCard:
					return ApplyCard(user, number(0));
				case RequestCode.AddProtectionEndDate:
					return AddProtectionEndDate(user, number(0), Convert.ToBoolean(arg(1)));
				case RequestCode.BoostTechnologyResearch:
				case RequestCode.BoostModuleConstruction:
				case RequestCode.BoostShipConstruction:
				case RequestCode.BoostFleetFlying:
				case RequestCode.BoostUserBaseFlying:
				case RequestCode.BoostHelpToUser:
				case RequestCode.BoostCrafting:
					return Boost(code, user, number(0), arg(1) == null ? 0 : number(1));
				case RequestCode.BuyPackage:
					return BuyPackage(user, repo.PackageRepo.GetById(number(0)));
				case RequestCode.ApplyShopItem:
					return ApplyShopItem(user, repo.ShopItemRepo.GetById(number(0)));
				case RequestCode.Craft:
					return Craft(user, repo.CraftItemRepo.GetById(number(0)), number(1));
				case RequestCode.SetEmail:
					return SetEmail(user, text(0), text(1));
				case RequestCode.SendInviteToReferral:
					return SendInviteToReferral(user, text(0));
				case RequestCode.SetAffiliate:
					return SetAffiliate(user, text(0));
				case RequestCode.MarkMailAsViewed:
				case RequestCode.DeleteMail:
					var mail = repo.MailRepo.GetById(number(0));
					if (mail == null || mail.ReceiverId != user.Id)
					{
						return Reply.Fail("Mail.NotFound");
					}
					mail.IsViewed = true;
					mail.IsDeleted |= code == RequestCode.DeleteMail;
					Push(user.Id, mail);
					return Reply.Ok(0);
				case RequestCode.SendMail:
					return SendMail(user, repo.UserRepo.GetById(number(0)), text(1), text(2), (MailType)number(3), number(4));
				case RequestCode.ResponseToAllianceInvitation:
					return ResponseToAllianceInvitation(user, number(0), Convert.ToBoolean(arg(1)));
				default:
					return null;
			}
		}

		Reply BuyCard(User user, Card card)
		{
			if (!new Verification(repo).IsCanBuyCard(user, card))
			{
				return Reply.Fail("Cards.NotEnoughImperials");
			}
			user.Imperials -= card.CostImp;
			Push(user.Id, user);
			Push(user.Id, repo.UserCardRepo.sGiveCard(user.Id, card.Id, 1));
			return Reply.Ok(0);
		}

		/// <summary>
		/// Takes one of the user's cards, or null if the user has none of them.
		/// </summary>
		Card TakeCard(User user, int cardId)
		{
			var userCard = repo.UserCardRepo.GetUserUserCard(user.Id, cardId);
			if (userCard == null || userCard.Quantity < 1)
			{
				return null;
			}
			userCard.Quantity--;
			Push(user.Id, userCard);
			return repo.CardRepo.GetById(cardId);
		}

		/// <summary>
		/// A card used from the shop: resources and imperials are added, ships join the station's ships, a bonus
		/// becomes a user bonus, each within Calculator's card checks.
		/// </summary>
		Reply ApplyCard(User user, int cardId)
		{
			var card = repo.CardRepo.GetById(cardId);
			var message = string.Empty;
			if (card == null || card.Type == CardType.Booster || card.Type == CardType.SpaceStationProtection || card.Type == CardType.PirateProtection)
			{
				return Reply.Fail("Cards.CantUseCardHere");
			}
			if ((card.Type == CardType.Ship && !Calculator.IsCanUseShipCard(repo, user.Id, card, ref message))
				|| (card.Type == CardType.Bonus && !Calculator.IsCanUserBonusCard(repo, user.Id, card.BonusId.Value, ref message)))
			{
				return Reply.Fail(message);
			}
			if (TakeCard(user, cardId) == null)
			{
				return Reply.Fail("Cards.NoCard");
			}
			switch (card.Type)
			{
				case CardType.Ship:
					var shipType = Calculator.GetCardShipType(card);
					var ship = repo.ShipRepo.GetUserShipNotInFleetByType(user.Id, null, shipType).FirstOrDefault(x => !x.IsUnderConstruction)
						?? new Ship { Id = NextId<Ship>(), UserId = user.Id, Type = shipType, ConstructionStartDate = DateTime.Now, ConstructionEndDate = DateTime.Now };
					ship.Quantity += card.Quantity;
					Push(user.Id, repo.ShipRepo.AddOrUpdate(ship));
					return Reply.Ok(0);
				case CardType.Bonus:
					var bonus = repo.BonusRepo.GetById(card.BonusId.Value);
					var userBonus = repo.UserBonusRepo.CreateOrAddUserBonus(user.Id, bonus,
						repo.UserBonusRepo.GetUserBonuses(user.Id, bonus.Id).FirstOrDefault(x => x.ExpirationDate == null), bonus.Value);
					if (userBonus.Id == 0)
					{
						userBonus.Id = NextId<UserBonus>();
					}
					Push(user.Id, repo.UserBonusRepo.AddOrUpdate(userBonus));
					return Reply.Ok(0);
				case CardType.DarkMatter:
					user.DarkMatter += card.Quantity;
					break;
				case CardType.Silver:
					user.Silver += card.Quantity;
					break;
				case CardType.Alloys:
					user.Alloys += card.Quantity;
					break;
				case CardType.Electronics:
					user.Electronics += card.Quantity;
					break;
				case CardType.Helium:
					user.Helium += card.Quantity;
					break;
				case CardType.Imperials:
					user.Imperials += card.Quantity;
					break;
			}
			Push(user.Id, user);
			return Reply.Ok(0);
		}

		Reply AddProtectionEndDate(User user, int cardId, bool isPirate)
		{
			var card = repo.CardRepo.GetById(cardId);
			if (card == null || card.Type != (isPirate ? CardType.PirateProtection : CardType.SpaceStationProtection))
			{
				return Reply.Fail("Cards.CantUseCardHere");
			}
			if (TakeCard(user, cardId) == null)
			{
				return Reply.Fail("Cards.NoCard");
			}
			var from = isPirate ? user.PirateProtectionEndDate : user.ProtectionEndDate;
			var end = (from > DateTime.Now ? from : DateTime.Now).AddHours(card.Quantity);
			if (isPirate)
			{
				user.PirateProtectionEndDate = end;
			}
			else
			{
				user.ProtectionEndDate = end;
			}
			Push(user.Id, user);
			return Reply.Ok(false);
		}

		/// <summary>
		/// A booster card shortens the time of the task the request names by the card's quantity in seconds:
		/// an end date moves closer (never before now), a flight moves on as far as it would fly in that time.
		/// Answers whether the task's time is over.
		/// </summary>
		Reply Boost(RequestCode code, User user, int cardId, int targetId)
		{
			var card = repo.CardRepo.GetById(cardId);
			if (card == null || card.Type != CardType.Booster)
			{
				return Reply.Fail("Cards.CantUseCardHere");
			}
			var seconds = card.Quantity;
			Func<DateTime, DateTime> shorten = end => end.AddSeconds(-seconds) > DateTime.Now ? end.AddSeconds(-seconds) : DateTime.Now;
			object target;
			switch (code)
			{
				case RequestCode.BoostTechnologyResearch:
					target = repo.UserResearchedTechnologyRepo.GetUserResearchingTechnology(user.Id);
					break;
				case RequestCode.BoostModuleConstruction:
					target = repo.ModuleRepo.GetUserModuleUnderConstruction(user.Id);
					break;
				case RequestCode.BoostShipConstruction:
					target = repo.ShipRepo.GetUserShipUnderConstruction(user.Id);
					break;
				case RequestCode.BoostFleetFlying:
					var fleet = repo.FleetRepo.GetById(targetId);
					target = fleet != null && fleet.UserId == user.Id && fleet.DestCoordX != null ? fleet : null;
					break;
				case RequestCode.BoostUserBaseFlying:
					target = user.DestCoordX != null ? user : null;
					break;
				case RequestCode.BoostHelpToUser:
					var help = repo.UserHelpRepo.GetById(targetId);
					target = help != null && (help.FromUserId == user.Id || help.ToUserId == user.Id) ? help : null;
					break;
				default:
					var crafting = repo.UserCraftItemRepo.GetById(targetId);
					target = crafting != null && crafting.UserId == user.Id && crafting.UnderConstructionQuantity > 0 ? crafting : null;
					break;
			}
			if (target == null)
			{
				return Reply.Fail("Cards.NothingToBoost");
			}
			if (TakeCard(user, cardId) == null)
			{
				return Reply.Fail("Cards.NoCard");
			}

			bool isOver;
			if (target is UserResearchedTechnology urt)
			{
				urt.ResearchEndDate = shorten(urt.ResearchEndDate);
				isOver = urt.ResearchEndDate <= DateTime.Now;
				PushToAll(urt);
			}
			else if (target is Module module)
			{
				module.ConstructionEndDate = shorten(module.ConstructionEndDate);
				isOver = module.ConstructionEndDate <= DateTime.Now;
				PushToAll(module);
			}
			else if (target is Ship ship)
			{
				ship.ConstructionEndDate = shorten(ship.ConstructionEndDate);
				isOver = ship.ConstructionEndDate <= DateTime.Now;
				Push(user.Id, ship);
			}
			else if (target is Fleet fleet)
			{
				// A fleet following another flies towards where that fleet is, as the client draws it.
				var followed = fleet.FollowFleetId == null ? null : repo.FleetRepo.GetById(fleet.FollowFleetId.Value);
				float x = fleet.CoordX, y = fleet.CoordY;
				isOver = Calculator.CalcSpaceObjectNewCoords(seconds, fleet.Speed, ref x, ref y,
					followed == null ? fleet.DestCoordX : followed.CoordX, followed == null ? fleet.DestCoordY : followed.CoordY);
				fleet.CoordX = x;
				fleet.CoordY = y;
				Push(user.Id, fleet);
			}
			else if (target is User)
			{
				// The station's speed as the client's card window reckons it.
				float x = user.CoordX, y = user.CoordY;
				isOver = Calculator.CalcSpaceObjectNewCoords(seconds, user.Helium <= 0 ? SharedConstants.SpaceStationSpeedWhenOutOfHelium : SharedConstants.SpaceStationSpeed,
					ref x, ref y, user.DestCoordX, user.DestCoordY);
				user.CoordX = x;
				user.CoordY = y;
				Push(user.Id, user);
			}
			else if (target is UserHelp help)
			{
				help.ArrivalDate = shorten(help.ArrivalDate);
				isOver = help.ArrivalDate <= DateTime.Now;
				Push(help.FromUserId, help);
				Push(help.ToUserId, help);
			}
			else
			{
				var crafting = (UserCraftItem)target;
				crafting.ConstructionEndDate = shorten(crafting.ConstructionEndDate).AddMilliseconds(-1);
				Push(user.Id, crafting);
				FinishCraftings();
				isOver = crafting.UnderConstructionQuantity == 0;
			}
			return Reply.Ok(isOver);
		}

		/// <summary>
		/// The store's payment is not checked here: the store stand-in answers unpaid, so only a test sends this.
		/// The shop item's cards are given (an imperials card as imperials) and a purchase report is mailed.
		/// </summary>
		Reply ApplyShopItem(User user, ShopItem shopItem)
		{
			if (shopItem == null)
			{
				return Reply.Fail("Common.ServerError");
			}
			long imperials = 0;
			foreach (var card in new[] { shopItem.Card1Id, shopItem.Card2Id, shopItem.Card3Id, shopItem.Card4Id }.Where(x => x != null).Select(x => repo.CardRepo.GetById(x.Value)))
			{
				if (card.Type == CardType.Imperials)
				{
					imperials += card.Quantity;
				}
				else
				{
					Push(user.Id, repo.UserCardRepo.sGiveCard(user.Id, card.Id, 1));
				}
			}
			user.Imperials += imperials;
			Push(user.Id, user);
			Deliver(new Mail { SenderType = MailSenderType.TheEmpire, SubjectType = MailSubjectType.BuyImperials, ReceiverId = user.Id,
				Topic = "Mail.BuyImperialsReportTopic", Content = imperials.ToString() });
			return Reply.Ok(0);
		}

		/// <summary>
		/// A package bought for imperials (Calculator.CardsInPackageCost), while it is on sale (its station levels,
		/// Calculator.IsPackageNowInNotPausePeriod) and under its monthly limit (CalcUserPurchasesCountInThisMonth), as
		/// PackagesWindow offers it: its cards are given and a purchase report is mailed.
		/// </summary>
		Reply BuyPackage(User user, Package package)
		{
			float period;
			var level = package == null ? 0 : repo.ModuleRepo.GetUserSpaceStationLevel(user.Id);
			var purchase = package == null ? null : repo.UserPackagePurchaseRepo.GetUserPackagePurchase(user.Id, package.Id);
			if (package == null || level < package.MinSpaceStationLevel || (package.MaxSpaceStationLevel.HasValue && level > package.MaxSpaceStationLevel.Value)
				|| !Calculator.IsPackageNowInNotPausePeriod(package, out period)
				|| (package.MaxPurchasesPerMonth.HasValue && Calculator.CalcUserPurchasesCountInThisMonth(purchase) >= package.MaxPurchasesPerMonth.Value))
			{
				return Reply.Fail("Shop.PackageNotOnSale");
			}
			if (user.Imperials < Calculator.CardsInPackageCost(package))
			{
				return Reply.Fail("Cards.NotEnoughImperials");
			}
			user.Imperials -= Calculator.CardsInPackageCost(package);
			Push(user.Id, user);
			foreach (var item in repo.PackageItemRepo.GetPackageItems(package.Id))
			{
				Push(user.Id, repo.UserCardRepo.sGiveCard(user.Id, item.CardId, item.Quantity));
			}
			var count = Calculator.CalcUserPurchasesCountInThisMonth(purchase);
			purchase = purchase ?? repo.UserPackagePurchaseRepo.AddOrUpdate(new UserPackagePurchase { Id = NextId<UserPackagePurchase>(), UserId = user.Id, PackageId = package.Id });
			purchase.PackagePurchasesCountPerMonth = count + 1;
			purchase.LastPurchaseDateTime = DateTime.Now;
			Push(user.Id, purchase);
			Deliver(new Mail { SenderType = MailSenderType.TheEmpire, SubjectType = MailSubjectType.PackagePurchase, ReceiverId = user.Id,
				Topic = "Mail.PackagePurchaseTopic", Content = package.Id.ToString() });
			return Reply.Ok(true);
		}

		/// <summary>
		/// Takes the recipe's items times the multiplier and queues the item, within Verification.CanCraft.
		/// </summary>
		Reply Craft(User user, CraftItem craftItem, int multiplier)
		{
			string message;
			if (craftItem == null || multiplier < 1)
			{
				return Reply.Fail("Craft.CantCraft");
			}
			if (!new Verification(repo).CanCraft(repo, user, craftItem, multiplier, out message))
			{
				return Reply.Fail(message);
			}
			var userCraftItems = repo.UserCraftItemRepo.GetByUserId(user.Id).ToList();
			foreach (var receipt in repo.CraftItemReceiptRepo.GetByCraftItem(craftItem.Id))
			{
				PushRow(user.Id, repo.UserCraftItemRepo.sTakeReqItemFromUser(repo.CraftItemRepo.GetById(receipt.ReqCraftItemId), receipt.Quantity * multiplier, user, userCraftItems));
			}
			var crafting = repo.UserCraftItemRepo.GetByUserIdAndCraftItem(user.Id, craftItem.Id)
				?? new UserCraftItem { Id = NextId<UserCraftItem>(), UserId = user.Id, CraftItemId = craftItem.Id };
			crafting.UnderConstructionQuantity = craftItem.ResultIterationCount * multiplier;
			crafting.ConstructionEndDate = DateTime.Now.AddSeconds(craftItem.CraftTimeSec * multiplier);
			Push(user.Id, repo.UserCraftItemRepo.AddOrUpdate(crafting));
			return Reply.Ok(true);
		}

		/// <summary>
		/// Gives their owners the items of the craftings whose time is over; answers whether there were any.
		/// </summary>
		bool FinishCraftings()
		{
			var finished = repo.UserCraftItemRepo.GetCompletedCraftings().ToList();
			foreach (var crafting in finished)
			{
				var user = repo.UserRepo.GetById(crafting.UserId);
				var quantity = crafting.UnderConstructionQuantity;
				crafting.UnderConstructionQuantity = 0;
				PushRow(user.Id, repo.UserCraftItemRepo.sGiveItemForUser(repo.CraftItemRepo.GetById(crafting.CraftItemId), quantity, user, crafting));
				Push(user.Id, crafting);
			}
			return finished.Count > 0;
		}

		/// <summary>
		/// Pushes a row whose type is known only at run time (what the repositories' item methods return).
		/// </summary>
		void PushRow(int userId, object row)
		{
			var rows = Array.CreateInstance(row.GetType(), 1);
			rows.SetValue(row, 0);
			GetType().GetMethod("Push", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.MakeGenericMethod(row.GetType()).Invoke(this, new object[] { userId, rows });
		}

		/// <summary>
		/// With an e-mail: stores it unconfirmed with a new code, printed in the log (the stand-in sends no mail).
		/// With a code: confirms the e-mail if the code matches.
		/// </summary>
		Reply SetEmail(User user, string email, string code)
		{
			if (!string.IsNullOrEmpty(email))
			{
				var owner = repo.UserRepo.GetByEmail(email);
				if (owner != null && owner.Id != user.Id)
				{
					return Reply.Fail("Guide.EmailIsTaken");
				}
				user.Email = email;
				user.IsEmailApproved = false;
				user.RestoreCode = random.Next(100000, 1000000).ToString();
				Log(string.Format("E-mail code for {0} <{1}>: {2}", user.Name, user.Email, user.RestoreCode));
			}
			else if (!string.IsNullOrEmpty(code) && code == user.RestoreCode)
			{
				user.IsEmailApproved = true;
				user.RestoreCode = null;
			}
			else
			{
				return Reply.Fail("Guide.WrongCode");
			}
			// The owner's copy tells only whether a code waits (ReferralInfoWindow asks for it then), not the code.
			var copy = PublicCopy(user, false);
			copy.RestoreCode = user.RestoreCode == null ? null : "-";
			Send(user.Id, EventCode.UserObjectChanged, new Dictionary<byte, object> { { 0, typeof(User).Name }, { 1, Utils.Serialize(new List<User> { copy }) } });
			return Reply.Ok(true);
		}

		Reply SendInviteToReferral(User user, string email)
		{
			if (string.IsNullOrEmpty(email) || repo.UserReferralsRepo.GetByEmail(email) != null || repo.UserRepo.GetByEmail(email) != null)
			{
				return Reply.Fail("Guide.CantInvite");
			}
			var referral = new UserReferrals { Id = NextId<UserReferrals>(), UserId = user.Id, Email = email };
			repo.UserReferralsRepo.AddOrUpdate(referral);
			Log(string.Format("Invitation for <{0}> from {1}", email, user.Name));
			Push(user.Id, referral);
			return Reply.Ok(true);
		}

		/// <summary>
		/// The referrer is named by e-mail or by name, once.
		/// </summary>
		Reply SetAffiliate(User user, string emailOrName)
		{
			var affiliate = repo.UserRepo.GetByEmail(emailOrName) ?? repo.UserRepo.GetByName(emailOrName);
			if (affiliate == null || affiliate.Id == user.Id || user.AffiliateUserId != null)
			{
				return Reply.Fail("Guide.AffiliateNotFound");
			}
			user.AffiliateUserId = affiliate.Id;
			Push(user.Id, user);
			Push(affiliate.Id, user);
			return Reply.Ok(true);
		}

		/// <summary>
		/// A player's mail, or an invitation to the sender's alliance (its content is the alliance's name).
		/// </summary>
		Reply SendMail(User user, User receiver, string topic, string content, MailType type, int allianceId)
		{
			if (!new Verification(repo).CanSendMail(user, receiver, topic, content, type)
				|| (type == MailType.AllianceJoinOffer && (user.AllianceId != allianceId || receiver.AllianceId != null)))
			{
				return Reply.Fail("Mail.CantSendMail");
			}
			Deliver(new Mail
			{
				Type = type,
				SenderType = MailSenderType.SpaceStationOwner,
				SenderId = user.Id,
				SenderName = user.Name,
				ReceiverId = receiver.Id,
				AllianceId = type == MailType.AllianceJoinOffer ? (int?)allianceId : null,
				Topic = topic,
				Content = type == MailType.AllianceJoinOffer ? repo.AllianceRepo.GetById(allianceId).Name : content
			});
			return Reply.Ok(0);
		}

		/// <summary>
		/// Stores a mail and pushes it to its receiver.
		/// </summary>
		void Deliver(Mail mail)
		{
			mail.Id = NextId<Mail>();
			mail.SendDate = DateTime.Now;
			repo.MailRepo.AddOrUpdate(mail);
			Push(mail.ReceiverId, mail);
		}

		/// <summary>
		/// Accepting joins the alliance if the player may join one (Verification.CanJoinAlliance) and it has room
		/// (Calculator.CalcMaxNumberOfMembers with its leader's bonuses, as UserInfo reckons it): the player gets a
		/// welcome, the members a new-member mail. Declining tells the inviter. Answers false only for a full alliance.
		/// </summary>
		Reply ResponseToAllianceInvitation(User user, int allianceId, bool isAccepted)
		{
			var mail = repo.MailRepo.GetUserAllianceInvitationMail(user.Id, allianceId);
			var alliance = repo.AllianceRepo.GetById(allianceId);
			if (mail == null || alliance == null || user.AllianceId != null)
			{
				return Reply.Fail("Mail.NotFound");
			}
			mail.IsViewed = true;
			if (!isAccepted)
			{
				mail.IsDeleted = true;
				Push(user.Id, mail);
				if (mail.SenderId != null)
				{
					Deliver(new Mail { SenderType = MailSenderType.SpaceStationOwner, SubjectType = MailSubjectType.InvitationRejected, SenderId = user.Id,
						SenderName = user.Name, ReceiverId = mail.SenderId.Value, Topic = "Alliance.InvitationRejectedTopic", Content = user.Name });
				}
				return Reply.Ok(true);
			}

			if (!new Verification(repo).CanJoinAlliance(user))
			{
				return Reply.Fail("Alliances.CantJoin");
			}
			var members = repo.UserRepo.GetUsersInAlliance(allianceId).ToList();
			var leader = repo.UserRepo.GetAllianceLeaderUser(allianceId);
			var leaderBonuses = leader == null ? new List<UserBonus>()
				: repo.UserBonusRepo.GetUserUserBonusesByType(leader.Id, BonusType.IncreaseNumOfMembersInAlliance).ToList();
			if (members.Count >= alliance.CalcMaxNumberOfMembers(leaderBonuses))
			{
				Push(user.Id, mail);
				return Reply.Ok(false);
			}
			mail.IsAllianceOfferAccepted = true;
			Push(user.Id, mail);
			// The member's permanent bonuses change with the alliance's type.
			SetAlliance(user, allianceId, false);
			Push(user.Id, alliance);
			Push(user.Id, members.ToArray());
			Deliver(new Mail { SenderType = MailSenderType.SpaceStationOwner, SubjectType = MailSubjectType.WelcomeToAlliance, SenderName = alliance.Name,
				ReceiverId = user.Id, AllianceId = allianceId, Topic = "Alliances.WelcomeToAllianceTopic", Content = "Alliances.WelcomeToAllianceContent" });
			foreach (var member in members)
			{
				Push(member.Id, user);
				Deliver(new Mail { SenderType = MailSenderType.SpaceStationOwner, SubjectType = MailSubjectType.NewMember, SenderName = alliance.Name,
					ReceiverId = member.Id, AllianceId = allianceId, Topic = "Alliances.NewMemberTopic", Content = user.Name });
			}
			return Reply.Ok(true);
		}

		/// <summary>
		/// A commander's profile: the public user row, place in the honours, ships, modules, bonuses and the alliances
		/// that invited them.
		/// </summary>
		Reply GetUserInfo(int userId)
		{
			var user = repo.UserRepo.GetById(userId);
			if (user == null)
			{
				return Reply.Fail("Common.ServerError");
			}
			return Reply.Ok(new UserInfoResult
			{
				User = PublicCopy(user, true),
				PositionInRating = GetHonoursItems().First(x => !x.IsAlliance && x.Id == userId).Position,
				InvitedToAllianceIds = repo.MailRepo.GetUserAllianceInvitationMails(userId).Select(x => x.AllianceId.Value).Distinct().ToList(),
				Ships = repo.ShipRepo.GetUserShips(userId).ToList(),
				Modules = repo.ModuleRepo.GetUserModules(userId).ToList(),
				UserBonuses = repo.UserBonusRepo.GetUserUserBonuses(userId).ToList()
			});
		}

		/// <summary>
		/// The commanders by Calculator's rating (modules, technologies, ships, PVE and PVP), then the alliances by
		/// Calculator.CalcRatingPts over their members' stored overall rating.
		/// </summary>
		List<HonoursItemResult> GetHonoursItems()
		{
			var urts = repo.UserResearchedTechnologyRepo.GetAll().ToList();
			var moduleComponents = repo.ModuleComponentsRepo.GetAll().ToDictionary(x => x.Type);
			var shipComponents = repo.ShipComponentsRepo.GetAll().ToDictionary(x => x.Type);
			var techs = repo.TechnologyRepo.GetAll().ToDictionary(x => x.Id);
			var users = repo.UserRepo.GetActiveUsers().ToList();
			var commanders = users.Select(x =>
			{
				var urtByTech = urts.Where(u => u.UserId == x.Id).ToLookup(u => u.TechnologyId);
				var bonuses = repo.UserBonusRepo.GetUserUserBonusesByType(x.Id, BonusType.IncreaseAddedRatingPts).ToList();
				var ships = repo.ShipRepo.GetUserShips(x.Id).Where(s => !s.IsUnderConstruction).ToList();
				var modules = repo.ModuleRepo.GetUserModules(x.Id).Where(m => !m.IsUnderConstruction).ToList();
				var item = new HonoursItemResult
				{
					Id = x.Id,
					Name = x.Name,
					IsOverall = true,
					UserStationLevel = repo.ModuleRepo.GetUserSpaceStationLevel(x.Id),
					ModuleRating = Calculator.CalcUserModuleRating(x, modules, urtByTech, moduleComponents, bonuses),
					TechRating = Calculator.CalcUserTechRating(x, urtByTech, techs, bonuses),
					ShipRating = Calculator.CalcUserShipRating(x, urtByTech, ships, techs, shipComponents, bonuses),
					LastWeekRating = x.RatingLastWeek,
					PVERating = x.RatingPVE,
					PVPRating = x.RatingPVP
				};
				item.CurrentRating = Calculator.CalcUserRating(x, item.ModuleRating, item.TechRating, item.ShipRating);
				return item;
			}).OrderByDescending(x => x.CurrentRating).ThenBy(x => x.Id).ToList();

			Func<BonusType, List<UserBonus>> bonusesOf = type => repo.UserBonusRepo.GetUsersUserBonusesByType(type).ToList();
			var alliances = repo.AllianceRepo.GetAll().Select(x => new HonoursItemResult
			{
				Id = x.Id,
				Name = x.Name,
				IsAlliance = true,
				IsOverall = true,
				CurrentRating = x.CalcRatingPts(users, bonusesOf(BonusType.AddRatingPtsToAnarchyAlliances), bonusesOf(BonusType.AddRatingPtsToDemocraticAlliances),
					bonusesOf(BonusType.AddRatingPtsToClosedAlliances), bonusesOf(BonusType.AddRatingPtsToDictatorshipAlliances)),
				LastWeekRating = x.RatingLastWeek
			}).OrderByDescending(x => x.CurrentRating).ThenBy(x => x.Id).ToList();

			for (int i = 0; i < commanders.Count; i++)
			{
				commanders[i].Position = i + 1;
			}
			for (int i = 0; i < alliances.Count; i++)
			{
				alliances[i].Position = i + 1;
			}
			return commanders.Concat(alliances).ToList();
		}
	}
}
