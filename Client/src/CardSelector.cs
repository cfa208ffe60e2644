/*
 * Lists the player's cards of the current card type in reusable CardItem entries with use and buy
 * actions, and, when opened for a timed task, draws that task's progress bar with a countdown.
 * Show stores the caller window and caller type, then fills the type tabs, the list and the bar.
 * The stored caller type later picks both the task the bar tracks and the server request a used
 * card sends. Update rebuilds the list when the user-card checker fires and redraws the bar every
 * frame, while FixedUpdate runs the countdown and returns to the caller window at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Entities;
using System.Collections.Generic;
using SharedLib;
using System.Linq;
using System;

public class CardSelector : MonoBehaviour
{
    public CardTypes cardTypes;
    public Toggle showUnavailableTgl;
    public GameObject userCardsContent;
    public Text timeLeftValueTxt;
    public GameObject progressBar;
    public RectTransform bar;
    public CardItem cardItemPrefab;
    public Text typeTxt;
    public Text availableTxt;
    public Text showUnavailableLabelTxt;
    public Button goBackBtn;
    public Text goBackBtnTxt;

    /// <summary>
    /// Subscribed in Awake to research, module, ship, fleet and user changes; a change to any of
    /// the five types marks this one checker updated.
    /// </summary>
    private ChangeChecker changeCheckerForProgressBar = new ChangeChecker();
    /// <summary>
    /// Subscribed to UserCard changes; Update checks it to rebuild the card list whenever UserCard
    /// data changes.
    /// </summary>
    private ChangeChecker changeCheckerUserCard = new ChangeChecker();

    /// <summary>
    /// Caller kind passed to Show. It selects the task PrintProgressBar measures and the request
    /// OnUseCardClick sends; BoosterCallerType.None is what the shop and the type buttons pass.
    /// </summary>
    private BoosterCallerType parentWinType;
    /// <summary>
    /// LayoutElement of the bar, fetched in Show; its minWidth is the filled width that
    /// PrintProgressBar sets.
    /// </summary>
    private LayoutElement barLayoutElement;
    /// <summary>
    /// Cards of the current type in display order, replaced on every PrintAvailableCards call.
    /// </summary>
    private List<Card> cards;
    /// <summary>
    /// The user's owned cards of the current type, matched to cards by CardId.
    /// </summary>
    private List<UserCard> userUserCards;
    /// <summary>
    /// Set in Show and read by CardTypes to decide whether the other type buttons are clickable;
    /// also disables booster use in PrintAvailableCards.
    /// </summary>
    public bool IsCardTypeSelectionAllowed { get; private set; }
    /// <summary>
    /// Window to return to; may be null, in which case the go-back button stays hidden. CardTypes
    /// passes it back into Show when the type changes.
    /// </summary>
    public GameObject parentWin { get; private set; }
    /// <summary>
    /// Whole seconds left when the countdown starts, then decreased as a float in FixedUpdate.
    /// </summary>
    private float countdownTimeLeftSec;
    /// <summary>
    /// True from a PrintProgressBar(true) call until the countdown expires or OnGoBackBtnClick
    /// runs.
    /// </summary>
    private bool isCountdownStarted;

    private void Awake()
    {
        ChangeNotifier.AddListener(changeCheckerForProgressBar, typeof(UserResearchedTechnology));
        ChangeNotifier.AddListener(changeCheckerForProgressBar, typeof(Module));
        ChangeNotifier.AddListener(changeCheckerForProgressBar, typeof(Ship));
        ChangeNotifier.AddListener(changeCheckerForProgressBar, typeof(Fleet));
        ChangeNotifier.AddListener(changeCheckerForProgressBar, typeof(User));

        ChangeNotifier.AddListener(changeCheckerUserCard, typeof(UserCard));
    }

    private void Update()
    {
        // Redraws the bar every frame without restarting the countdown; when the repository no
        // longer returns the tracked item, the matching case hides the bar.
        PrintProgressBar(false);
        // The list is rebuilt only after a UserCard change, not every frame.
        if (changeCheckerUserCard.IsUpdated)
        {
            PrintAvailableCards();
        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate Unity's Time.deltaTime returns the fixed timestep, so the count drops
        // by that amount on each fixed step.
        if (isCountdownStarted)
        {
            // The text is written before the decrement, so it shows the value at the start of this
            // step.
            timeLeftValueTxt.text = UnityUtils.GetTimeLeftString(countdownTimeLeftSec);
            countdownTimeLeftSec -= Time.deltaTime;
            // Example: with 0.5 s left and a 0.02 s step, zero is reached after 25 steps; the
            // value is then clamped, the countdown stops and the caller window is reopened.
            if (countdownTimeLeftSec <= 0.0f)
            {
                countdownTimeLeftSec = 0.0f;
                isCountdownStarted = false;
                OnGoBackBtnClick();
            }
        }
    }

    /// <summary>
    /// select card type and pop up
    /// parentWindow can be null when we show boosters from main shop
    /// </summary>
    public void Show(GameObject parentWindow, BoosterCallerType parentWindowType, bool isCardTypeSelectionAllowed = false, bool toggle = false)
    {
        // set defaults
        progressBar.gameObject.SetActive(false);
        // Both start hidden; the go-back button comes back only when there is a caller window, and
        // PrintCardTypeInfo decides the bar.
        goBackBtn.gameObject.SetActive(false);

        // Fetched here because PrintProgressBar writes its minWidth.
        barLayoutElement = bar.GetComponent<LayoutElement>();
        parentWinType = parentWindowType;
        parentWin = parentWindow;
        if (parentWin != null)
        {
            goBackBtn.gameObject.SetActive(true);
        }
        // Must be set before cardTypes.Show, which reads it to lock or unlock the other type
        // buttons, and before PrintAvailableCards, which uses it to disable booster use.
        IsCardTypeSelectionAllowed = isCardTypeSelectionAllowed;

        cardTypes.Show();
        InitUI();
        PrintAvailableCards();
        PrintCardTypeInfo();

        // The window is opened only after its content is filled; toggle is passed to MainCanvas
        // unchanged.
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, toggle);
    }

    private void InitUI()
    {
        typeTxt.text = UnityUtils.Localize("CardSelector.CouponType");
        availableTxt.text = UnityUtils.Localize("CardSelector.Available");
        showUnavailableLabelTxt.text = UnityUtils.Localize("CardSelector.ShowUnavailable");
        goBackBtnTxt.text = UnityUtils.Localize("Common.GoBack");
    }

    /// <summary>
    /// Only Booster shows the bar, and only when the type is locked (opened from a task); then the
    /// countdown also starts.
    /// </summary>
    private void PrintCardTypeInfo()
    {
        // Card types without a case here keep the hidden bar set by Show.
        switch (IUMobileApp.CurrentCardType)
        {
            case CardType.Booster:
                {
                    if (IsCardTypeSelectionAllowed)
                    {
                        progressBar.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Shown first and then measured; PrintProgressBar(true) starts the
                        // countdown, but it hides the bar and returns without a countdown if the
                        // caller's task item is not found.
                        progressBar.gameObject.SetActive(true);
                        PrintProgressBar(true);
                    }
                }
                break;
            case CardType.Ship:
                {
                    progressBar.gameObject.SetActive(false);
                }
                break;
            case CardType.SpaceStationProtection:
                {
                    progressBar.gameObject.SetActive(false);
                }
                break;
            case CardType.PirateProtection:
                {
                    progressBar.gameObject.SetActive(false);
                }
                break;
            case CardType.Bonus:
                {
                    progressBar.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// ship cards use ship images, other cards use card images - images from Resources
    /// </summary>
    public static Sprite GetImageByCard(Card card)
    {
        // The asset path is the folder plus the card's Name; Resources.Load returns null when no
        // sprite exists at that path.
        if (card.Type == CardType.Ship)
        {
            return Resources.Load<Sprite>("ShipImages/" + card.Name);
        }
        else
        {
            return Resources.Load<Sprite>("CardImages/" + card.Name);
        }
    }

    /// <summary>
    /// Booster values are shown in seconds and station protection in hours; every other type,
    /// including pirate protection, uses plain units here.
    /// </summary>
    private string GetValueByCard(Card card)
    {
        // Only the unit kind varies and GetUnitsPrefix formats the quantity; this text goes on the
        // card image, while GetCardNameWithValue builds the title.
        if (card.Type == CardType.Booster)
        {
            return UnityUtils.GetUnitsPrefix(UnitsType.sSeconds, card.Quantity);
        }
        else if (card.Type == CardType.SpaceStationProtection)
        {
            return UnityUtils.GetUnitsPrefix(UnitsType.sHours, card.Quantity);
        }
        else
        {
            return UnityUtils.GetUnitsPrefix(UnitsType.sUnits, card.Quantity);
        }
    }

    /// <summary>
    /// Builds a card's title: the localized name plus the quantity in seconds for boosters, in
    /// hours for both protection types and in plain units otherwise, while bonus cards take the
    /// bonus description instead.
    /// </summary>
    public static string GetCardNameWithValue(Card card)
    {
        if (card.Type == CardType.Booster)
        {
            return UnityUtils.Localize(card.Name) + " " + UnityUtils.GetUnitsPrefix(UnitsType.sSeconds, card.Quantity);
        }
        else if (card.Type == CardType.SpaceStationProtection || card.Type == CardType.PirateProtection)
        {
            return UnityUtils.Localize(card.Name) + " " + UnityUtils.GetUnitsPrefix(UnitsType.sHours, card.Quantity);
        }
        else if (card.Type == CardType.Bonus)
        {
            // Bonus cards must carry a BonusId, since reading Value on a null Nullable throws
            // InvalidOperationException; the title comes from the bonus and its value, not from
            // the card's name or quantity.
            Bonus bonus = IUMobileApp.Repo.BonusRepo.GetById(card.BonusId.Value, null);
            return UnityUtils.GetDescription(bonus, bonus.Value, null);
        }
        else
        {
            return UnityUtils.Localize(card.Name) + " " + UnityUtils.GetUnitsPrefix(UnitsType.sUnits, card.Quantity);
        }
    }

    /// <summary>
    /// print all types of cards or ships
    /// </summary>
    private void PrintAvailableCards()
    {
        // Researched technologies and ship components are loaded once per rebuild and passed to
        // every IsCanUseShipCard call below.
        List<UserResearchedTechnology> userResearchedTechnologies = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetUserResearchedTechnologies(IUMobileApp.User.Id).ToList();
        List<ShipComponents> shipComponents = IUMobileApp.Repo.ShipComponentsRepo.GetAll().ToList();
        // Cards are sorted by Quantity ascending, and ship cards are then re-sorted descending.
        // Example: quantities 5, 1, 3 list as 1, 3, 5, or as 5, 3, 1 for ships.
        cards = IUMobileApp.Repo.CardRepo.GetByType(IUMobileApp.CurrentCardType).ToList().OrderBy(x => x.Quantity).ToList();
        if (IUMobileApp.CurrentCardType == CardType.Ship)
        {
            cards = cards.OrderByDescending(x => x.Quantity).ToList();
        }
        userUserCards = IUMobileApp.Repo.UserCardRepo.GetUserUserCardsByType(IUMobileApp.User.Id, IUMobileApp.CurrentCardType).ToList();
        // Only CardItem children already under userCardsContent are filled, inactive ones
        // included. Item i shows card i, so when there are more cards than items the extra cards
        // get no entry.
        List<CardItem> cardItems = userCardsContent.GetComponentsInChildren<CardItem>(true).ToList();

        for (int i = 0; i < cardItems.Count; i++)
        {
            // Items past the card count are hidden so that entries from a previously shown type
            // don't stay visible.
            if (i >= cards.Count)
            {
                cardItems[i].gameObject.SetActive(false);
                continue;
            }

            Card card = cards[i];
            // Find returns the first owned entry for this card, or null when the user owns none.
            UserCard utc = userUserCards.Find(x => x.CardId == card.Id);
            // With the toggle off, cards the user doesn't own are hidden; with it on they are
            // shown with a red dash.
            if ((showUnavailableTgl.isOn && i >= cards.Count) || (utc == null && !showUnavailableTgl.isOn))
            {
                cardItems[i].gameObject.SetActive(false);
                continue;
            }

            cardItems[i].gameObject.SetActive(true);
            // The id and cardType stored on the item are what OnUseCardClick and OnBuyCardClick
            // receive back.
            cardItems[i].id = card.Id;
            cardItems[i].img.sprite = GetImageByCard(card);
            cardItems[i].imgTxt.text = GetValueByCard(card);
            // Both button labels are reset on each pass because the ship and bonus branches below
            // can overwrite the use label with an error text.
            cardItems[i].useCouponBtnTxt.text = UnityUtils.Localize("CardSelector.UseCard");
            cardItems[i].buyCouponBtnTxt.text = UnityUtils.Localize("CardSelector.BuyCard");
            cardItems[i].typeTxt.text = GetCardNameWithValue(card);
            // Unowned cards show a red dash; owned ones show the owned quantity in short form, in
            // white.
            if (utc == null)
            {
                cardItems[i].availableTxt.text = "-";
                cardItems[i].availableTxt.color = Color.red;
            }
            else
            {
                cardItems[i].availableTxt.text = UnityUtils.NumToShortStr(utc.Quantity);
                cardItems[i].availableTxt.color = Color.white;
            }
            cardItems[i].cardType = card.Type;
            // Both handlers call back into this selector, which routes by parentWinType at click
            // time.
            cardItems[i].useCouponBtnAction = OnUseCardClick;
            cardItems[i].buyCouponBtnAction = OnBuyCardClick;
            cardItems[i].imperialsTxt.text = UnityUtils.NumToShortStr(card.CostImp);

            // The Calculator checks below fill this with a localization key that replaces the use
            // label when a card can't be used.
            string errMsg = string.Empty;
            // Booster cards cannot be used when the type is freely selectable (no research task
            // chosen), nor when none are owned.
            if ((IsCardTypeSelectionAllowed && IUMobileApp.CurrentCardType == CardType.Booster) || utc == null || utc.Quantity == 0)
            {
                cardItems[i].useCouponBtn.interactable = false;
            }
            else if (IUMobileApp.CurrentCardType == CardType.Ship && !Calculator.IsCanUseShipCard(IUMobileApp.Repo, IUMobileApp.User.Id, card, ref errMsg, userResearchedTechnologies, shipComponents))
            {
                // if can't use S card
                cardItems[i].useCouponBtnTxt.text = UnityUtils.Localize(errMsg);
                cardItems[i].useCouponBtn.interactable = false;
            }
            else if (IUMobileApp.CurrentCardType == CardType.Bonus && !Calculator.IsCanUserBonusCard(IUMobileApp.Repo, IUMobileApp.User.Id, card.BonusId.Value, ref errMsg))
            {
                // if can't use bonus card
                cardItems[i].useCouponBtnTxt.text = UnityUtils.Localize(errMsg);
                cardItems[i].useCouponBtn.interactable = false;
            }
            else
            {
                // Only a card that passes every check above gets an active use button.
                cardItems[i].useCouponBtn.interactable = true;
            }
        }
    }

    /// <summary>
    /// print progress bar of selected card
    /// </summary>
    /// <param name="isStartCountdown">if true - printing time</param>
    private void PrintProgressBar(bool isStartCountdown)
    {
        // Both ends default to now; caller types with no case here, such as None and the two
        // protection callers, leave them equal.
        DateTime start = SharedTime.Now;
        DateTime end = SharedTime.Now;
        switch (parentWinType)
        {
            case BoosterCallerType.ResearchTech:
                {
                    // Each case loads the caller's running item; if it is null the bar is hidden
                    // and the method returns before any countdown or width change.
                    var urt = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetUserResearchingTechnology(IUMobileApp.User.Id);
                    if (urt == null)
                    {
                        progressBar.gameObject.SetActive(false);
                        return;
                    }
                    start = urt.ResearchStartDate;
                    end = urt.ResearchEndDate;
                }
                break;

            case BoosterCallerType.Crafting:
                {
                    var uci = IUMobileApp.Repo.UserCraftItemRepo.GetById(IUMobileApp.CurrentUserCraftId);
                    if (uci == null)
                    {
                        progressBar.gameObject.SetActive(false);
                        return;
                    }
                    // The crafting start time comes from CraftWindowScript rather than from a
                    // field of the item.
                    start = CraftWindowScript.CraftStartDateServerTime(uci);
                    end = uci.ConstructionEndDate;
                }
                break;

            case BoosterCallerType.ConstructModule:
                {
                    var module = IUMobileApp.Repo.ModuleRepo.GetUserModuleUnderConstruction(IUMobileApp.User.Id);
                    if (module == null)
                    {
                        progressBar.gameObject.SetActive(false);
                        return;
                    }
                    start = module.ConstructionStartDate;
                    end = module.ConstructionEndDate;
                }
                break;

            case BoosterCallerType.ConstructShip:
                {
                    var ship = IUMobileApp.Repo.ShipRepo.GetUserShipUnderConstruction(IUMobileApp.User.Id);
                    if (ship == null)
                    {
                        progressBar.gameObject.SetActive(false);
                        return;
                    }
                    start = ship.ConstructionStartDate;
                    end = ship.ConstructionEndDate;
                }
                break;

            case BoosterCallerType.UserBaseFlying:
                {
                    var user = IUMobileApp.User;
                    // With no destination set there is no trip to measure, so the bar is hidden.
                    if (user == null || user.DestCoordX == null)
                    {
                        progressBar.gameObject.SetActive(false);
                        return;
                    }

                    // Travel speed switches to the out-of-helium constant once Helium is zero or
                    // below.
                    int speed = user.Helium <= 0 ? SharedConstants.SpaceStationSpeedWhenOutOfHelium : SharedConstants.SpaceStationSpeed;

                    // The total covers the whole trip from the initial point, and the time left
                    // covers the rest from the current point, both at the same speed.
                    float totalTimeSec = (float)Calculator.GetDestinationTimeSec(
                                                user.InitCoordX.Value,
                                                user.InitCoordY.Value,
                                                user.DestCoordX.Value,
                                                user.DestCoordY.Value,
                                                speed).TotalSeconds;

                    float timeLeftSec = (float)Calculator.GetDestinationTimeSec(
                                                user.CoordX,
                                                user.CoordY,
                                                user.DestCoordX.Value,
                                                user.DestCoordY.Value,
                                                speed).TotalSeconds;

                    // Start and end are rebuilt around now from these two spans. Example: a 600 s
                    // total with 200 s left gives 400 s elapsed, so start is now minus 400 s and
                    // end is now plus 200 s, a span two thirds elapsed.
                    float elapsedSec = totalTimeSec - timeLeftSec;

                    start = SharedTime.Now.AddSeconds(-elapsedSec);
                    end = SharedTime.Now.AddSeconds(timeLeftSec);
                    break;
                }

            case BoosterCallerType.AllianceUserHelp:
                {
                    var uh = IUMobileApp.Repo.UserHelpRepo.GetById(IUMobileApp.CurrentUserHelpId);
                    if (uh == null)
                    {
                        progressBar.gameObject.SetActive(false);
                        return;
                    }

                    start = uh.StartDate;
                    end = uh.ArrivalDate;
                }
                break;

            case BoosterCallerType.FleetFlying:
                {
                    var fleet = IUMobileApp.Repo.FleetRepo.GetById(IUMobileApp.CurrentFleetId);
                    if (fleet == null || fleet.DestCoordX == null)
                    {
                        progressBar.gameObject.SetActive(false);
                        return;
                    }
                    float totalTimeSec = (float)Calculator.GetDestinationTimeSec(
                                                fleet.InitCoordX.Value,
                                                fleet.InitCoordY.Value,
                                                fleet.DestCoordX.Value,
                                                fleet.DestCoordY.Value,
                                                (float)fleet.Speed).TotalSeconds;

                    float timeLeftSec = (float)Calculator.GetDestinationTimeSec(
                                                fleet.CoordX,
                                                fleet.CoordY,
                                                fleet.DestCoordX.Value,
                                                fleet.DestCoordY.Value,
                                                (float)fleet.Speed).TotalSeconds;

                    // When following another fleet, the followed fleet's current position replaces
                    // the destination, so both spans are recomputed on every frame as that fleet
                    // moves.
                    if (fleet.FollowFleetId != null)
                    {
                        // Move to other user fleet
                        Fleet fleetToFollow = IUMobileApp.Repo.FleetRepo.GetById(fleet.FollowFleetId.Value);

                        totalTimeSec = (float)Calculator.GetDestinationTimeSec(
                                                fleet.InitCoordX.Value,
                                                fleet.InitCoordY.Value,
                                                fleetToFollow.CoordX,
                                                fleetToFollow.CoordY,
                                                (float)fleet.Speed).TotalSeconds;

                        timeLeftSec = (float)Calculator.GetDestinationTimeSec(
                                                fleet.CoordX,
                                                fleet.CoordY,
                                                fleetToFollow.CoordX,
                                                fleetToFollow.CoordY,
                                                (float)fleet.Speed).TotalSeconds;
                    }

                    float elapsedSec = totalTimeSec - timeLeftSec;

                    start = SharedTime.Now.AddSeconds(-elapsedSec);
                    end = SharedTime.Now.AddSeconds(timeLeftSec);
                    break;
                }
        }

        if (isStartCountdown)
        {
            // Seconds until end, truncated to a whole number: 12.7 s becomes 12.
            countdownTimeLeftSec = (int)(end - SharedTime.Now).TotalSeconds;
            progressBar.gameObject.SetActive(true);
            isCountdownStarted = true;
        }

        // The result is scaled by 0.01, so a value from 0 to 100 maps across the bar's width.
        double percentage = Calculator.CalcElapsedTimePercentage(start, end);
        int barMaxPixelSize = (int)progressBar.GetComponent<RectTransform>().rect.width;
        int barPixelSize = (int)(barMaxPixelSize * percentage * 0.01);
        // The fill is capped 12 pixels short of the full width. Example: width 300 at 50 percent
        // gives 150; at 100 percent it gives 300, cut to 288.
        barPixelSize = barPixelSize > barMaxPixelSize - 12 ? barMaxPixelSize - 12 : barPixelSize;
        barLayoutElement.minWidth = barPixelSize;
    }

    /// <summary>
    /// Requests are routed by the caller type; with no caller (shop), protection cards go to
    /// AddProtectionEndDate, whose flag is true for pirate and false for station protection.
    /// </summary>
    private void OnUseCardClick(CardItem cardItem)
    {
        switch (parentWinType)
        {
            // From the shop, the card's own type picks the request; the second argument false or
            // true tells station protection from pirate protection, as with the dedicated caller
            // types below.
            case BoosterCallerType.None:
                {
                    if (cardItem.cardType == CardType.SpaceStationProtection)
                    {
                        PhotonClient.Instance.SendRequest<bool>(RequestCode.AddProtectionEndDate, BoostCallback, new object[] { cardItem.id, false });
                    }
                    else if (cardItem.cardType == CardType.PirateProtection)
                    {
                        PhotonClient.Instance.SendRequest<bool>(RequestCode.AddProtectionEndDate, BoostCallback, new object[] { cardItem.id, true });
                    }
                    else
                    {
                        // Every other card type used from the shop is sent as ApplyCard, without a
                        // callback, so the list refreshes only through the UserCard change
                        // notification.
                        PhotonClient.Instance.SendRequest<int>(RequestCode.ApplyCard, null, new object[] { cardItem.id, true });
                    }
                }
                break;

            case BoosterCallerType.ResearchTech:
                {
                    // Each boost request sends the card id, plus the current craft, fleet or help
                    // id where the task needs one, and its answer goes to BoostCallback.
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.BoostTechnologyResearch, BoostCallback, new object[] { cardItem.id });
                }
                break;

            case BoosterCallerType.Crafting:
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.BoostCrafting, BoostCallback, new object[] { cardItem.id, IUMobileApp.CurrentUserCraftId });
                }
                break;

            case BoosterCallerType.ConstructModule:
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.BoostModuleConstruction, BoostCallback, new object[] { cardItem.id });
                }
                break;

            case BoosterCallerType.ConstructShip:
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.BoostShipConstruction, BoostCallback, new object[] { cardItem.id });
                }
                break;

            case BoosterCallerType.FleetFlying:
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.BoostFleetFlying, BoostCallback, new object[] { cardItem.id, IUMobileApp.CurrentFleetId });
                }
                break;

            case BoosterCallerType.UserBaseFlying:
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.BoostUserBaseFlying, BoostCallback, new object[] { cardItem.id });
                }
                break;

            case BoosterCallerType.AllianceUserHelp:
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.BoostHelpToUser, BoostCallback, new object[] { cardItem.id, IUMobileApp.CurrentUserHelpId });
                }
                break;

            case BoosterCallerType.SpaceStationProtection:
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.AddProtectionEndDate, BoostCallback, new object[] { cardItem.id, false });
                }
                break;

            case BoosterCallerType.PirateProtection:
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.AddProtectionEndDate, BoostCallback, new object[] { cardItem.id, true });
                }
                break;
        }
    }

    /// <summary>
    /// Asks for confirmation first; the BuyCard request is sent only from the dialog's confirm
    /// action, with no callback.
    /// </summary>
    private void OnBuyCardClick(CardItem cardItem)
    {
        FindObjectOfType<MainCanvas>().okNotificationDialog.Show(
            null,
            UnityUtils.Localize("Common.DoYouWantToSpendIMP"),
            () =>
            {
                PhotonClient.Instance.SendRequest<int>(RequestCode.BuyCard, null, new object[] { cardItem.id });
            });
    }

    /// <summary>
    /// Called by the toggle. The list is rebuilt so unowned cards appear or disappear, and the type
    /// info is redrawn, which for a locked booster view also restarts the countdown from the task's
    /// actual remaining time.
    /// </summary>
    public void OnShowUnavailableTglChanged()
    {
        PrintAvailableCards();
        PrintCardTypeInfo();
    }

    /// <summary>
    /// Handles the answer to a boost or protection request. Only a dispatched request refreshes the
    /// list and the bar, and the third flag, when set, returns straight to the caller window; an
    /// undispatched answer changes nothing here.
    /// </summary>
    private void BoostCallback(bool isDispatched, string msg, bool isResearchCompleted)
    {
        if (isDispatched)
        {
            PrintAvailableCards();
            PrintCardTypeInfo();
            if (isResearchCompleted)
            {
                OnGoBackBtnClick();
            }
        }
    }

    /// <summary>
    /// Clearing the flag stops FixedUpdate from ticking or calling this method again before the
    /// caller window is reopened.
    /// </summary>
    public void OnGoBackBtnClick()
    {
        if (isCountdownStarted)
        {
            isCountdownStarted = false;
        }
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false);
    }
}
