/*
 * Drives the alliance screen. If the signed-in user belongs to an alliance, it shows that
 * alliance's members, statistics, bonuses and the oldest pending commander poll. Otherwise it
 * shows the join and create requirement checklists and a table of alliances the user may join.
 * OnEnable builds the screen from IUMobileApp.User, and Update rebuilds parts of it when the
 * change checkers registered in Awake report updates to users, modules, researched technologies or
 * polls. Server data comes from PhotonClient requests whose callbacks fill the rows.
 * selectedAllianceId links the alliance table, the statistics panel and the join button.
 */
using Entities;
using Entities.RequestResults;
using SharedLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Screen controller whose serialized references to panels, prefabs, labels and buttons are wired
/// in the Unity inspector; Awake reads several of them immediately, so they must all be assigned.
/// </summary>
public class Alliances : MonoBehaviour {
	public UserInfo userInfo;
	public CreateAlliance createAlliance;

	public GameObject allianceMembers;
	public GameObject alliancesTable;
	public GameObject allianceRequirements;
	public GameObject joinRequirements;
	public GameObject createRequirements;
	public GameObject membersContent;
	public GameObject alliancesContent;
	public GameObject bonusesRows;
	public GameObject poll;
	public GameObject requestErrorImg;
	public GameObject alliancesLoading;

	public AllianceMemberItem allianceMemberItemPrefab;
	public AllianceItem allianceItemPrefab;
	public AllianceRequirementItem allianceRequirementItemPrefab;

	public Text joinRequirementsHeaderTxt;
	public Text createRequirementsHeaderTxt;

	public Text alliancesTitleTxt;
	public Text alliancesHeaderTxt;
	public Text typeHeaderTxt;
	public Text languageHeaderTxt;
	public Text allianceOverallRatingHeaderTxt;
	public Image allianceLanguageImg;

	public Text membersTitleTxt;
	public Text commanderHeaderTxt;
	public Text commanderOverallRatingHeaderTxt;
	public Text commanderKickTxt;
	public Text bonusesHeaderTxt;
	public Text statisticsHeaderTxt;
	public Text allianceTypeTxt;
	public Text starSystemsTxt;
	public Text starSystemsValTxt;
	public Text statsOverallRatingTxt;
	public Text statsOverallRatingValTxt;
	public Text positionInRatingTxt;
	public Text positionInRatingValTxt;
	public Text membersNumTxt;
	public Text membersNumValTxt;
	public Text pollHeaderTxt;
	public Text pollTxt;

	public Button applicantCommanderNameBtn;
	public Button yesBtn;
	public Button noBtn;

	public Button createAllianceBtn;
	public Button joinAllianceBtn;
	public Button leaveAllianceBtn;

	/// <summary>
	/// One checker is registered for both Module and UserResearchedTechnology, so a change to
	/// either triggers a single requirements refresh in Update.
	/// </summary>
	ChangeChecker changeCheckerModuleAndURT = new ChangeChecker();
	ChangeChecker changeCheckerPollAndUserPoll = new ChangeChecker();
	ChangeChecker changeCheckerUser= new ChangeChecker();

	/// <summary>
	/// Label components cached by Awake from the create, join and leave buttons, the applicant
	/// button and the alliance item prefab.
	/// </summary>
	Text createAllianceBtnTxt;
	Text createAllianceBtnImpTxt;
	Text joinAllianceBtnTxt;
	Text joinAllianceBtnImpTxt;
	Text leaveAllianceBtnTxt;
	Text leaveAllianceBtnImpTxt;
	Text applicantCommanderNameTxt;
	Text infoBtnTxt;

	/// <summary>
	/// Requirement rows are used by fixed index: 0 and 1 are the join requirements and 2 and 3 are
	/// the create requirements, so at least four rows must exist under allianceRequirements.
	/// </summary>
	AllianceRequirementItem[] allianceRequirementItems;
	BonusItem[] allianceBonusItems;
	int selectedAllianceId; // 0 == not selected
	/// <summary>
	/// Alliances from the last successful GetAvailableAlliances reply, sorted by RatingLastWeek
	/// from highest to lowest, or empty after a failed request.
	/// </summary>
	List<Alliance> availableAlliances;
	/// <summary>
	/// Id of the candidate in the displayed poll; while it is 0, OnApplicationCommanderBtnClick
	/// does nothing.
	/// </summary>
	int candidateUserId;

