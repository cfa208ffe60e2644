/*
 * Shows a commander's profile window: location, rating, module and ship counts, bonuses, and the
 * attack, map, mail and alliance-invite buttons. Show stores the target user id and opens the
 * window, and OnEnable then sets the first button states, localizes the labels and starts
 * LoadUserInfo. That coroutine requests GetUserInfo from the server, and GetUserInfoCallback
 * stores the result in shared fields before PrintInfoBasedOnData fills every value and decides the
 * final button states. Attack, the map button and sending mail all read the loaded user, so they
 * depend on a successful load. When viewing their own profile, the player's data is reloaded after
 * any local change to users, modules, ships or bonuses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Entities;
using Entities.RequestResults;
using SharedLib;
using SharedLib.Repositories;


/// <summary>
/// Window component whose fields are filled by each server load and read again by every redraw and
/// button handler.
/// </summary>
public class UserInfo : MonoBehaviour
{
    public Map map;
    public SendMail sendMail;
    public GameObject userBonusesContent;
    public GameObject allianceBonusesContent;
    public GameObject notAllianceMember;
    public GameObject loading;
    public BonusItem bonusItemPrefab;

    public Text commanderTxt;

    public Text commanderNameTxt;
    public Text galaxyHeaderTxt;
    public Text starHeaderTxt;
    public Text starTypeHeaderTxt;
    public Text galaxyValTxt;
    public Text starValTxt;
    public Text starTypeValTxt;

    public Text positionHeaderTxt;
    public Text ratingHeaderTxt;
    public Text lastWeekHeaderTxt;
    public Text positoinValTxt;
    public Text ratingValTxt;
    public Text lastWeekValTxt;

    public Text modulesHeaderTxt;
    public Text maxChambersHeaderTxt;
    public Text moduleTypesHeaderTxt;
    public Text modulesValTxt;
    public Text maxChambersValTxt;
    public Text moduleTypesValTxt;

    public Text shipsHeaderTxt;
    public Text shipTypesHeaderTxt;
    public Text fleetsHeaderTxt;
    public Text shipsValTxt;
    public Text shipTypesValTxt;
    public Text fleetsValTxt;

    public Text userBonusesHeaderTxt;
    public Text allianceBonusesHeaderTxt;
    public Text notAllianceMemberTxt;

    public Button sendMailBtn;
    private Text sendMailBtnTxt;

    public Button showOnMapBtn;
    private Text showOnMapBtnTxt;

    public Button inviteToAllianceBtn;
    private Text inviteToAllianceBtnTxt;

    public Button espionageBtn;
    private Text espionageBtnTxt;

    public Button goBackBtn;
    private Text goBackBtnTxt;

    public Button attackBtn;
    private Text attackBtnTxt;

    public Button bnReferalProgram;
    public ReferralInfoWindow refInfoWin;

    /// <summary>
    /// Registered in Awake for User, Module, Ship and UserBonus changes, and polled in Update to
    /// trigger a reload.
    /// </summary>
    private ChangeChecker changeCheckerUserModuleShipBonus = new ChangeChecker();

    /// <summary>
    /// Window reopened by the go-back button, taken from the last Show call.
    /// </summary>
    private GameObject parentWindow;

    /// <summary>
    /// Id of the commander being viewed, set by Show and read by OnEnable, Update and the invite
    /// request.
    /// </summary>
    private int userId;
    /// <summary>
    /// Last loaded commander, null until the first successful GetUserInfo response.
    /// </summary>
    private User user;
    private int positionInRating;
    private List<Ship> userShips;
    private List<Module> userModules;
    private List<UserBonus> userUserBonuses;

    /// <summary>
    /// Ids of alliances that have already invited the viewed commander. It starts empty so Contains
    /// and Add work before the first load, and each load replaces it with the server list.
    /// </summary>
    private List<int> invitedToAllianceIds = new List<int>();

    /// <summary>
    /// Caches the label of each button so InitUI can relabel them, and wires the attack and
    /// referral buttons.
    /// </summary>
    void Awake()
    {
        ChangeNotifier.AddListener(changeCheckerUserModuleShipBonus, typeof(User));
        ChangeNotifier.AddListener(changeCheckerUserModuleShipBonus, typeof(Module));
        ChangeNotifier.AddListener(changeCheckerUserModuleShipBonus, typeof(Ship));
        ChangeNotifier.AddListener(changeCheckerUserModuleShipBonus, typeof(UserBonus));

        sendMailBtnTxt = sendMailBtn.GetComponentInChildren<Text>();
        showOnMapBtnTxt = showOnMapBtn.GetComponentInChildren<Text>();
        inviteToAllianceBtnTxt = inviteToAllianceBtn.GetComponentInChildren<Text>();
        espionageBtnTxt = espionageBtn.GetComponentInChildren<Text>();
        goBackBtnTxt = goBackBtn.GetComponentInChildren<Text>();
        attackBtnTxt = attackBtn.GetComponentInChildren<Text>();

        attackBtn.onClick.SetListener(OnAttackBtnClick);
        
        bnReferalProgram.onClick.SetListener(() =>
        {
            refInfoWin.Show(gameObject);
        });
    }
    
    /// <summary>
    /// Reloads only while the window shows the player's own profile; changes to the local data do
    /// not refresh another commander's profile.
    /// </summary>
    void Update()
    {
        if (changeCheckerUserModuleShipBonus.IsUpdated && userId == IUMobileApp.User.Id)
        {
            StartCoroutine(LoadUserInfo(userId));
        }
    }

    /// <summary>
    /// If the player's own protection has not yet expired, attacking first shows a notification,
    /// and Attack runs only from that dialog's callback.
    /// </summary>
    private void OnAttackBtnClick()
    {
        if (IUMobileApp.User.ProtectionEndDate > SharedTime.Now)
        {
            FindObjectOfType<MainCanvas>().okNotificationDialog.Show(gameObject, UnityUtils.Localize("Ships.AttackUserNotification"), 
                () => 
                {
                    Attack();
                });
        }
        else 
        {
            Attack();
        }
    }

    /// <summary>
    /// OnEnable reads userId, so both fields are stored before the window is opened.
    /// </summary>
    public void Show(GameObject parentWindow, int userId, bool toggle = false)
    {
        this.parentWindow = parentWindow;
        this.userId = userId;
        
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, toggle);
    }

    /// <summary>
    /// Sets the first button states before any data arrives; PrintInfoBasedOnData later decides the
    /// attack and invite buttons. For another commander, the earlier true on the map button is
    /// overwritten, so the map is available only when both users share an alliance. Espionage is
    /// disabled in both branches.
    /// </summary>
    void OnEnable()
    {
        if (userId == IUMobileApp.User.Id)
        {
            sendMailBtn.interactable = false;
            showOnMapBtn.interactable = true;
            inviteToAllianceBtn.interactable = false;
            espionageBtn.interactable = false;
            attackBtn.interactable = false;
        }
        else
        {
            sendMailBtn.interactable = true;
            showOnMapBtn.interactable = true;
            espionageBtn.interactable = false;

            User relUser = IUMobileApp.Repo.UserRepo.GetById(userId);
            showOnMapBtn.interactable = Calculator.IsUserFromOneAlliance(relUser, IUMobileApp.User);
        }

        InitUI();
        StartCoroutine(LoadUserInfo(userId));
    }

    /// <summary>
    /// Resets every static label, including the attack label that PrintInfoBasedOnData may replace
    /// with the level warning, so each reopening starts from the default texts.
    /// </summary>
    private void InitUI() {
        commanderTxt.text = UnityUtils.Localize("Honours.Commander");
        galaxyHeaderTxt.text = UnityUtils.Localize("UserInfo.Galaxy");
        starHeaderTxt.text = UnityUtils.Localize("UserInfo.Star");
        starTypeHeaderTxt.text = UnityUtils.Localize("UserInfo.StarType");
        
        positionHeaderTxt.text = UnityUtils.Localize("UserInfo.Position");
        ratingHeaderTxt.text = UnityUtils.Localize("UserInfo.Rating");
        lastWeekHeaderTxt.text = UnityUtils.Localize("UserInfo.LastWeek");
        
        modulesHeaderTxt.text = UnityUtils.Localize("UserInfo.Modules");
        maxChambersHeaderTxt.text = UnityUtils.Localize("UserInfo.MaxChambers");
        moduleTypesHeaderTxt.text = UnityUtils.Localize("UserInfo.ModuleTypes");

        shipsHeaderTxt.text = UnityUtils.Localize("UserInfo.Ships");
        fleetsHeaderTxt.text = UnityUtils.Localize("UserInfo.Fleets");
        shipTypesHeaderTxt.text = UnityUtils.Localize("UserInfo.ShipTypes");
        
        userBonusesHeaderTxt.text = UnityUtils.Localize("Alliances.Bonuses");
        allianceBonusesHeaderTxt.text = UnityUtils.Localize("UserInfo.AllianceBonuses");
        notAllianceMemberTxt.text = UnityUtils.Localize("UserInfo.NotAllianceMember");
        
        sendMailBtnTxt.text = UnityUtils.Localize("UserInfo.SendMail");
        showOnMapBtnTxt.text = UnityUtils.Localize("UserInfo.ShowOnMap");
        espionageBtnTxt.text = UnityUtils.Localize("UserInfo.Espionage");
        goBackBtnTxt.text = UnityUtils.Localize("Common.GoBack");
        attackBtnTxt.text = UnityUtils.Localize("UserInfo.Attack");
    }

    /// <summary>
    /// Targets the commander's star when they have one, and otherwise their own coordinates. The
    /// request is sent only when a current fleet is selected. Its callback ignores the result and
    /// opens the map on the viewed commander.
    /// </summary>
    private void Attack()
    {
        float targetX = user.CoordX;
        float targetY = user.CoordY;
        if (user.StarId != null)
        {
            Star targetStar = IUMobileApp.Repo.StarRepo.GetById((int)user.StarId);
            targetX = targetStar.CoordX;
            targetY = targetStar.CoordY;
        }

        if (IUMobileApp.CurrentFleetId != 0)
        {
            PhotonClient.Instance.SendRequest<bool>(RequestCode.SetDestinationToFleet,
                (isDispatched, msg, dummy) =>
                {
                    OnShowOnMapBtnClick();
                },
                new object[] { IUMobileApp.CurrentFleetId, targetX, targetY, 0 });
        }
    }
    
    
    /// <summary>
    /// Full bonus list from the repository, refreshed on every redraw.
    /// </summary>
    private IEnumerable<Bonus> bonuses;
    /// <summary>
    /// Redraws the whole window from the fields filled by GetUserInfoCallback, so it needs user and
    /// the three lists to be non-null.
    /// </summary>
    private void PrintInfoBasedOnData()
    {
        // The galaxy is looked up from the viewed commander's coordinates, not the player's, and
        // is only used by the attack level check.
        Galaxy currentUserGalaxy = Calculator.GetGalaxyByCoords(IUMobileApp.Repo.GalaxyRepo.GetAll().ToList(), user.CoordX, user.CoordY);

        // Attack starts enabled and is switched off by the first failing check: same alliance, no
        // selected fleet, or too low a station level. Only the level check changes the label.
        attackBtn.interactable = true;
        if (Calculator.IsUserFromOneAlliance(IUMobileApp.User, user))
        {
            attackBtn.interactable = false;
        }
        else if (IUMobileApp.CurrentFleetId == 0)
        {
            attackBtn.interactable = false;
        }
        else if (!IUMobileApp.Repo.UserRepo.IsHasRequeredStationLevelForAttack(IUMobileApp.User, user, currentUserGalaxy))
        {
            attackBtn.interactable = false;
            attackBtnTxt.text = UnityUtils.Localize("UserInfo.NotReqLvlForAttack");
        }
        
        commanderNameTxt.text = user.Name;
            
        Galaxy currentGalaxy = IUMobileApp.Repo.GalaxyRepo.GetById(user.GalaxyId);
        galaxyValTxt.text = UnityUtils.Localize(currentGalaxy.Name);
            
        if (user.StarId != null)
        {
            Star currentStar = IUMobileApp.Repo.StarRepo.GetById((int)user.StarId);
            starValTxt.text = currentStar.Name;
            starTypeValTxt.text = UnityUtils.Localize(currentStar.Type.GetLName());
        }
        else
        {
            starValTxt.text = "-";
            starTypeValTxt.text = "-";
        }
                        
        positoinValTxt.text = UnityUtils.NumToShortStr(positionInRating);
        ratingValTxt.text = UnityUtils.NumToShortStr(user.RatingOverall);
        lastWeekValTxt.text = UnityUtils.NumToShortStr(user.RatingLastWeek);

        modulesValTxt.text = userModules.Count().ToString();
        // Counts distinct module types: modules of types A, A and B give 2.
        moduleTypesValTxt.text = userModules.GroupBy(x => x.Type).Select(x => x.First()).Count().ToString();
        
        //расчет максимального количества камер
        Module module = IUMobileApp.Repo.ModuleRepo.GetUserModulesOfType(IUMobileApp.User.Id, ModuleType.SpaceStation).First();
        // Maximum chambers is the sum of the max counts for three component types. All three use
        // the level of the player's own SpaceStation module, not the viewed commander's. First
        // requires the player to own at least one such module.
        ModuleComponents crossChamberComps = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(ModuleType.ConnectionChamberCross);
        ModuleComponents tShapeChamberComps = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(ModuleType.ConnectionChamberTShape);
        ModuleComponents tubeChamberComps = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(ModuleType.ConnectionChamberTube);

        int maxChambers = Calculator.GetModulesMaxCounts(Calculator.GetModuleTrueLevel(module), crossChamberComps);
        maxChambers += Calculator.GetModulesMaxCounts(Calculator.GetModuleTrueLevel(module), tShapeChamberComps);
        maxChambers += Calculator.GetModulesMaxCounts(Calculator.GetModuleTrueLevel(module), tubeChamberComps);
        maxChambersValTxt.text = maxChambers.ToString();

        // Ship quantities are summed and then rounded up, for example 2.5 and 1.2 give 3.7, shown
        // as 4. An empty list gives 0.
        shipsValTxt.text = UnityUtils.NumToShortStr(Math.Ceiling(userShips.Sum(x => x.Quantity)));
        shipTypesValTxt.text = UnityUtils.NumToShortStr(userShips.GroupBy(x => x.Type).Select(x => x.First()).Count());
        // Counts distinct fleet ids among the ships, which is the number of fleets holding at
        // least one ship.
        fleetsValTxt.text = UnityUtils.NumToShortStr(userShips.GroupBy(x => x.FleetId).Select(x => x.First()).Count());

        // Earlier rows are removed first, so repeated loads or redraws do not add duplicate bonus
        // items.
        userBonusesContent.DeleteChildrenOnly();
        allianceBonusesContent.DeleteChildrenOnly();
        
        bonuses = IUMobileApp.Repo.BonusRepo.GetAll().ToList();
        // Bonus details are only drawn for the player's own profile; other commanders always get
        // the not-a-member panel.
        if (IUMobileApp.User.Id == user.Id)
        {
            BonusItem bonusItem = null;
        
            Dictionary<int, Bonus> bonusesById = bonuses.ToDictionary(x => x.Id);
            // Attaches the matching Bonus definition to each user bonus. Entries whose id matches
            // no definition keep their current Bonus value.
            foreach (UserBonus userBonus in userUserBonuses)
            {
                Bonus bonus = bonuses.FirstOrDefault(x => x.Id == userBonus.BonusId);
                if (bonus != null)
                {
                    userBonus.Bonus = bonus;
                }
            }

            try
            {
                // Permanent bonuses (no expiration date) are merged into one row for each bonus
                // type. For example, two permanent bonuses of one type with values 5 and 10 show
                // as a single row of 15, labelled with the first entry's bonus.
                List<IGrouping<BonusType, UserBonus>> groupedUserBonuses = userUserBonuses.Where(x => x.ExpirationDate == null).GroupBy(x => x.Bonus.Type).ToList();
                IEnumerable<UserBonus> sumUserBonuses = groupedUserBonuses
                    .Select(y => new UserBonus()
                        {
                            BonusId = y.First().BonusId,
                            Bonus = bonusesById[y.First().BonusId],
                            CurrentBonusValue = y.Sum(z => z.CurrentBonusValue)
                        }
                    );

                foreach (UserBonus userBonus in sumUserBonuses)
                {
                    bonusItem = userBonusesContent.AddChild(bonusItemPrefab);
                    
                    BonusType type = bonusesById[userBonus.BonusId].Type;
                    bonusItem.descTxt.text = UnityUtils.GetDescription(userBonus.Bonus, userBonus.CurrentBonusValue, userBonus.ExpirationDate);
                }

                // Bonuses with an expiration date are listed one by one so each shows its own
                // expiry.
                foreach (UserBonus userBonus in userUserBonuses.Where(x => x.ExpirationDate != null))
                {
                    bonusItem = userBonusesContent.AddChild(bonusItemPrefab);
                    
                    BonusType type = bonusesById[userBonus.BonusId].Type;
                    bonusItem.descTxt.text = UnityUtils.GetDescription(userBonus.Bonus, userBonus.CurrentBonusValue, userBonus.ExpirationDate);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning(e);
            }

            if (user.AllianceId != null)
            {
                allianceBonusesContent.gameObject.SetActive(true);
                notAllianceMember.gameObject.SetActive(false);
                bonusItem = null;
                // Every user bonus, permanent or expiring, whose definition is marked for
                // alliances is listed separately here without merging.
                foreach (UserBonus userBonus in userUserBonuses)
                {
                    Bonus bonus = bonuses.FirstOrDefault(x => x.Id == userBonus.BonusId);
                    if (bonus != null && bonus.IsForAlliance)
                    {
                        bonusItem = allianceBonusesContent.AddChild(bonusItemPrefab);
                        
                        bonusItem.descTxt.text = UnityUtils.GetDescription(bonus, userBonus.CurrentBonusValue, userBonus.ExpirationDate);
                    }
                }
            }
            else
            {
                allianceBonusesContent.gameObject.SetActive(false);
                notAllianceMember.gameObject.SetActive(true);
            }
        }
        else
        {
            allianceBonusesContent.gameObject.SetActive(false);
            notAllianceMember.gameObject.SetActive(true);
        }
        
        Verification verification = new Verification(IUMobileApp.Repo);
        // The invite button is only considered when the viewed commander has no alliance and the
        // player has one. Any other combination falls through to the already-in-alliance label.
        if (user.AllianceId == null && IUMobileApp.User.AllianceId != null)
        {
            // The member limit comes from the alliance and from its leader's
            // IncreaseNumOfMembersInAlliance bonuses. A full alliance is checked first, so it
            // takes precedence over every other reason.
            User leader = IUMobileApp.Repo.UserRepo.GetAllianceLeaderUser(IUMobileApp.User.AllianceId.Value);
            Alliance alliance = IUMobileApp.Repo.AllianceRepo.GetById(IUMobileApp.User.AllianceId.Value);
            List<User> usersInAlliance = IUMobileApp.Repo.UserRepo.GetUsersInAlliance(IUMobileApp.User.AllianceId.Value).ToList();
            List<UserBonus> leaderUserBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(leader.Id, BonusType.IncreaseNumOfMembersInAlliance).ToList();
            long maxMembers = Calculator.CalcMaxNumberOfMembers(alliance, leaderUserBonuses);
            
            if (usersInAlliance.Count >= maxMembers)
            {
                inviteToAllianceBtn.interactable = false;
                inviteToAllianceBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("Alliances.NoPlacesInAllianceTopic");
                inviteToAllianceBtn.GetComponentInChildren<Text>().color = Color.red;
            }
            else if (user.Id == IUMobileApp.User.Id)
            {
                inviteToAllianceBtn.interactable = false;
                inviteToAllianceBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("UserInfo.InviteToAlliance");
                inviteToAllianceBtn.GetComponentInChildren<Text>().color = Color.white;
            }
            else if (invitedToAllianceIds.Contains(IUMobileApp.User.AllianceId.Value))
            {
                inviteToAllianceBtn.interactable = false;
                inviteToAllianceBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("UserInfo.AlreadyInvited");
                inviteToAllianceBtn.GetComponentInChildren<Text>().color = Color.red;
            }
            else if (!verification.CanJoinAlliance(user) && user.Id != IUMobileApp.User.Id)
            {
                inviteToAllianceBtn.interactable = false;
                inviteToAllianceBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("UserInfo.CantJoinAllianceYet");
                inviteToAllianceBtn.GetComponentInChildren<Text>().color = Color.red;
            }
            else
            {
                inviteToAllianceBtn.interactable = true;
                inviteToAllianceBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("UserInfo.InviteToAlliance");
                inviteToAllianceBtn.GetComponentInChildren<Text>().color = Color.white;
            }
        }
        else
        {
            inviteToAllianceBtn.interactable = false;
            inviteToAllianceBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("UserInfo.AlreadyInAlliance");
            inviteToAllianceBtn.GetComponentInChildren<Text>().color = Color.red;
        }
    }
    
    /// <summary>
    /// The loading indicator is switched on, and the request is sent only after the end of the
    /// current frame.
    /// </summary>
    private IEnumerator LoadUserInfo(int userId)
    {
        loading.gameObject.SetActive(true);

        yield return new WaitForEndOfFrame();
        
        PhotonClient.Instance.SendRequest<UserInfoResult>(RequestCode.GetUserInfo, GetUserInfoCallback, 
            new object[] { userId });
    }
    
    /// <summary>
    /// On failure only the loading indicator is hidden, and the previously loaded data and screen
    /// stay as they were. Null lists are replaced with empty ones so the counts, sums and loops in
    /// PrintInfoBasedOnData work on them.
    /// </summary>
    private void GetUserInfoCallback(bool isDispatched, string msg, UserInfoResult userInfoResult)
    {
        loading.gameObject.SetActive(false);
        if (isDispatched)
        {
            user = userInfoResult.User;
            positionInRating = userInfoResult.PositionInRating;
            userShips = (userInfoResult.Ships == null) ? new List<Ship>() : userInfoResult.Ships;
            userModules = (userInfoResult.Modules == null) ? new List<Module>() : userInfoResult.Modules;
            userUserBonuses = (userInfoResult.UserBonuses == null) ? new List<UserBonus>() : userInfoResult.UserBonuses;
            invitedToAllianceIds = (userInfoResult.InvitedToAllianceIds == null) ? new List<int>() : userInfoResult.InvitedToAllianceIds;
            
            PrintInfoBasedOnData();
        }
    }

    /// <summary>
    /// Needs user to be loaded; also used as the callback after an attack order.
    /// </summary>
    public void OnShowOnMapBtnClick()
    {
        map.Show(gameObject, user);
    }

    /// <summary>
    /// Sends nothing if the player has left their alliance since the window was drawn.
    /// </summary>
    public void OnInviteToAllianceBtnClick()
    {
        if (IUMobileApp.User.AllianceId != null)
        {
            // The invitation is sent as alliance mail of type AllianceJoinOffer with an empty subject
            // and body, carrying the player's alliance id.
            PhotonClient.Instance.SendRequest<int>(RequestCode.SendMail, 
                SendMailCallback, 
                new object[] { userId, string.Empty, string.Empty, MailType.AllianceJoinOffer, IUMobileApp.User.AllianceId });
        }
    }

    /// <summary>
    /// After a successful invite, the player's alliance is recorded locally and the window redrawn,
    /// so the button shows the already-invited state without another server request.
    /// </summary>
    private void SendMailCallback(bool isDispatched, string msg, int dummy)
    {
        if (isDispatched)
        {
            if (IUMobileApp.User.AllianceId != null)
            {
                invitedToAllianceIds.Add(IUMobileApp.User.AllianceId.Value);
                PrintInfoBasedOnData();
            }
        }
    }

    /// <summary>
    /// Opens the mail window with the viewed commander as the only recipient.
    /// </summary>
    public void OnSendMailBtnClick()
    {
        sendMail.Show(gameObject, null, null, new User[] { user });
    }

    /// <summary>
    /// Returns to the window passed to the last Show call.
    /// </summary>
    public void OnGoBackBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWindow);
    }
}