	/// <summary>
	/// Registers the change listeners and caches child components; it runs before OnEnable, which
	/// depends on these caches.
	/// </summary>
	void Awake() {
		ChangeNotifier.AddListener(changeCheckerModuleAndURT, typeof(Module));
		ChangeNotifier.AddListener(changeCheckerModuleAndURT, typeof(UserResearchedTechnology));
		ChangeNotifier.AddListener(changeCheckerPollAndUserPoll, typeof(Poll));
		ChangeNotifier.AddListener(changeCheckerPollAndUserPoll, typeof(UserPoll));
		ChangeNotifier.AddListener(changeCheckerUser, typeof(User));

		applicantCommanderNameTxt = applicantCommanderNameBtn.GetComponentInChildren<Text>();
		// Passing true also collects rows under inactive objects, because the requirement blocks
		// may be hidden when this runs.
		allianceRequirementItems = allianceRequirements.GetComponentsInChildren<AllianceRequirementItem>(true);
		allianceBonusItems = bonusesRows.GetComponentsInChildren<BonusItem>();
		// Index 0 is the button caption and index 1 is its cost label, so each of these buttons
		// needs at least two Text children in that order.
		createAllianceBtnTxt = createAllianceBtn.GetComponentsInChildren<Text>()[0];
		createAllianceBtnImpTxt = createAllianceBtn.GetComponentsInChildren<Text>()[1];
		joinAllianceBtnTxt = joinAllianceBtn.GetComponentsInChildren<Text>()[0];
		joinAllianceBtnImpTxt = joinAllianceBtn.GetComponentsInChildren<Text>()[1];
		leaveAllianceBtnTxt = leaveAllianceBtn.GetComponentsInChildren<Text>()[0];
		leaveAllianceBtnImpTxt = leaveAllianceBtn.GetComponentsInChildren<Text>()[1];
		// Taken from the prefab asset itself, not from the rows instantiated later.
		infoBtnTxt = allianceItemPrefab.infoBtn.GetComponentInChildren<Text>();

		selectedAllianceId = 0;
	}

	/// <summary>
	/// Rebuilds the whole screen; Update and LeaveAllianceCallback also call it to refresh after
	/// membership may have changed. Both tables start hidden and are shown again by the request
	/// callbacks.
	/// </summary>
	void OnEnable() {
		alliancesTable.gameObject.SetActive(false);
		allianceMembers.gameObject.SetActive(false);

		// Non-member: the poll and applicant button are hidden, the not-a-member notice is shown
		// in red, and voting is disabled.
		if (IUMobileApp.User.AllianceId == null) {
			applicantCommanderNameBtn.gameObject.SetActive(false);
			poll.gameObject.SetActive(false);

			pollTxt.color = Color.red;
			pollTxt.text = UnityUtils.Localize("Alliances.NotAMember");

			yesBtn.interactable = false;
			noBtn.interactable = false;

			PrintRequirements();
		} else {
			// Member: statistics and members load asynchronously through GetAllianceStatCallback.
			StartCoroutine(PrintAllianceInfo());
		}

		// This may start the available-alliances request, and it overrides the requirement-block
		// visibility that PrintRequirements just set.
		ActivateDeactivateBlocksAndBtns();

		InitUI();
		// Called with no result, so the statistics show red "-" placeholders until a callback
		// supplies data.
		PrintAllianceStatAndBonuses();
	}

	void Update() {
		if (changeCheckerUser.IsUpdated) {
			// A change to the user reruns the full setup, because alliance membership decides
			// which layout is shown.
			OnEnable();
		}

		if (changeCheckerModuleAndURT.IsUpdated) { // стройка здания или изучение технологии произошло
			ActivateDeactivateBlocksAndBtns();
			PrintRequirements();
		}

		if (changeCheckerPollAndUserPoll.IsUpdated) {
			PrintCurrentPoll();
		}

		// Re-evaluated every frame, so the leave button follows the Imperials balance: it is
		// enabled only for a member holding at least LeaveAllianceCostImp.
		if (IUMobileApp.User.AllianceId == null) {
			leaveAllianceBtn.interactable = false;
		} else {
			if (IUMobileApp.User.Imperials >= SharedConstants.LeaveAllianceCostImp) {
				leaveAllianceBtn.interactable = true;
			} else {
				leaveAllianceBtn.interactable = false;
			}
		}
	}

	/// <summary>
	/// Sets the static localized captions. The members title is updated only when GetUserAlliance
	/// returns an alliance; otherwise it keeps its previous text.
	/// </summary>
	void InitUI() {
		joinRequirementsHeaderTxt.text = UnityUtils.Localize("Alliances.JoinRequirements");
		createRequirementsHeaderTxt.text = UnityUtils.Localize("Alliances.CreateRequirements");

		alliancesTitleTxt.text = UnityUtils.Localize("Alliances.AvailableAlliances");
		alliancesHeaderTxt.text = UnityUtils.Localize("Common.Alliance");
		typeHeaderTxt.text = UnityUtils.Localize("Alliances.Type");
		languageHeaderTxt.text = UnityUtils.Localize("Alliances.Language");
		allianceOverallRatingHeaderTxt.text = UnityUtils.Localize("UserInfo.Rating");

		Alliance alliance = IUMobileApp.Repo.AllianceRepo.GetUserAlliance(IUMobileApp.User.Id);
		if (alliance != null) {
			membersTitleTxt.text = alliance.Name;
		}

		commanderHeaderTxt.text = UnityUtils.Localize("Honours.Commander");
		commanderOverallRatingHeaderTxt.text = UnityUtils.Localize("UserInfo.Rating");
		commanderKickTxt.text = UnityUtils.Localize("UserInfo.Kick");
		bonusesHeaderTxt.text = UnityUtils.Localize("Alliances.Bonuses");
		statisticsHeaderTxt.text = UnityUtils.Localize("Alliances.Statistics");
		starSystemsTxt.text = UnityUtils.Localize("Alliances.StarSystems");
		statsOverallRatingTxt.text = UnityUtils.Localize("UserInfo.Rating");
		positionInRatingTxt.text = UnityUtils.Localize("Alliances.PositionInRating");
		membersNumTxt.text = UnityUtils.Localize("Alliances.MembersNum");

		createAllianceBtnTxt.text = UnityUtils.Localize("Alliances.CreateAlliance");
		// The create cost is shown as a raw range from the anarchy cost to the dictatorship cost,
		// without NumToShortStr.
		createAllianceBtnImpTxt.text = SharedConstants.AnarchyAllianceCostImp + " - " +
									SharedConstants.DictatorshipAllianceCostImp;
		leaveAllianceBtnTxt.text = UnityUtils.Localize("Alliances.LeaveAlliance");
		leaveAllianceBtnImpTxt.text = UnityUtils.NumToShortStr(SharedConstants.LeaveAllianceCostImp);

		joinAllianceBtnTxt.text = UnityUtils.Localize("Alliances.JoinAlliance");
		joinAllianceBtnImpTxt.text = UnityUtils.NumToShortStr(SharedConstants.JoinAllianceCostImp);

		yesBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("Common.Yes");
		noBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("Common.No");
	}

	/// <summary>
	/// Each requirement row shows either a check mark (met) or its action button (unmet). A block
	/// is hidden only when both of its rows are met. Example: row 0 met and row 1 unmet leaves
	/// joinRequirements active through row 1's else branch; row 0 unmet sets it active, and the
	/// flag stays false so a met row 1 cannot hide it.
	/// </summary>
	void PrintRequirements() {
		Verification verification = new Verification(IUMobileApp.Repo);

		bool joinAllianceRowsDeactivated = false;

		allianceRequirementItems[0].requirementTxt.text = UnityUtils.Localize("Alliances.Requirement1");
		allianceRequirementItems[0].actionBtnTxt.text = UnityUtils.Localize("Alliances.Research");
		if (verification.IsUserResearchedAllianceTechToInitLevel(IUMobileApp.User)) {
			// The button's Image and Text components are disabled rather than the button object
			// being deactivated. Passing true to GetComponentInChildren finds them even when they
			// are already disabled.
			allianceRequirementItems[0].actionBtn.GetComponentInChildren<Image>(true).enabled = false;
			allianceRequirementItems[0].actionBtn.GetComponentInChildren<Text>(true).enabled = false;
			allianceRequirementItems[0].checkedImg.gameObject.SetActive(true);
			joinAllianceRowsDeactivated = true;
		} else {
			allianceRequirementItems[0].actionBtn.GetComponentInChildren<Image>(true).enabled = true;
			allianceRequirementItems[0].actionBtn.GetComponentInChildren<Text>(true).enabled = true;
			allianceRequirementItems[0].checkedImg.gameObject.SetActive(false);
			joinRequirements.gameObject.SetActive(true);
		}

		allianceRequirementItems[1].requirementTxt.text = UnityUtils.Localize("Alliances.Requirement2");
		allianceRequirementItems[1].actionBtnTxt.text = UnityUtils.Localize("Alliances.Construct");
		if (verification.IsUserConstructedEmbassyModule(IUMobileApp.User)) {
			allianceRequirementItems[1].actionBtn.GetComponentInChildren<Image>(true).enabled = false;
			allianceRequirementItems[1].actionBtn.GetComponentInChildren<Text>(true).enabled = false;
			allianceRequirementItems[1].checkedImg.gameObject.SetActive(true);
			if (joinAllianceRowsDeactivated) {
				joinRequirements.gameObject.SetActive(false);
			}
		} else {
			allianceRequirementItems[1].actionBtn.GetComponentInChildren<Image>(true).enabled = true;
			allianceRequirementItems[1].actionBtn.GetComponentInChildren<Text>(true).enabled = true;
			allianceRequirementItems[1].checkedImg.gameObject.SetActive(false);
			joinRequirements.gameObject.SetActive(true);
		}

		bool createAllianceRowsDeactivated = false;

		allianceRequirementItems[2].requirementTxt.text = UnityUtils.Localize("Alliances.Requirement3");
		allianceRequirementItems[2].actionBtnTxt.text = UnityUtils.Localize("Alliances.Research");
		// Creating an alliance needs the alliance technology at
		// SharedConstants.TechLevelForAllianceCreation, not just its initial level.
		if (verification.IsUserResearchedAllianceTechToNthLevel(IUMobileApp.User, SharedConstants.TechLevelForAllianceCreation)) {
			allianceRequirementItems[2].actionBtn.GetComponentInChildren<Image>(true).enabled = false;
			allianceRequirementItems[2].actionBtn.GetComponentInChildren<Text>(true).enabled = false;
			allianceRequirementItems[2].checkedImg.gameObject.SetActive(true);
			createAllianceRowsDeactivated = true;
		} else {
			allianceRequirementItems[2].actionBtn.GetComponentInChildren<Image>(true).enabled = true;
			allianceRequirementItems[2].actionBtn.GetComponentInChildren<Text>(true).enabled = true;
			allianceRequirementItems[2].checkedImg.gameObject.SetActive(false);
			createRequirements.gameObject.SetActive(true);
		}

		allianceRequirementItems[3].requirementTxt.text = UnityUtils.Localize("Alliances.Requirement4");
		allianceRequirementItems[3].actionBtnTxt.text = UnityUtils.Localize("Alliances.Construct");
		if (verification.IsUserConstructedCongressModule(IUMobileApp.User)) {
			allianceRequirementItems[3].actionBtn.GetComponentInChildren<Image>(true).enabled = false;
			allianceRequirementItems[3].actionBtn.GetComponentInChildren<Text>(true).enabled = false;
			allianceRequirementItems[3].checkedImg.gameObject.SetActive(true);
			if (createAllianceRowsDeactivated) {
				createRequirements.gameObject.SetActive(false);
			}
		} else {
			allianceRequirementItems[3].actionBtn.GetComponentInChildren<Image>(true).enabled = true;
			allianceRequirementItems[3].actionBtn.GetComponentInChildren<Text>(true).enabled = true;
			allianceRequirementItems[3].checkedImg.gameObject.SetActive(false);
			createRequirements.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the loading indicator and yields until the end of the frame before sending the
	/// request. AllianceId is checked again after the wait because the user may have changed in
	/// between.
	/// </summary>
	IEnumerator PrintAllianceInfo() {
		alliancesLoading.gameObject.SetActive(true);
		yield return new WaitForEndOfFrame();
		if (IUMobileApp.User.AllianceId != null) {
			PhotonClient.Instance.SendRequest<AllianceStatResult>(RequestCode.GetAllianceStat, GetAllianceStatCallback, IUMobileApp.User.AllianceId.Value);
		}
	}

	/// <summary>
	/// Member rows are always cleared first, so a repeated load does not duplicate them. On failure
	/// the member panel stays visible but empty, and the statistics fall back to placeholders.
	/// </summary>
	void GetAllianceStatCallback(bool isDispatched, string msg, AllianceStatResult allianceStatResult) {
		alliancesLoading.gameObject.SetActive(false);
		allianceMembers.gameObject.SetActive(true);
		membersContent.DeleteChildrenOnly();
		if (isDispatched) {
			PrintAllianceMembers(allianceStatResult);
			PrintAllianceStatAndBonuses(allianceStatResult);
			PrintCurrentPoll();
		} else {
			PrintAllianceStatAndBonuses();
		}
	}

	/// <summary>
	/// Kick buttons are shown only when the listed alliance is the user's own and the user is its
	/// founder.
	/// </summary>
	void PrintAllianceMembers(AllianceStatResult allianceStatResult = null) {
		AllianceMemberItem allianceMemberItem;
		bool canKickUsers = false;
		if (IUMobileApp.User.AllianceId != null &&
			IUMobileApp.User.AllianceId.Value == allianceStatResult.Alliance.Id &&
			IUMobileApp.User.IsAllianceFounder) 
		{
			canKickUsers = true;
		}
		foreach (var user in allianceStatResult.Users) {
			allianceMemberItem = membersContent.AddChild(allianceMemberItemPrefab);
			allianceMemberItem.id = user.Id;

			// This highlight is overwritten by the founder check below, which leaves founders
			// green and every other member white.
			if (user.Id == IUMobileApp.User.Id) {
				allianceMemberItem.memberNameTxt.color = UnityConstants.HeaderTxtColor;
			} else {
				allianceMemberItem.memberNameTxt.color = Color.white;
			}

			allianceMemberItem.memberNameTxt.text = user.Name;
			// The ContainsKey guard treats members missing from IsUserOnline as offline instead of
			// throwing.
			if (allianceStatResult.IsUserOnline.ContainsKey(user.Id) && allianceStatResult.IsUserOnline[user.Id]) {
				allianceMemberItem.memberNameTxt.text += " (online)";
			}

			// Help is enabled only when the current user has no current helps sent. The query does
			// not depend on the listed member, so every row gets the same state.
			IEnumerable<UserHelp> usHelps = IUMobileApp.Repo.UserHelpRepo.GetCurrentHelpsSendedFromUser(IUMobileApp.User.Id);
			allianceMemberItem.helpBtn.interactable = usHelps.Count() == 0;

			// Each iteration's foreach variable is captured separately, so each button opens the
			// help window for its own member.
			allianceMemberItem.helpBtn.onClick.SetListener(() => {
				int uId = user.Id;
				FindObjectOfType<MainCanvas>().allianceHelpWindow.ShowForCreate(uId, gameObject, false);
			});

			allianceMemberItem.kickBtn.gameObject.SetActive(canKickUsers);
			if (user.IsAllianceFounder) {
				allianceMemberItem.memberNameTxt.color = UnityConstants.GreenIconColor;
				allianceMemberItem.kickBtn.interactable = false;
			} else {
				allianceMemberItem.memberNameTxt.color = Color.white;				
				allianceMemberItem.kickBtn.interactable = true;
			}

			allianceMemberItem.overallRatingTxt.text = UnityUtils.NumToShortStr(user.RatingOverall);
			allianceMemberItem.infoBtnAction = OnAllianceMemberInfoBtnClick;
		}
	}

	/// <summary>
	/// With a null result, every statistic shows a red "-". With data, the member count turns red
	/// once full: 20 of 20 is shown as "20 (20)" in red, 19 of 20 in white.
	/// </summary>
	void PrintAllianceStatAndBonuses(AllianceStatResult allianceStatResult = null) {
		if (allianceStatResult == null) {
			allianceLanguageImg.gameObject.SetActive(false);
			allianceTypeTxt.text = string.Empty;

			starSystemsValTxt.color = Color.red;
			starSystemsValTxt.text = "-";

			statsOverallRatingValTxt.color = Color.red;
			statsOverallRatingValTxt.text = "-";

			positionInRatingValTxt.color = Color.red;
			positionInRatingValTxt.text = "-";

			membersNumValTxt.color = Color.red;
			membersNumValTxt.text = "-";
		} else {
			allianceLanguageImg.gameObject.SetActive(true);
			// The flag sprite path is built from the language value: a language X loads
			// "CommonImages/XLangFlag" from Resources.
			allianceLanguageImg.sprite = Resources.Load<Sprite>("CommonImages/" + allianceStatResult.Alliance.Language + "LangFlag");
			allianceTypeTxt.text = UnityUtils.Localize(Utils.GetLName(allianceStatResult.Alliance.Type));

			starSystemsValTxt.color = Color.white;
			starSystemsValTxt.text = UnityUtils.NumToShortStr(allianceStatResult.StarSystem);

			statsOverallRatingValTxt.color = Color.white;
			statsOverallRatingValTxt.text = UnityUtils.NumToShortStr(allianceStatResult.OverallRating);

			positionInRatingValTxt.color = Color.white;
			positionInRatingValTxt.text = UnityUtils.NumToShortStr(allianceStatResult.PositionInRating);

			if (allianceStatResult.MembersCurrent >= allianceStatResult.MembersMax) {
				membersNumValTxt.color = Color.red;
			} else {
				membersNumValTxt.color = Color.white;
			}
			membersNumValTxt.text = allianceStatResult.MembersCurrent + " (" + allianceStatResult.MembersMax + ")";
		}

		// Bonus rows are filled by position: row i gets Bonuses[i] with BonusValues[i], so
		// BonusValues must be at least as long as Bonuses. Example: three rows and two bonuses
		// leave the third row blank.
		int bonusIndex = 0;
		if (allianceBonusItems != null) {
			foreach (BonusItem allianceBonusItem in allianceBonusItems) {
				if (allianceBonusItem == null || allianceStatResult == null ||
					allianceStatResult.Bonuses == null || bonusIndex > allianceStatResult.Bonuses.Count - 1) {
					allianceBonusItem.descTxt.text = string.Empty;
				} else {
					allianceBonusItem.descTxt.text = UnityUtils.GetDescription(allianceStatResult.Bonuses[bonusIndex], 
						allianceStatResult.BonusValues[bonusIndex]);
				}

				bonusIndex++;
			}
		}
		// Reapplies the highlight to the selected alliance row, since the table may have been
		// rebuilt.
		SetSelectedAllianceRowColor(UnityConstants.HeaderTxtColor);
	}

	/// <summary>
	/// Shows the oldest poll by StartDate for the user's alliance. The candidate comes from the
	/// local UserRepo, and CandidateUserId must have a value.
	/// </summary>
	void PrintCurrentPoll() {
		if (IUMobileApp.User.AllianceId == null) {
			poll.gameObject.SetActive(false);
			return;
		}

		List<Poll> aPolls = IUMobileApp.Repo.PollRepo.GetAlliancePollsForUser(IUMobileApp.User.AllianceId.Value, IUMobileApp.User.Id)
											.OrderBy(x => x.StartDate).ToList();
		if (aPolls.Count > 0) {
			User candidateUser = IUMobileApp.Repo.UserRepo.GetById(aPolls[0].CandidateUserId.Value);
			this.applicantCommanderNameTxt.text = candidateUser.Name;
			candidateUserId = candidateUser.Id;
			poll.gameObject.SetActive(true);
			applicantCommanderNameBtn.gameObject.SetActive(true);
			yesBtn.interactable = true;
			noBtn.interactable = true;
		} else {
			poll.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same loading pattern as PrintAllianceInfo; the request is keyed by the user's id.
	/// </summary>
	IEnumerator PrintAvailableAlliances() {
		alliancesLoading.gameObject.SetActive(true);
		yield return new WaitForEndOfFrame();
		PhotonClient.Instance.SendRequest<List<Alliance>>(RequestCode.GetAvailableAlliances, GetAvailableAlliancesCallback, IUMobileApp.User.Id);
	}

	void GetAvailableAlliancesCallback(bool isDispatched, string msg, List<Alliance> availableAlliances) {
		alliancesLoading.gameObject.SetActive(false);
		allianceRequirements.gameObject.SetActive(true);
		alliancesTable.gameObject.SetActive(true);
		if (isDispatched) {
			// Sorted by RatingLastWeek from highest to lowest, so the first row is the top-rated
			// alliance.
			this.availableAlliances = availableAlliances.OrderByDescending(x => x.RatingLastWeek).ToList();
		} else {
			this.availableAlliances = new List<Alliance>();
		}

		// A selection kept from an earlier load gets its statistics fetched again.
		if (selectedAllianceId != 0) {
			StartCoroutine(PrintSelectedAllianceInfo());
		}

		alliancesContent.DeleteChildrenOnly();
		foreach (var alliance in this.availableAlliances) {
			// With nothing selected, the first (top-rated) alliance is selected. Because
			// selectedAllianceId then becomes non-zero, only one stats request is started in this
			// loop.
			if (selectedAllianceId == 0) {
				selectedAllianceId = alliance.Id;
				StartCoroutine(PrintSelectedAllianceInfo());
			}
			AllianceItem allianceItem = alliancesContent.AddChild(allianceItemPrefab);
			allianceItem.id = alliance.Id;
			allianceItem.allianceNameTxt.text = alliance.Name;
			allianceItem.typeTxt.text = UnityUtils.Localize(Utils.GetLName(alliance.Type));
			allianceItem.languageImg.sprite = Resources.Load<Sprite>("CommonImages/" + alliance.Language + "LangFlag");
			allianceItem.overallRatingTxt.text = UnityUtils.NumToShortStr(alliance.RatingLastWeek);
			allianceItem.infoBtnAction = OnAllianceInfoBtnClick;
			if (alliance.Id == selectedAllianceId) {
				SetAllianceItemTxtColors(allianceItem, UnityConstants.HeaderTxtColor);
			}
		}

		if (selectedAllianceId == 0) {
			joinAllianceBtn.interactable = false;
		} else {
			// The selection may no longer be in the refreshed list; in that case the code picks a
			// fallback or disables joining.
			Alliance alliance = this.availableAlliances.Find(x => x.Id == selectedAllianceId);
			if (alliance == null) {
				if (this.availableAlliances.Count > 1) {
					alliance = this.availableAlliances[0];
					selectedAllianceId = alliance.Id;
				} else {
					joinAllianceBtn.interactable = false;
				}
			} else {
				// Anarchy alliances are joined directly, so the button reads "join"; any other
				// type reads "apply".
				if (alliance.Type == AllianceType.Anarchy) {
					joinAllianceBtnTxt.text = UnityUtils.Localize("Alliances.JoinAlliance");
				} else {
					joinAllianceBtnTxt.text = UnityUtils.Localize("Alliances.ApplyToAlliance");
				}
			}

			joinAllianceBtn.interactable = true;
		}

		// Resets the statistics to placeholders. A stats request started above is sent only after
		// the frame ends, so its callback arrives later and replaces them.
		PrintAllianceStatAndBonuses();
	}

	/// <summary>
	/// Fetches statistics for selectedAllianceId as read when the request is sent after the frame
	/// wait, not when the coroutine starts.
	/// </summary>
	IEnumerator PrintSelectedAllianceInfo() {
		alliancesLoading.gameObject.SetActive(true);
		yield return new WaitForEndOfFrame();
		PhotonClient.Instance.SendRequest<AllianceStatResult>(RequestCode.GetAllianceStat, GetSelectedAllianceStatCallback, selectedAllianceId);
	}

	void GetSelectedAllianceStatCallback(bool isDispatched, string msg, AllianceStatResult allianceStatResult) {
		alliancesLoading.gameObject.SetActive(false);
		if (isDispatched) {
			PrintAllianceStatAndBonuses(allianceStatResult);
		} else {
			PrintAllianceStatAndBonuses();
		}
	}

	/// <summary>
	/// Hides both requirement blocks, then re-shows a block only for a non-member who fails its
	/// check. Users who can join get the join button and a fresh alliance table; others get the
	/// leave button.
	/// </summary>
	void ActivateDeactivateBlocksAndBtns() {
		Verification verification = new Verification(IUMobileApp.Repo);
		joinRequirements.gameObject.SetActive(false);
		if (verification.CanJoinAlliance(IUMobileApp.User)) {
			joinAllianceBtn.gameObject.SetActive(true);
			if (selectedAllianceId == 0) {
				joinAllianceBtn.interactable = false;
			} else {
				joinAllianceBtn.interactable = true;
			}

			leaveAllianceBtn.gameObject.SetActive(false);
			StartCoroutine(PrintAvailableAlliances());
		} else {
			alliancesTable.gameObject.SetActive(false);
			if (IUMobileApp.User.AllianceId == null) {
				joinRequirements.gameObject.SetActive(true);
			}
			joinAllianceBtn.gameObject.SetActive(false);
			leaveAllianceBtn.gameObject.SetActive(true);
		}

		createRequirements.gameObject.SetActive(false);
		// The create button is visible only to non-members; CanCreateAlliance decides whether it
		// can be clicked.
		createAllianceBtn.gameObject.SetActive(IUMobileApp.User.AllianceId == null);
		if (verification.CanCreateAlliance(IUMobileApp.User)) {
			createAllianceBtn.interactable = true;
		} else {
			if (IUMobileApp.User.AllianceId == null) {
				createRequirements.gameObject.SetActive(true);
			}
			createAllianceBtn.interactable = false;
		}

	}

	/// <summary>
	/// Searches inactive rows as well and recolours only the row whose id matches
	/// selectedAllianceId, if there is one.
	/// </summary>
	void SetSelectedAllianceRowColor(Color color) {
		AllianceItem[] allianceItems = alliancesContent.GetComponentsInChildren<AllianceItem>(true);
		AllianceItem allianceItem = allianceItems.FirstOrDefault(x => x.id == selectedAllianceId);
		if (allianceItem != null) {
			SetAllianceItemTxtColors(allianceItem, color);
		}
	}

	void SetAllianceItemTxtColors(AllianceItem allianceItem, Color color) {
		allianceItem.allianceNameTxt.color = color;
		allianceItem.typeTxt.color = color;
		allianceItem.overallRatingTxt.color = color;
	}

	public void OnCreateAllianceBtnClick() {
		createAlliance.Show(gameObject);
	}

	public void OnJoinAllianceBtnClick() {
		// Sends the currently selected alliance id; with 0 the join button is kept
		// non-interactable elsewhere.
		PhotonClient.Instance.SendRequest<int>(RequestCode.JoinAlliance, JoinAllianceCallback, selectedAllianceId);
	}

	void JoinAllianceCallback(bool isDispatched, string msg, int dummy) {
	}

	/// <summary>
	/// Asks for confirmation before spending Imperials; a successful leave reruns OnEnable to
	/// switch to the non-member layout.
	/// </summary>
	public void OnLeaveAllianceBtnClick() {
		FindObjectOfType<MainCanvas>().okNotificationDialog.Show(null, UnityUtils.Localize("Common.DoYouWantToSpendIMP"), () => {
			PhotonClient.Instance.SendRequest<int>(RequestCode.LeaveAlliance, LeaveAllianceCallback);
		}); 
	}

	void LeaveAllianceCallback(bool isDispatched, string msg, int dummy) {
		if (isDispatched) {
			OnEnable();
		}
	}

	/// <summary>
	/// Un-highlights the old row before changing the selection. The new row is highlighted when the
	/// stats callback calls PrintAllianceStatAndBonuses.
	/// </summary>
	void OnAllianceInfoBtnClick(AllianceItem allianceItem) {
		SetSelectedAllianceRowColor(Color.white);
		selectedAllianceId = allianceItem.id;
		this.joinAllianceBtn.interactable = true;
		PhotonClient.Instance.SendRequest<AllianceStatResult>(RequestCode.GetAllianceStat, GetAllianceStatForInfoCallback, allianceItem.id);
	}

	void GetAllianceStatForInfoCallback(bool isDispatched, string msg, AllianceStatResult allianceStatResult) {
		if (isDispatched) {
			// The join label depends on the clicked alliance's type, looked up in
			// availableAlliances by selectedAllianceId.
			Alliance alliance = availableAlliances.Find(x => x.Id == selectedAllianceId);
			if (alliance.Type == AllianceType.Anarchy) {
				joinAllianceBtnTxt.text = UnityUtils.Localize("Alliances.JoinAlliance");
			} else {
				joinAllianceBtnTxt.text = UnityUtils.Localize("Alliances.ApplyToAlliance");
			}

			PrintAllianceStatAndBonuses(allianceStatResult);
		} else {
			PrintAllianceStatAndBonuses();
		}
	}

	void OnAllianceMemberInfoBtnClick(AllianceMemberItem allianceMemberItem) {
		userInfo.Show(gameObject, allianceMemberItem.id);
	}

	public void OnApplicationCommanderBtnClick() {
		if (candidateUserId != 0) {
			userInfo.Show(gameObject, candidateUserId);
		}
	}

	/// <summary>
	/// Uses the same StartDate ordering as PrintCurrentPoll, so the vote goes to the poll on
	/// screen. Passing true means yes, and no callback is given.
	/// </summary>
	public void OnYesBtnClick() {
		List<Poll> aPolls = IUMobileApp.Repo.PollRepo.GetAlliancePollsForUser(IUMobileApp.User.AllianceId.Value, IUMobileApp.User.Id)
											.OrderBy(x => x.StartDate).ToList();
		if (aPolls.Count > 0) {
			PhotonClient.Instance.SendRequest<AllianceStatResult>(RequestCode.Vote, null, aPolls[0].Id, true);
		}
	}

	/// <summary>
	/// Same as OnYesBtnClick, except that false is sent as the vote.
	/// </summary>
	public void OnNoBtnClick() {
		List<Poll> aPolls = IUMobileApp.Repo.PollRepo.GetAlliancePollsForUser(IUMobileApp.User.AllianceId.Value, IUMobileApp.User.Id)
											.OrderBy(x => x.StartDate).ToList();
		if (aPolls.Count > 0) {
			PhotonClient.Instance.SendRequest<AllianceStatResult>(RequestCode.Vote, null, aPolls[0].Id, false);
		}
	}

	/// <summary>
	/// Opens the object info window for the alliances technology; nothing happens if the repository
	/// has none.
	/// </summary>
	public void OnResearchAlliancesTechBtnClick() {
		Technology aTechnology = IUMobileApp.Repo.TechnologyRepo.GetAlliancesTechnology();
		if (aTechnology != null) {
			FindObjectOfType<MainCanvas>().objectInfo.Show(gameObject, aTechnology);
		}
	}

	/// <summary>
	/// The embassy requirement is met by the Embassy module type.
	/// </summary>
	public void OnBuildEmbassyModuleBtnClick() {
		ModuleComponents moduleComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(ModuleType.Embassy);
		FindObjectOfType<MainCanvas>().objectInfo.Show(gameObject, moduleComponents);
	}

	/// <summary>
	/// Opens the info window for the Congress module's components, which meets create requirement
	/// row 3.
	/// </summary>
	public void OnBuildCongressModuleBtnClick() {
		ModuleComponents moduleComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(ModuleType.Congress);
		FindObjectOfType<MainCanvas>().objectInfo.Show(gameObject, moduleComponents);
	}
}
