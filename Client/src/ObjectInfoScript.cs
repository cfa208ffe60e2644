/*
 * Drives an info panel that shows one game object at a time: a placed Module, a ModuleComponents
 * definition, a Technology or a ShipComponents definition. Show stores the object, resets the
 * panel and opens it. Enabling the panel starts a one-second progress coroutine and schedules
 * Fill, which clears every control and then hands off, by the object's exact runtime type, to a
 * filler that sets captions, a 3D model or sprite, resource costs, button visibility,
 * interactability and click handlers. A change checker registered in Awake makes Update refill the
 * panel when users, modules, researched technologies or ships change. The fillers pass
 * construction or research dates to the coroutine through two shared fields, and a static stack of
 * previously shown objects lets Back step through prerequisite technologies before returning to
 * the parent window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

public class ObjectInfoScript : MonoBehaviour
{
    /// <summary>
    /// History of objects shown before the current one, used by OnGoBackBtnClick. It is static, so
    /// every instance of this script shares one stack. It may hold null entries, which the Back
    /// handler skips.
    /// </summary>
    private static Stack<object> parentObjectsInfo = new Stack<object>();

    #region Info
    /// <summary>
    /// The scene wires these references in the inspector. The fillers switch them on and off and
    /// rewrite their texts on every Fill, and Clean puts them back to a neutral state first.
    /// </summary>
    [Header("Info")]
    public Text lbCaption;
    public Text lbDesc;
    public Image image;
    public RectTransform progressBar;
    public Button bnDeepInfo;
    public ObjectDeepInfoScript deepInfoWindow;
    public CardSelector cardSelector;
    /// <summary>
    /// Holds the ship order quantity as text. FillShipComp and the plus/minus handlers read the
    /// quantity back from here with int.Parse, so this text, not the orderedQuantity field, is
    /// where the value really lives between fills.
    /// </summary>
    public Text orderedQuantityTxt;
    /// <summary>
    /// Renders 3D prefabs into the area of the image component. Module and ship fillers clear it
    /// and add one model, and OnDisable clears it when the panel closes.
    /// </summary>
    public UI3DCamera ui3DCamera;
    /// <summary>
    /// Used only for its ShipPrefabs array, which is indexed by ShipComponents.ModelIndex to pick
    /// the ship model to display.
    /// </summary>
    public RealtimeBattleScript battle;
    public Text constructionTimeLeftTxt;
    /// <summary>
    /// Supplies the building prefabs for module models and opens the station's construct mode for
    /// the Make and Buy buttons of module views.
    /// </summary>
    public SpaceStation spaceStation;
    public Text infoText;
    public ShipSelector shipSelector;
    public GameObject plusMinusChanger;
    /// <summary>
    /// Clock icon on the Make button. Clean shows it again, and it is hidden when a construction
    /// check fails or the required base level is not reached.
    /// </summary>
    public Image makeBtnClocksImage;
    public Image instantMakeBtnImpImage;
    public Text makeBtnTime;
    public Text instantMakeImp;
    #endregion
    #region Comps
    [Header("Req")]
    public GameObject componentsContent;
    public ComponentItem reqDark;
    public ComponentItem reqSilver;
    public ComponentItem reqAlloys;
    public ComponentItem reqElectronics;
    public ComponentItem reqHelium;
    public ComponentItem reqTech;
    #endregion
    #region Buttons
    [Header("Buttons")]
    public Button bnBack;
    public Button bnBuyCompleted;
    public Button bnMake;
    public Button bnBoost;
    public Button bnDel;
    public Button bnUpgrade;
    public Button bnWorldShield;
    public Button bnPirateShield;
    public Button bnPlus;
    public Button bnMinus;
    public Button bnConstructShip;
    #endregion

    /// <summary>
    /// Window reopened when Back finds no earlier object in the history. It is only replaced by a
    /// Show call that starts a new history, so nested technology views keep the original parent.
    /// </summary>
    private GameObject parentWin;
    /// <summary>
    /// Ship order quantity. Each filler and button handler re-parses it from orderedQuantityTxt,
    /// and the ship button closures read the value current at click time.
    /// </summary>
    private int orderedQuantity;

    /// <summary>
    /// The object being displayed. Fill chooses the filler from its exact runtime type, and it must
    /// be non-null before Fill runs because Fill calls GetType on it.
    /// </summary>
    public object objectToShow { get; private set; }
    /// <summary>
    /// Construction or research window shown by ProgressTimer. The bar only shows progress when
    /// both values are set. Clean and SetDefaultValues clear them, and the fillers set them only
    /// for an item that is under construction or being researched.
    /// </summary>
    private DateTime? dtStartTime, dtEndTime;
    /// <summary>
    /// Registered with ChangeNotifier in Awake. Update polls it and refills the panel when it
    /// reports a change, so server-side changes to the user, modules, technologies or ships show up
    /// without reopening the panel.
    /// </summary>
    private ChangeChecker checker = new ChangeChecker();

    /// <summary>
    /// Entry point for showing an object. When isSavePrevObjInfo is false, a new navigation starts:
    /// the parent window is remembered and the history is emptied. When it is true, prevObject is
    /// pushed so Back can return to it, and parentWin is left as it was. The panel is then reset
    /// and opened through MainCanvas, which enables it and so triggers OnEnable and the deferred
    /// Fill.
    /// </summary>
    public void Show(GameObject parentWindow, object _objectToShow, object prevObject = null, bool isSavePrevObjInfo = false)
    {
        objectToShow = _objectToShow;
        if (!isSavePrevObjInfo)
        {
            parentWin = parentWindow;
            parentObjectsInfo.Clear();
        }
        else
        {
            // prevObject may be null, for example when OnGoBackBtnClick re-shows an entry. The
            // Back loop skips such null entries.
            parentObjectsInfo.Push(prevObject);
        }
        // Reset runs before the window opens, so the ship quantity returns to its default of 10
        // and no earlier progress dates remain when the first Fill runs.
        SetDefaultValues();
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, false);
    }

    void Awake()
    {
        // Subscribes once for the object's lifetime. Any change to these four entity types marks
        // the checker, and Update then refills the panel.
        ChangeNotifier.AddListener(checker, typeof(User), typeof(Module), typeof(UserResearchedTechnology), typeof(Ship));

        // SetListener is used rather than AddListener here and throughout the fillers. The fillers
        // reassign handlers on every Fill, so each button is meant to keep a single handler bound
        // to the current object.
        bnBack.onClick.SetListener(OnGoBackBtnClick);
        bnMinus.onClick.SetListener(OnMinusBtnClick);
        bnPlus.onClick.SetListener(OnPlusBtnClick);
    }

    /// <summary>
    /// Runs every frame. The full refill happens only when the checker reports a change, so the
    /// panel is not rebuilt each frame.
    /// </summary>
    void Update()
    {
        if (checker.IsUpdated)
        {
            Fill();
        }
    }

    /// <summary>
    /// Endless coroutine, ticking once a second, that draws the progress bar from dtStartTime and
    /// dtEndTime. It reads the fields anew each tick, so a Fill that changes them is picked up
    /// within a second. If either date is missing, the bar is hidden, even if a filler had just
    /// switched it on.
    /// </summary>
    IEnumerator ProgressTimer()
    {
        do
        {
            if (dtEndTime.HasValue && dtStartTime.HasValue)
            {
                // The percentage comes from the elapsed share of the interval between the two
                // dates, as computed by the shared Calculator. For example, a 10-minute job
                // started 4 minutes ago would be at 40 percent.
                var percent = Calculator.CalcElapsedTimePercentage(dtStartTime.Value, dtEndTime.Value);
                UnityUtils.SetProgressBarPercentage(percent, progressBar.GetComponent<RectTransform>(), progressBar.GetComponentInChildren<LayoutElement>());
                progressBar.gameObject.SetActive(true);
                // Remaining time is measured against SharedTime.Now, not the device clock, so the
                // countdown matches the time source used by the shared calculations.
                var timeLeft = dtEndTime.Value - SharedTime.Now;
                constructionTimeLeftTxt.text = timeLeft.GetTimeLeftString();
            }
            else
            {
                progressBar.gameObject.SetActive(false);
            }
            // Waits one second between refreshes. The loop has no exit and only ends through
            // StopAllCoroutines in OnEnable or OnDisable.
            yield return new WaitForSeconds(1);
        } while (true);
    }

    void OnEnable()
    {
        // Stopping first means re-enabling the panel never leaves two timer loops running at once.
        StopAllCoroutines();
        StartCoroutine(ProgressTimer());

        // Fill is scheduled through DoAfterUpdate rather than called immediately. Its controls and
        // objectToShow must be ready by the time that deferred call runs.
        this.DoAfterUpdate(Fill);
    }

    void OnDisable()
    {
        StopAllCoroutines();
        // Removes the displayed 3D model so it does not stay in the shared 3D camera after the
        // panel closes.
        ui3DCamera.Clear3DObjects();
    }

    /// <summary>
    /// Rebuilds the whole panel. Clean hides every optional control and clears texts and dates,
    /// then exactly one filler turns on the controls that fit. The type test uses exact equality,
    /// so a subclass of a listed type falls through to the last branch.
    /// </summary>
    void Fill()
    {
        Clean();
        var type = objectToShow.GetType();
        if (type == typeof(Module))
            FillModule();
        else if (type == typeof(ModuleComponents))
            FillModuleComp();
        else if (type == typeof(Technology))
            FillTech();
        else if (type == typeof(ShipComponents))
            FillShipComp();
        else
        {
            // Unknown object types get no filler. Only the deep-info button is disabled, and the
            // panel is left in the blank state Clean produced.
            bnDeepInfo.interactable = false;
        }
    }

    /// <summary>
    /// Fills the panel for a ship type. Costs and build time are scaled by the ordered quantity.
    /// The buttons send construct, instant construct or decommission requests, or open boosters.
    /// The layout depends on whether the user has a ship under construction.
    /// </summary>
    void FillShipComp()
    {
        var objComp = objectToShow as ShipComponents;

        bnDeepInfo.onClick.SetListener(() =>
        {
            deepInfoWindow.Show(gameObject, objComp);
        });

        // Caption comes from the ship type's localized name. The description below is chosen by
        // ship family, and types not listed in the switch keep the empty text that Clean set.
        lbCaption.text = objComp.Type.GetLName().Localize();

        switch (objComp.Type)
        {
            case ShipType.ScoutLS:
            case ShipType.ScoutBL:
            case ShipType.ScoutGN:
            case ShipType.ScoutMS:
                lbDesc.text = "ShipInfo.ScoutDescription".Localize();
                break;
            case ShipType.FighterLS_ES:
            case ShipType.FighterBL_TH:
            case ShipType.FighterGN_HA:
            case ShipType.FighterMS_AMS:
                lbDesc.text = "ShipInfo.FighterDescription".Localize();
                break;
            case ShipType.DestroyerLSBL_ES:
            case ShipType.DestroyerBLGN_TH:
            case ShipType.DestroyerGNMS_HA:
            case ShipType.DestroyerMSLS_AMS:
                lbDesc.text = "ShipInfo.DestroyerDescription".Localize();
                break;
            case ShipType.CruiserLSGN_ESTH:
            case ShipType.CruiserGNMS_HAAMS:
            case ShipType.CruiserBLGN_ESHA:
            case ShipType.CruiserBLMS_THAMS:
                lbDesc.text = "ShipInfo.CruiserDescription".Localize();
                break;
            case ShipType.BattleshipLSBLGN_ESTH:
            case ShipType.BattleshipLSBLMS_HAAMS:
            case ShipType.BattleshipLSBLGN_ESHA:
                lbDesc.text = "ShipInfo.BattleshipDescription".Localize();
                break;
            case ShipType.DreadnoughtLSGNMS_ESHAAMS:
            case ShipType.DreadnoughtBLGNMS_THHAAMS:
                lbDesc.text = "ShipInfo.DreadnoughtDescription".Localize();
                break;
            case ShipType.Wanderer:
            case ShipType.Peacemaker:
            case ShipType.Guardian:
            case ShipType.Whip:
                // These four types each have their own description key, built from the enum name.
                // For example, Guardian gives the key "ShipInfo.GuardianDescription".
                lbDesc.text = ("ShipInfo." + objComp.Type + "Description").Localize();
                break;
        }
        
        #region Set Image
        ui3DCamera.Clear3DObjects();
        // ModelIndex indexes into the battle's ship prefab array. The returned instance's first
        // child then has its local scale reset to one.
        var shipObject = ui3DCamera.AddObject(battle.ShipPrefabs[objComp.ModelIndex].gameObject, image.rectTransform);
        shipObject.transform.GetChild(0).localScale = Vector3.one;
        #endregion

        // Throws FormatException if the quantity text is not a whole number. SetDefaultValues and
        // the plus/minus handlers only ever write digits into it.
        orderedQuantity = int.Parse(orderedQuantityTxt.text);
        // Looks up the user's existing ship of this type that is not under construction. It is
        // null when the user has none, which disables Delete below.
        var ship = IUMobileApp.Repo.ShipRepo.GetUserShipInFleetByTypeNotUnderConstruction(IUMobileApp.User.Id, null, objComp.Type);
        var shipUnderConstr = IUMobileApp.Repo.ShipRepo.GetUserShipUnderConstruction(IUMobileApp.User.Id);
        // If the user has any ship under construction, that record replaces ship, and the panel
        // switches to the under-construction layout further down.
        if (shipUnderConstr != null)
        {
            ship = IUMobileApp.Repo.ShipRepo.GetById(shipUnderConstr.Id);
        }

        bnBuyCompleted.onClick.SetListener(() =>
        {
            FindObjectOfType<MainCanvas>().okNotificationDialog.Show(null, "Common.DoYouWantToSpendIMP".Localize(), () =>
            {
                // The trailing true marks the instant, imperial-paid build. The plain Make button
                // sends the same request with false.
                PhotonClient.Instance.SendRequest<int>(RequestCode.ConstructShip, null, objComp.Type, orderedQuantity, true);
            });
        });

        bnBoost.onClick.SetListener(() =>
        {
            // CurrentCardType is set before the selector opens; the selector is then shown with
            // ConstructShip as the caller type.
            IUMobileApp.CurrentCardType = CardType.Booster;
            cardSelector.Show(this.gameObject, BoosterCallerType.ConstructShip);
        });

        // Confirmation text lists the resources returned for decommissioning orderedQuantity
        // ships. Each amount is the per-ship cost, times the quantity, times the return
        // percentage.
        bnDel.onClick.SetListener(() =>
        {
            var sb = new StringBuilder();
            sb.AppendLine("ShipInfo.NotifDeleteShip".Localize() + orderedQuantity);
            sb.AppendLine("Common.YouWillReceive".Localize() + ": ");
            // Dividing by 100f keeps the fraction. With an integer constant, integer division
            // would give 0 for any value under 100. Example: a percentage of 50 with a per-ship
            // dark matter cost of 200 and 10 ships gives 200 × 10 × 0.5 = 1000.
            var percRet = SharedConstants.ShipAndModuleDestroyReturnResourcesPercentage / 100f;
            var returnedDark = Calculator.CalcShipConstructionReqDarkMatter(ship, objComp, null) * orderedQuantity * percRet;
            var returnedSilver = Calculator.CalcShipConstructionReqSilver(ship, objComp, null) * orderedQuantity * percRet;
            var returnedAlloys = Calculator.CalcShipConstructionReqAlloys(ship, objComp, null) * orderedQuantity * percRet;
            var returnedElectronics = Calculator.CalcShipConstructionReqElectronics(ship, objComp, null) * orderedQuantity * percRet;
            var returnedHelium = Calculator.CalcShipConstructionReqHelium(ship, objComp, null) * orderedQuantity * percRet;
            sb.AppendLine("- " + "Common.DarkMatter".Localize() + ": " + returnedDark.NumToShortStr());
            sb.AppendLine("- " + "Common.Silver".Localize() + ": " + returnedSilver.NumToShortStr());
            sb.AppendLine("- " + "Common.Alloys".Localize() + ": " + returnedAlloys.NumToShortStr());
            sb.AppendLine("- " + "Common.Electronics".Localize() + ": " + returnedElectronics.NumToShortStr());
            sb.Append("- " + "Common.Helium".Localize() + ": " + returnedHelium.NumToShortStr());

            FindObjectOfType<MainCanvas>().okNotificationDialog.Show(this.gameObject, sb.ToString(), () =>
            {
                // The decommission request targets the ship record found above, using the quantity
                // current when the dialog is confirmed.
                PhotonClient.Instance.SendRequest<int>(RequestCode.DecommissionShip, null, ship.Id, orderedQuantity, false);
            });
        });
        
        bnMake.onClick.SetListener(() =>
        {
            PhotonClient.Instance.SendRequest<int>(RequestCode.ConstructShip, null, objComp.Type, orderedQuantity, false);
        });

        // Plus/minus and Delete are switched on for ship views. The under-construction branch
        // below hides the quantity changer again and disables Delete.
        plusMinusChanger.gameObject.SetActive(true);
        bnPlus.gameObject.SetActive(true);
        bnMinus.gameObject.SetActive(true);
        bnDel.gameObject.SetActive(true);

        var reqTech = IUMobileApp.Repo.TechnologyRepo.GetById(objComp.ReqTechnologyId);
        var userTech = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, objComp.ReqTechnologyId);
        // The level argument is fixed at 0 for ships, and every cost is multiplied by the
        // quantity. The researched-technology record is passed here, while the refund figures in
        // the Delete dialog pass null instead.
        UnityUtils.PrintComponents(componentsContent, 0
            , Calculator.CalcShipConstructionReqDarkMatter(ship, objComp, userTech) * orderedQuantity
            , Calculator.CalcShipConstructionReqSilver(ship, objComp, userTech) * orderedQuantity
            , Calculator.CalcShipConstructionReqAlloys(ship, objComp, userTech) * orderedQuantity
            , Calculator.CalcShipConstructionReqElectronics(ship, objComp, userTech) * orderedQuantity
            , Calculator.CalcShipConstructionReqHelium(ship, objComp, userTech) * orderedQuantity
            , reqTech, userTech, OnBuyBtnClick, true);

        // The Make and Buy buttons each need at least two Text children. Index 0 is the label and
        // index 1 is the time or price line.
        Text[] makeBtnTexts = bnMake.GetComponentsInChildren<Text>(true);
        Text[] impBtnTexts = bnBuyCompleted.GetComponentsInChildren<Text>(true);

        makeBtnTexts[0].text = "ModuleInfo.Construct".Localize();
        var boosters = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.DecreaseModulesConstructionTime).ToList();
        // Build time is the per-ship time multiplied by the quantity. For example, 10 ships at 30
        // seconds each show 300 seconds. Boosters of type DecreaseModulesConstructionTime are
        // fetched and passed to the ship time calculation.
        makeBtnTexts[1].text = (orderedQuantity * Calculator.CalcShipConstructionTimeSec(ship, objComp, userTech, boosters)).GetTimeLeftString();

        impBtnTexts[0].text = "ShipInfo.BuyCompleted".Localize();
        var imperialsCost = Calculator.CalcShipConstructionCostImperials(ship, orderedQuantity, objComp, userTech);
        // A cost of zero turns the buy button green, labels it as free and hides the imperial
        // icon. Otherwise the standard color and the numeric price are used.
        if (imperialsCost == 0)
        {
            bnBuyCompleted.SetBtnImageColor(new Color(0, 0.65f, 0.3f));
            impBtnTexts[1].text = "Ships.FreeBoost".Localize();
            instantMakeBtnImpImage.gameObject.SetActive(false);
        }
        else
        {
            bnBuyCompleted.SetBtnImageColor(UnityConstants.StandardBtnColor);
            impBtnTexts[1].text = imperialsCost.ToString();
            instantMakeBtnImpImage.gameObject.SetActive(true);
        }

        // First pass: Delete is only possible when an existing ship record was found. Both
        // branches below override this value.
        bnDel.interactable = ship != null ? true : false;

        // While a ship is being built, the quantity cannot change, nothing can be deleted and
        // Boost is offered. The progress dates are set at the end of the method.
        if (shipUnderConstr != null)
        {
            plusMinusChanger.SetActive(false);
            bnDel.interactable = false;
            bnBoost.gameObject.SetActive(true);
            progressBar.gameObject.SetActive(true);
        }
        else
        {
            plusMinusChanger.SetActive(true);
            var isCanBeDeleted = true;
            // A ship with no fleet can be deleted only when the user is not in battle and is at a
            // star.
            if (ship == null || ship.FleetId == null)
            {
                if (IUMobileApp.User.IsInBattle)
                {
                    isCanBeDeleted = false;
                }
                if (IUMobileApp.User.StarId == null)
                {
                    isCanBeDeleted = false;
                }
            }
            else
            {
                // A ship in a fleet can be deleted only when that fleet is not in battle and is at
                // the same star as the user. A null star on either side blocks deletion.
                var fleet = IUMobileApp.Repo.FleetRepo.GetById(ship.FleetId.Value);
                if (fleet.IsInBattle)
                {
                    isCanBeDeleted = false;
                }
                if (fleet.StarId == null || IUMobileApp.User.StarId == null || fleet.StarId.Value != IUMobileApp.User.StarId.Value)
                {
                    isCanBeDeleted = false;
                }
            }

            // You cannot decommission more ships than you own. For example, owning 8 with 10
            // ordered disables Delete until the quantity is lowered to 8 or less.
            if (ship != null && orderedQuantity > ship.Quantity)
            {
                isCanBeDeleted = false;
            }

            if (ship == null || !isCanBeDeleted)
            {
                bnDel.interactable = false;
            }
            else
            {
                bnDel.interactable = true;
            }

            bnMake.gameObject.SetActive(true);
            bnBuyCompleted.gameObject.SetActive(true);

            #region State
            // Shared verification rules decide whether Make (resource build) and Buy (imperial
            // build) are available for the chosen quantity.
            SharedLib.Verification ver = new Verification(IUMobileApp.Repo);
            if (ver.CanConstructShip(orderedQuantity, IUMobileApp.User, objComp))
                bnMake.interactable = true;
            else
                bnMake.interactable = false;

            if (ver.CanBuyShip(orderedQuantity, IUMobileApp.User, objComp))
                bnBuyCompleted.interactable = true;
            else
                bnBuyCompleted.interactable = false;
            #endregion
        }

        // Giving the timer both dates lets ProgressTimer draw and count down the current ship
        // construction on its next tick.
        if (shipUnderConstr != null)
        {
            dtStartTime = shipUnderConstr.ConstructionStartDate;
            dtEndTime = shipUnderConstr.ConstructionEndDate;
            progressBar.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the panel for a module the user has placed. The module is re-read from the repository
    /// by Id, and its type's component definition supplies costs, model and description. Buttons
    /// upgrade, instantly upgrade, demolish, boost, open shields or open the ship selector,
    /// depending on module type and construction state.
    /// </summary>
    void FillModule()
    {
        var moduleToShow = IUMobileApp.Repo.ModuleRepo.GetById((objectToShow as Module).Id);
        var moduleComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(moduleToShow.Type);

        bnDeepInfo.onClick.SetListener(() =>
        {
            deepInfoWindow.Show(gameObject, moduleToShow);
        });

        // Caption shows the type name, the module Id and its true level. For example, Id 42 at
        // level 3 renders as "<name> #42 (<Level>: 3)".
        lbCaption.text = moduleComponents.Type.GetLName().Localize() + " #" + moduleToShow.Id + string.Format(" ({0}: {1})", "Common.Level".Localize(), moduleToShow.GetModuleTrueLevel());

        lbDesc.text = moduleComponents.Type.GetDescription().Localize();

        bnMake.onClick.SetListener(() =>
        {
            spaceStation.ShowForConstruct(gameObject, moduleComponents.Type, false);
        });

        bnBuyCompleted.onClick.SetListener(() =>
        {
            FindObjectOfType<MainCanvas>().okNotificationDialog.Show(null, "Common.DoYouWantToSpendIMP".Localize(), () =>
            {
                // The trailing true requests an instant, imperial-paid upgrade. The Upgrade button
                // sends the same request with false.
                PhotonClient.Instance.SendRequest<int>(RequestCode.UpgradeModule, null, moduleToShow.Id, true);
            });
        });

        bnBoost.onClick.SetListener(() =>
        {
            IUMobileApp.CurrentCardType = CardType.Booster;
            cardSelector.Show(this.gameObject, BoosterCallerType.ConstructModule);
        });

        bnDel.onClick.SetListener(() =>
        {
            var sb = new StringBuilder();
            sb.AppendLine("Common.DoYouWantToDemolishModule".Localize());
            sb.AppendLine("Common.YouWillReceive".Localize() + ": ");
            var percRet = SharedConstants.ShipAndModuleDestroyReturnResourcesPercentage / 100f;
            // Level is lowered by one around the cost calls, so the calculator prices the module
            // one level below its current one; those amounts, times the return percentage, are
            // shown as the refund. It is restored right after, so later uses of moduleToShow in
            // this handler see the real level.
            moduleToShow.Level -= 1;
            var returnedDark = Calculator.CalcModuleReqDarkMatter(moduleToShow, moduleComponents) * percRet;
            var returnedSilver = Calculator.CalcModuleReqSilver(moduleToShow, moduleComponents) * percRet;
            var returnedAlloys = Calculator.CalcModuleReqAlloys(moduleToShow, moduleComponents) * percRet;
            var returnedElectronics = Calculator.CalcModuleReqElectronics(moduleToShow, moduleComponents) * percRet;
            var returnedHelium = Calculator.CalcModuleReqHelium(moduleToShow, moduleComponents) * percRet;
            moduleToShow.Level += 1;
            sb.AppendLine("- " + "Common.DarkMatter".Localize() + ": " + returnedDark.NumToShortStr());
            sb.AppendLine("- " + "Common.Silver".Localize() + ": " + returnedSilver.NumToShortStr());
            sb.AppendLine("- " + "Common.Alloys".Localize() + ": " + returnedAlloys.NumToShortStr());
            sb.AppendLine("- " + "Common.Electronics".Localize() + ": " + returnedElectronics.NumToShortStr());
            sb.Append("- " + "Common.Helium".Localize() + ": " + returnedHelium.NumToShortStr());

            FindObjectOfType<MainCanvas>().okNotificationDialog.Show(this.gameObject, sb.ToString(), () =>
            {
                // After the demolish request's callback fires, the panel navigates back, since the
                // module it showed no longer exists.
                PhotonClient.Instance.SendRequest(RequestCode.DemolishModule, (bool isDispatched, string msg, bool dummy) =>
                {
                    OnGoBackBtnClick();
                }, moduleToShow.Id);
            });
        });

        bnWorldShield.onClick.SetListener(() =>
        {
            IUMobileApp.CurrentCardType = CardType.SpaceStationProtection;
            // The trailing true is passed to the selector for both shield card types, as it is for
            // the resource cards opened from the cost list.
            cardSelector.Show(this.gameObject, BoosterCallerType.SpaceStationProtection, true);
        });

        bnPirateShield.onClick.SetListener(() =>
        {
            IUMobileApp.CurrentCardType = CardType.PirateProtection;
            cardSelector.Show(this.gameObject, BoosterCallerType.PirateProtection, true);
        });

        bnConstructShip.onClick.SetListener(() =>
        {
            shipSelector.Show(gameObject);
        });

        bnUpgrade.onClick.SetListener(() =>
        {
            PhotonClient.Instance.SendRequest<int>(RequestCode.UpgradeModule, null, moduleToShow.Id, false);
        });
        
        #region Set Image
        ui3DCamera.Clear3DObjects();
        // The building model is picked from the space station's prefab array by the component
        // definition's ModelIndex.
        ui3DCamera.AddObject(spaceStation.buildings3dPrefabs[moduleComponents.ModelIndex].gameObject, image.rectTransform);
        #endregion

        var userTech = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, moduleComponents.ReqTechnologyId);
        // Shield buttons belong only to the space station module, and the ship selector button
        // only to the shipyard.
        if (moduleComponents.Type == ModuleType.SpaceStation)
        {
            bnWorldShield.gameObject.SetActive(true);
            bnPirateShield.gameObject.SetActive(true);
        }
        if (moduleComponents.Type == ModuleType.Spaceshipyard)
        {
            bnConstructShip.gameObject.SetActive(true);
        }

        var reqTech = IUMobileApp.Repo.TechnologyRepo.GetById(moduleComponents.ReqTechnologyId);
        // Level is the module's true level, or -1 when there is no module. Costs are computed from
        // the module and its type definition, and cost items call OnBuyBtnClick when clicked.
        UnityUtils.PrintComponents(componentsContent
            , moduleToShow?.GetModuleTrueLevel() ?? -1
            , Calculator.CalcModuleReqDarkMatter(moduleToShow, moduleComponents)
            , Calculator.CalcModuleReqSilver(moduleToShow, moduleComponents)
            , Calculator.CalcModuleReqAlloys(moduleToShow, moduleComponents)
            , Calculator.CalcModuleReqElectronics(moduleToShow, moduleComponents)
            , Calculator.CalcModuleReqHelium(moduleToShow, moduleComponents)
            , reqTech, userTech, OnBuyBtnClick);


        bool isSpaceStationHaveAnyResource = true;
        // A user without a star looks up star Id 0 through GetValueOrDefault. A null result is
        // treated like an empty resource below.
        var star = IUMobileApp.Repo.StarRepo.GetById(IUMobileApp.User.StarId.GetValueOrDefault());
        // Only the four mining and production modules depend on a resource at the star. The
        // warning appears when the star is missing or holds none (zero or less) of that module's
        // resource. Other module types never show it.
        if (moduleComponents.Type == ModuleType.SilverMinerDrone)
        {
            if (star == null || star.Silver <= 0)
            {
                isSpaceStationHaveAnyResource = false;
            }
        }
        else if (moduleComponents.Type == ModuleType.HeliumExtractor)
        {
            if ((star == null || star.Helium <= 0))
            {
                isSpaceStationHaveAnyResource = false;
            }
        }
        else if (moduleComponents.Type == ModuleType.ElectronicsFactory)
        {
            if ((star == null || star.Electronics <= 0))
            {
                isSpaceStationHaveAnyResource = false;
            }
        }
        else if (moduleComponents.Type == ModuleType.AlloyWorks)
        {
            if ((star == null || star.Alloys <= 0))
            {
                isSpaceStationHaveAnyResource = false;
            }
        }
        infoText.gameObject.SetActive(!isSpaceStationHaveAnyResource);

        // Which message appears depends on whether a star was found: no star means the station is
        // treated as travelling to mine, otherwise the resource has run out.
        if (!isSpaceStationHaveAnyResource && star == null)
        {
            infoText.text = "ModuleInfo.StationIsMovingForMining".Localize();
        }
        else if (!isSpaceStationHaveAnyResource)
        {
            infoText.text = "ModuleInfo.NotEnoughtResource".Localize();
        }

        // Under construction, the module's own dates drive the progress bar.
        if (moduleToShow.IsUnderConstruction)
        {
            dtStartTime = moduleToShow.ConstructionStartDate;
            dtEndTime = moduleToShow.ConstructionEndDate;
            progressBar.gameObject.SetActive(true);
        }

        if (moduleComponents.Type == ModuleType.SpaceStation)
        {
            bnWorldShield.gameObject.SetActive(true);
            bnPirateShield.gameObject.SetActive(true);

            // Shield labels get the remaining protection time appended, taken from the map helpers
            // for the current user.
            bnPirateShield.GetComponentInChildren<Text>().text = "ModuleInfo.ActivePirateShied".Localize() + Map.GetUserPirateProtectionTimeLeftLine(IUMobileApp.User);
            bnWorldShield.GetComponentInChildren<Text>().text = "ModuleInfo.ActiveShied".Localize() + Map.GetUserProtectionTimeLeftLine(IUMobileApp.User);
        }

        // A module being built cannot be demolished or bought instantly; only Boost is offered.
        // Otherwise Upgrade, Demolish and Buy are shown and their states computed below.
        if (moduleToShow.IsUnderConstruction)
        {
            bnDel.interactable = false;
            bnBuyCompleted.gameObject.SetActive(false);
            bnBoost.gameObject.SetActive(true);
            progressBar.gameObject.SetActive(true);
        }
        else
        {
            bnUpgrade.gameObject.SetActive(true);
            bnDel.gameObject.SetActive(true);
            bnBuyCompleted.gameObject.SetActive(true);

            Text[] _makeBtnTexts = bnUpgrade.GetComponentsInChildren<Text>(true);
            Text[] _impBtnTexts = bnBuyCompleted.GetComponentsInChildren<Text>(true);

            var verificator = new Verification(IUMobileApp.Repo);
            if (moduleToShow == null)
            {
                bnDel.gameObject.SetActive(false);

                string reason;
                if (verificator.CanConstructModule(out reason, IUMobileApp.User, 0, 0, ModuleRotation.Deg0, moduleComponents.Type, moduleComponents, false))
                {
                    bnUpgrade.interactable = true;

                    _makeBtnTexts[0].text = "ModuleInfo.Construct".Localize();
                    _makeBtnTexts[0].color = Color.white;
                    _makeBtnTexts[1].gameObject.SetActive(true);
                    makeBtnTime.gameObject.SetActive(true);

                    _impBtnTexts[0].text = "ModuleInfo.BuyCompleted".Localize();
                    _impBtnTexts[0].color = UnityConstants.HeaderTxtColor;
                    _impBtnTexts[1].gameObject.SetActive(true);
                    instantMakeImp.gameObject.SetActive(true);
                }
                else
                {
                    bnUpgrade.interactable = false;

                    _makeBtnTexts[0].text = reason.Localize();
                    _makeBtnTexts[0].color = Color.red;
                    _makeBtnTexts[1].gameObject.SetActive(false);
                    makeBtnTime.gameObject.SetActive(false);

                    _impBtnTexts[0].text = reason.Localize();
                    _impBtnTexts[0].color = Color.red;
                    _impBtnTexts[1].gameObject.SetActive(false);
                    instantMakeImp.gameObject.SetActive(false);

                    makeBtnClocksImage.gameObject.SetActive(false);
                }

                if (verificator.CanBuyModule(out reason, IUMobileApp.User, 0, 0, ModuleRotation.Deg0, moduleComponents.Type, moduleComponents, false))
                {
                    _impBtnTexts[0].text = "ModuleInfo.BuyCompleted".Localize();
                    _impBtnTexts[0].color = UnityConstants.HeaderTxtColor;
                    _impBtnTexts[1].gameObject.SetActive(true);
                    instantMakeImp.gameObject.SetActive(true);

                    bnBuyCompleted.interactable = true;
                }
                else
                {
                    _impBtnTexts[0].text = reason.Localize();
                    _impBtnTexts[0].color = Color.red;
                    _impBtnTexts[1].gameObject.SetActive(false);
                    instantMakeImp.gameObject.SetActive(false);
                    instantMakeBtnImpImage.gameObject.SetActive(false);

                    bnBuyCompleted.interactable = false;
                }
            }
            else
            {
                // An existing module offers Upgrade and a paid instant upgrade. Each button's
                // availability comes from its own verification call.
                _makeBtnTexts[0].text = "ModuleInfo.Upgrade".Localize();
                _makeBtnTexts[0].color = Color.white;
                _makeBtnTexts[1].gameObject.SetActive(true);

                _impBtnTexts[0].text = "ModuleInfo.BuyUpgraded".Localize();
                _impBtnTexts[0].color = UnityConstants.HeaderTxtColor;
                _impBtnTexts[1].gameObject.SetActive(true);
                instantMakeImp.gameObject.SetActive(true);

                if (verificator.CanUpgradeModule(IUMobileApp.User, moduleToShow))
                {
                    bnUpgrade.interactable = true;
                }
                else
                {
                    bnUpgrade.interactable = false;
                }

                var repoModules = IUMobileApp.Repo.ModuleRepo.GetUserModules(IUMobileApp.User.Id);
                bnDel.GetComponentInChildren<Text>().text = "ModuleInfo.Demolish".Localize();
                bnDel.GetComponentInChildren<Text>().color = Color.white;
                string msg;
                // The demolish check receives all of the user's modules. If it fails, the reason
                // it returns is localized and shown in red on the Demolish button, which is
                // disabled.
                if (!verificator.CanDemolishModule(IUMobileApp.User, moduleComponents, moduleToShow, repoModules, true, out msg))
                {
                    bnDel.GetComponentInChildren<Text>().text = msg.Localize();
                    bnDel.GetComponentInChildren<Text>().color = Color.red;
                    bnDel.interactable = false;
                }
                else
                {
                    bnDel.interactable = true;
                }

                if (verificator.CanBuyModuleUpgrade(IUMobileApp.User, moduleToShow))
                {
                    bnBuyCompleted.interactable = true;
                }
                else
                {
                    bnBuyCompleted.interactable = false;
                }
            }

            var boosters = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.DecreaseModulesConstructionTime).ToList();
            // The time line on the Upgrade button uses module-construction boosters. The imperial
            // cost below follows the same zero-means-free display rule as ships.
            _makeBtnTexts[1].text = Calculator.CalcModuleConstructionOrUpgradeTimeSec(moduleToShow, moduleComponents, boosters).GetTimeLeftString();

            var imperialsCost = Calculator.CalcModuleCostImperials(moduleToShow, moduleComponents);
            if (imperialsCost == 0)
            {
                bnBuyCompleted.SetBtnImageColor(new Color(0, 0.65f, 0.3f));
                _impBtnTexts[1].text = "Ships.FreeBoost".Localize();
                instantMakeBtnImpImage.gameObject.SetActive(false);
            }
            else
            {
                bnBuyCompleted.SetBtnImageColor(UnityConstants.StandardBtnColor);
                _impBtnTexts[1].text = imperialsCost.NumToShortStr();
                instantMakeBtnImpImage.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills the panel for a module type definition rather than a placed module. Make and Buy open
    /// the station's construct mode, passing false or true, instead of sending a request. The
    /// user's module currently under construction, if any, decides between the boost layout and the
    /// construct layout.
    /// </summary>
    void FillModuleComp()
    {
        var moduleComponents = objectToShow as ModuleComponents;

        bnDeepInfo.onClick.SetListener(() =>
        {
            deepInfoWindow.Show(gameObject, moduleComponents);
        });

        lbCaption.text = moduleComponents.Type.GetLName().Localize();

        lbDesc.text = moduleComponents.Type.GetDescription().Localize();

        #region Set Image
        ui3DCamera.Clear3DObjects();
        ui3DCamera.AddObject(spaceStation.buildings3dPrefabs[moduleComponents.ModelIndex].gameObject, image.rectTransform);
        #endregion

        bnMake.onClick.SetListener(() =>
        {
            spaceStation.ShowForConstruct(gameObject, moduleComponents.Type, false);
        });

        bnBuyCompleted.onClick.SetListener(() =>
        {
            FindObjectOfType<MainCanvas>().okNotificationDialog.Show(null, "Common.DoYouWantToSpendIMP".Localize(), () =>
            {
                // Instant purchase also goes through placement, with the flag true, after the
                // imperial-spend confirmation.
                spaceStation.ShowForConstruct(gameObject, moduleComponents.Type, true);
            });
        });

        bnBoost.onClick.SetListener(() =>
        {
            IUMobileApp.CurrentCardType = CardType.Booster;
            cardSelector.Show(this.gameObject, BoosterCallerType.ConstructModule);
        });

        bnWorldShield.onClick.SetListener(() =>
        {
            IUMobileApp.CurrentCardType = CardType.SpaceStationProtection;
            cardSelector.Show(this.gameObject, BoosterCallerType.SpaceStationProtection, true);
        });

        bnPirateShield.onClick.SetListener(() =>
        {
            IUMobileApp.CurrentCardType = CardType.PirateProtection;
            cardSelector.Show(this.gameObject, BoosterCallerType.PirateProtection, true);
        });

        bnConstructShip.onClick.SetListener(() =>
        {
            shipSelector.Show(gameObject);
        });

        var userTech = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, moduleComponents.ReqTechnologyId);
        // The user's module under construction, whatever its type. It controls the boost layout
        // and the progress dates below, even when its type differs from the one shown.
        var moduleUnderConstr = IUMobileApp.Repo.ModuleRepo.GetUserModuleUnderConstruction(IUMobileApp.User.Id);
        if (moduleComponents.Type == ModuleType.Spaceshipyard)
        {
            bnConstructShip.gameObject.SetActive(true);
        }

        Module module = null;
        // module is set only when the module under construction has this same type, so costs and
        // level describe that build. Otherwise they describe a fresh module (null module, level
        // -1).
        if (moduleUnderConstr != null && moduleUnderConstr.Type == moduleComponents.Type)
        {
            module = moduleUnderConstr;
        }

        if (moduleComponents.Type == ModuleType.SpaceStation)
        {
            bnWorldShield.gameObject.SetActive(true);
            bnPirateShield.gameObject.SetActive(true);
        }

        var reqTech = IUMobileApp.Repo.TechnologyRepo.GetById(moduleComponents.ReqTechnologyId);
        UnityUtils.PrintComponents(componentsContent
            , module?.GetModuleTrueLevel() ?? -1
            , Calculator.CalcModuleReqDarkMatter(module, moduleComponents)
            , Calculator.CalcModuleReqSilver(module, moduleComponents)
            , Calculator.CalcModuleReqAlloys(module, moduleComponents)
            , Calculator.CalcModuleReqElectronics(module, moduleComponents)
            , Calculator.CalcModuleReqHelium(module, moduleComponents)
            , reqTech, userTech, OnBuyBtnClick);

        bool isSpaceStationHaveAnyResource = true;
        var star = IUMobileApp.Repo.StarRepo.GetById(IUMobileApp.User.StarId.GetValueOrDefault());
        if (moduleComponents.Type == ModuleType.SilverMinerDrone)
        {
            if (star == null || star.Silver <= 0)
            {
                isSpaceStationHaveAnyResource = false;
            }
        }
        else if (moduleComponents.Type == ModuleType.HeliumExtractor)
        {
            if (star == null || star.Helium <= 0)
            {
                isSpaceStationHaveAnyResource = false;
            }
        }
        else if (moduleComponents.Type == ModuleType.ElectronicsFactory)
        {
            if (star == null || star.Electronics <= 0)
            {
                isSpaceStationHaveAnyResource = false;
            }
        }
        else if (moduleComponents.Type == ModuleType.AlloyWorks)
        {
            if (star == null || star.Alloys <= 0)
            {
                isSpaceStationHaveAnyResource = false;
            }
        }
        infoText.gameObject.SetActive(!isSpaceStationHaveAnyResource);

        if (!isSpaceStationHaveAnyResource && star == null)
        {
            infoText.text = "ModuleInfo.StationIsMovingForMining".Localize();
        }
        else if (!isSpaceStationHaveAnyResource)
        {
            infoText.text = "ModuleInfo.NotEnoughtResource".Localize();
        }

        // Progress shows the user's current module construction, whichever type it is.
        if (moduleUnderConstr != null)
        {
            dtStartTime = moduleUnderConstr.ConstructionStartDate;
            dtEndTime = moduleUnderConstr.ConstructionEndDate;
            progressBar.gameObject.SetActive(true);
        }

        if (moduleComponents.Type == ModuleType.SpaceStation)
        {
            bnWorldShield.gameObject.SetActive(true);
            bnWorldShield.GetComponentInChildren<Text>().text = "ModuleInfo.ActiveShied".Localize() + Map.GetUserProtectionTimeLeftLine(IUMobileApp.User);
            bnPirateShield.gameObject.SetActive(true);
            bnPirateShield.GetComponentInChildren<Text>().text = "ModuleInfo.ActivePirateShied".Localize() + Map.GetUserPirateProtectionTimeLeftLine(IUMobileApp.User);
        }

        // Any module under construction blocks new construction, so only Boost is offered while it
        // runs.
        if (moduleUnderConstr != null)
        {
            bnDel.interactable = false;
            bnBoost.gameObject.SetActive(true);
            progressBar.gameObject.SetActive(true);
        }
        else
        {
            bnMake.gameObject.SetActive(true);
            bnDel.gameObject.SetActive(true);
            bnBuyCompleted.gameObject.SetActive(true);

            Text[] _makeBtnTexts = bnMake.GetComponentsInChildren<Text>(true);
            Text[] _impBtnTexts = bnBuyCompleted.GetComponentsInChildren<Text>(true);

            var verificator = new Verification(IUMobileApp.Repo);
            if (module == null)
            {
                bnDel.gameObject.SetActive(false);

                string reason;
                // No placement exists at this point, so the checks run with coordinates 0,0 and
                // rotation Deg0. On failure, the localized reason replaces both button labels in
                // red, and the time, imperial amount and clock icon are hidden.
                if (verificator.CanConstructModule(out reason, IUMobileApp.User, 0, 0, ModuleRotation.Deg0, moduleComponents.Type, moduleComponents, false))
                {
                    bnMake.interactable = true;

                    _makeBtnTexts[0].text = "ModuleInfo.Construct".Localize();
                    _makeBtnTexts[0].color = Color.white;
                    _makeBtnTexts[1].gameObject.SetActive(true);
                    makeBtnTime.gameObject.SetActive(true);

                    _impBtnTexts[0].text = "ModuleInfo.BuyCompleted".Localize();
                    _impBtnTexts[0].color = UnityConstants.HeaderTxtColor;
                    _impBtnTexts[1].gameObject.SetActive(true);
                    instantMakeImp.gameObject.SetActive(true);
                }
                else
                {
                    bnMake.interactable = false;

                    _makeBtnTexts[0].text = reason.Localize();
                    _makeBtnTexts[0].color = Color.red;
                    _makeBtnTexts[1].gameObject.SetActive(false);
                    makeBtnTime.gameObject.SetActive(false);

                    _impBtnTexts[0].text = reason.Localize();
                    _impBtnTexts[0].color = Color.red;
                    _impBtnTexts[1].gameObject.SetActive(false);
                    instantMakeImp.gameObject.SetActive(false);

                    makeBtnClocksImage.gameObject.SetActive(false);
                }

                // The buy check runs second and rewrites the imperial button's label, so that
                // button reflects CanBuyModule even when the construction check failed.
                if (verificator.CanBuyModule(out reason, IUMobileApp.User, 0, 0, ModuleRotation.Deg0, moduleComponents.Type, moduleComponents, false))
                {
                    _impBtnTexts[0].text = "ModuleInfo.BuyCompleted".Localize();
                    _impBtnTexts[0].color = UnityConstants.HeaderTxtColor;
                    _impBtnTexts[1].gameObject.SetActive(true);
                    instantMakeImp.gameObject.SetActive(true);

                    bnBuyCompleted.interactable = true;
                }
                else
                {
                    _impBtnTexts[0].text = reason.Localize();
                    _impBtnTexts[0].color = Color.red;
                    _impBtnTexts[1].gameObject.SetActive(false);
                    instantMakeImp.gameObject.SetActive(false);
                    instantMakeBtnImpImage.gameObject.SetActive(false);

                    bnBuyCompleted.interactable = false;
                }
            }
            else
            {
                _makeBtnTexts[0].text = "ModuleInfo.Upgrade".Localize();
                _makeBtnTexts[0].color = Color.white;
                _makeBtnTexts[1].gameObject.SetActive(true);

                _impBtnTexts[0].text = "ModuleInfo.BuyUpgraded".Localize();
                _impBtnTexts[0].color = UnityConstants.HeaderTxtColor;
                _impBtnTexts[1].gameObject.SetActive(true);
                instantMakeImp.gameObject.SetActive(true);

                if (verificator.CanUpgradeModule(IUMobileApp.User, module))
                {
                    bnMake.interactable = true;
                }
                else
                {
                    bnMake.interactable = false;
                }

                var repoModules = IUMobileApp.Repo.ModuleRepo.GetUserModules(IUMobileApp.User.Id);
                bnDel.GetComponentInChildren<Text>().text = "ModuleInfo.Demolish".Localize();
                bnDel.GetComponentInChildren<Text>().color = Color.white;
                string msg;
                if (!verificator.CanDemolishModule(IUMobileApp.User, moduleComponents, module, repoModules, true, out msg))
                {
                    bnDel.GetComponentInChildren<Text>().text = msg.Localize();
                    bnDel.GetComponentInChildren<Text>().color = Color.red;
                    bnDel.interactable = false;
                }
                else
                {
                    bnDel.interactable = true;
                }

                if (verificator.CanBuyModuleUpgrade(IUMobileApp.User, module))
                {
                    bnBuyCompleted.interactable = true;
                }
                else
                {
                    bnBuyCompleted.interactable = false;
                }
            }

            var boosters = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.DecreaseModulesConstructionTime).ToList();
            // module may be null here, in which case the time and imperial cost describe a new
            // module of this type.
            _makeBtnTexts[1].text = Calculator.CalcModuleConstructionOrUpgradeTimeSec(module, moduleComponents, boosters).GetTimeLeftString();

            var imperialsCost = Calculator.CalcModuleCostImperials(module, moduleComponents);
            if (imperialsCost == 0)
            {
                bnBuyCompleted.SetBtnImageColor(new Color(0, 0.65f, 0.3f));
                _impBtnTexts[1].text = "Ships.FreeBoost".Localize();
                instantMakeBtnImpImage.gameObject.SetActive(false);
            }
            else
            {
                bnBuyCompleted.SetBtnImageColor(UnityConstants.StandardBtnColor);
                _impBtnTexts[1].text = imperialsCost.NumToShortStr();
                instantMakeBtnImpImage.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills the panel for a technology. The panel shows its sprite, level, research time and
    /// costs. It enables Research, instant research and Boost according to resources, prerequisite
    /// level, base level and whichever technology the user is already researching.
    /// </summary>
    void FillTech()
    {
        var tech = objectToShow as Technology;
        bnDeepInfo.onClick.SetListener(() =>
        {
            deepInfoWindow.Show(gameObject, tech);
        });

        var userTech = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.Id);
        // An unresearched technology shows "-" as its level in the caption.
        var lvl = userTech != null ? userTech.GetTechTrueLevel() + "" : "-";

        var boosters = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.DecreaseTechsResearchTime).ToList();
        // Research time uses boosters of type DecreaseTechsResearchTime, and is written straight
        // into makeBtnTime.
        makeBtnTime.text = Calculator.CalcTechResearchTimeSec(tech, userTech, boosters).GetTimeLeftString();

        lbCaption.text = tech.Name.Localize() + string.Format(" ({0}: {1})", "Common.Level".Localize(), lvl);
        lbDesc.text = string.Empty;
        // Clean makes the image fully transparent, which the 3D model views rely on. Technologies
        // use a 2D sprite instead, so the color is set back to opaque white and the sprite is
        // loaded from Resources by the technology's name.
        image.color = Color.white;
        image.sprite = Resources.Load<Sprite>("TechImages/" + tech.Name);
        bnBuyCompleted.GetComponentInChildren<Text>(true).text = "TechInfo.InstantResearch".Localize();

        bnBuyCompleted.onClick.SetListener(() =>
        {
            FindObjectOfType<MainCanvas>().okNotificationDialog.Show(null, "Common.DoYouWantToSpendIMP".Localize(), () =>
            {
                PhotonClient.Instance.SendRequest<int>(RequestCode.ResearchTechnology, null, tech.Id, true);
            });
        });

        bnMake.onClick.SetListener(() =>
        {
            PhotonClient.Instance.SendRequest<int>(RequestCode.ResearchTechnology, null, tech.Id, false);
        });

        bnBoost.onClick.SetListener(() =>
        {
            IUMobileApp.CurrentCardType = CardType.Booster;
            cardSelector.Show(this.gameObject, BoosterCallerType.ResearchTech);
        });

        // The technology the user is currently researching, if any. Only one can be in progress:
        // any other technology has Research and Buy disabled while it runs.
        var studyingTech = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetUserResearchingTechnology(IUMobileApp.User.Id);
        Technology reqTech1Bascket = null;
        Technology reqTech = null;
        UserResearchedTechnology reqTech1BascketUserTech = null;

        if (studyingTech == null)
            reqTech1Bascket = null;
        else
            reqTech1Bascket = IUMobileApp.Repo.TechnologyRepo.GetById(studyingTech.TechnologyId);

        // The prerequisite and the user's record of it are sent to PrintComponents, so the cost
        // list shows the requirement and links to it.
        if (tech.ReqTechnologyId.HasValue)
        {
            reqTech = IUMobileApp.Repo.TechnologyRepo.GetById(tech.ReqTechnologyId.Value);
            reqTech1BascketUserTech = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, reqTech.Id);
        }
        else
        {
            reqTech = null;
            reqTech1BascketUserTech = null;
        }

        // Same lookup as above: the user's record of the prerequisite, used for the level
        // comparison.
        UserResearchedTechnology userNextTech = null;
        if (tech.ReqTechnologyId.HasValue)
            userNextTech = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.ReqTechnologyId.Value);

        var spaceStationLvl = IUMobileApp.Repo.ModuleRepo.GetUserSpaceStationLevel(IUMobileApp.User.Id);
        var isRequiredBaseLvl = Calculator.IsHasRequiredBaseLvl(tech, userTech, spaceStationLvl);
        var reqBaseLvl = Calculator.GetRequiredBaseLvl(tech, userTech, spaceStationLvl);
        // A missing record counts as level -1 on both sides, so an unresearched technology whose
        // prerequisite is at level 0 passes the comparison (0 > -1).
        var curTechLvl = userTech == null ? -1 : userTech.GetTechTrueLevel();
        var nextTechLvl = userNextTech == null ? -1 : userNextTech.GetTechTrueLevel();

        var verificator = new Verification(IUMobileApp.Repo);
        // Research is disabled when resources are short, when the prerequisite's level is not
        // above this technology's level, when another technology is being researched, or when the
        // base level is too low. For example, prerequisite 3 and current 3 disables it, while
        // prerequisite 4 allows it.
        if (!verificator.IsEnoughResourcesForTechnology(tech, IUMobileApp.User, userTech)
            || (nextTechLvl <= curTechLvl && tech.ReqTechnologyId.HasValue) || (studyingTech != null && tech.Id != studyingTech.TechnologyId || !isRequiredBaseLvl))
        {
            bnMake.interactable = false;
        }
        else
        {
            bnMake.interactable = true;
        }
        // Instant research adds two conditions: enough imperials for the cost, and this technology
        // not already being researched. The prerequisite-level rule is then applied in the next
        // branch.
        if (IUMobileApp.User.Imperials < Calculator.CalcTechResearchCostImperials(tech, userTech)
            || !verificator.IsEnoughResourcesForTechnology(tech, IUMobileApp.User, userTech)
            || (userTech != null && userTech.IsResearching || (studyingTech != null && tech.Id != studyingTech.TechnologyId || !isRequiredBaseLvl)))
        {
            bnBuyCompleted.interactable = false;
        }
        else if (tech.ReqTechnologyId.HasValue)
        {
            if (nextTechLvl <= curTechLvl)
                bnBuyCompleted.interactable = false;
            else
                bnBuyCompleted.interactable = true;
        }
        else
        {
            bnBuyCompleted.interactable = true;
        }
        // Boost is always left interactable, but it is only made visible while this technology is
        // being researched. Otherwise the Research button is shown.
        if (userTech != null && userTech.IsResearching)
        {
            bnBoost.interactable = true;
            bnBoost.gameObject.SetActive(true);
        }
        else
        {
            bnBoost.interactable = true;
            bnMake.gameObject.SetActive(true);
        }

        makeBtnClocksImage.gameObject.SetActive(isRequiredBaseLvl);
        makeBtnTime.gameObject.SetActive(isRequiredBaseLvl);
        // When the base level is too low, the clock and time are hidden and both button labels
        // show the required base level in red instead.
        if (isRequiredBaseLvl)
        {
            bnMake.GetComponentInChildren<Text>(true).text = "TechInfo.Research".Localize();
            bnBoost.GetComponentInChildren<Text>(true).text = "TechInfo.BoostResearch".Localize();
        }
        else
        {
            bnMake.GetComponentInChildren<Text>().text = ("TechInfo.ReqBaseLvl".Localize() + ": " + reqBaseLvl).AddColorToText(UnityConstants.RedIconColor);
            bnBoost.GetComponentInChildren<Text>().text = ("TechInfo.ReqBaseLvl".Localize() + ": " + reqBaseLvl).AddColorToText(UnityConstants.RedIconColor);
        }
        image.sprite = Resources.Load<Sprite>("TechImages/" + tech.Name);

        // Level is the current true level, or -1 if unresearched. The requirement row shows the
        // prerequisite and the user's record of it, and cost rows open OnBuyBtnClick.
        UnityUtils.PrintComponents(componentsContent
            , userTech == null ? -1 : userTech.GetTechTrueLevel()
            , Calculator.CalcTechResearchReqDarkMatter(tech, userTech)
            , Calculator.CalcTechResearchReqSilver(tech, userTech)
            , Calculator.CalcTechResearchReqAlloys(tech, userTech)
            , Calculator.CalcTechResearchReqElectronics(tech, userTech)
            , Calculator.CalcTechResearchReqHelium(tech, userTech)
            , reqTech, reqTech1BascketUserTech, OnBuyBtnClick);

        // The cost list is always shown. The buy button only appears when this technology is not
        // being researched, and the progress bar when it is.
        if (userTech == null || !userTech.IsResearching)
        {
            componentsContent.gameObject.SetActive(true);
            bnBuyCompleted.gameObject.SetActive(true);
        }
        else
        {
            componentsContent.gameObject.SetActive(true);
            if (userTech != null && userTech.IsResearching)
            {
                progressBar.gameObject.SetActive(true);
            }
            else
            {
                bnBuyCompleted.gameObject.SetActive(true);
            }
        }

        var imperialsCost = Calculator.CalcTechResearchCostImperials(tech, userTech);
        if (imperialsCost == 0)
        {
            bnBuyCompleted.SetBtnImageColor(new Color(0, 0.65f, 0.3f));
            // The imperial price, or the free label when the cost is zero, goes into
            // instantMakeImp.
            instantMakeImp.text = "Ships.FreeBoost".Localize();
            instantMakeBtnImpImage.gameObject.SetActive(false);
        }
        else
        {
            bnBuyCompleted.SetBtnImageColor(UnityConstants.StandardBtnColor);
            instantMakeImp.text = imperialsCost.NumToShortStr();
            instantMakeBtnImpImage.gameObject.SetActive(true);
        }

        // The bar follows whatever technology the user is currently researching, which may differ
        // from the one displayed.
        if (studyingTech != null && studyingTech.IsResearching)
        {
            dtStartTime = studyingTech.ResearchStartDate;
            dtEndTime = studyingTech.ResearchEndDate;
            progressBar.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Resets the panel to a blank baseline before each fill. It hides every optional button,
    /// restores default labels and colors that fillers overwrite, makes the image transparent and
    /// clears the progress dates, so ProgressTimer hides the bar until a filler sets new dates.
    /// </summary>
    void Clean()
    {
        plusMinusChanger.gameObject.SetActive(false);
        bnBuyCompleted.gameObject.SetActive(false);
        bnMake.gameObject.SetActive(false);
        bnBoost.gameObject.SetActive(false);
        bnDel.gameObject.SetActive(false);
        bnWorldShield.gameObject.SetActive(false);
        bnPirateShield.gameObject.SetActive(false);
        bnPlus.gameObject.SetActive(false);
        bnMinus.gameObject.SetActive(false);
        bnConstructShip.gameObject.SetActive(false);
        infoText.gameObject.SetActive(false);
        bnUpgrade.gameObject.SetActive(false);
        instantMakeImp.gameObject.SetActive(true);

        bnDeepInfo.interactable = true;
        makeBtnClocksImage.gameObject.SetActive(true);
        instantMakeBtnImpImage.gameObject.SetActive(true);
        bnBuyCompleted.SetBtnImageColor(UnityConstants.StandardBtnColor);
        // Demolish and Boost labels are rewritten by some fillers (demolish reasons, base-level
        // warnings), so they are reset here.
        bnDel.GetComponentInChildren<Text>(true).text = "ModuleInfo.Demolish".Localize();
        bnBoost.GetComponentInChildren<Text>(true).text = "ModuleInfo.BoostConstruction".Localize();

        lbCaption.text = string.Empty;
        lbDesc.text = string.Empty;
        image.color = new Color(0, 0, 0, 0);
        dtEndTime = null;
        dtStartTime = null;
    }

    /// <summary>
    /// Resets a freshly shown panel, including the ship quantity, which Clean does not touch
    /// because Fill must keep it across refills.
    /// </summary>
    private void SetDefaultValues()
    {
        Clean();

        // Default order quantity for ship views. FillShipComp parses this text.
        orderedQuantityTxt.text = "10";
        dtStartTime = null;
        dtEndTime = null;
    }

    /// <summary>
    /// Handles a click on one cost row. Resource rows open the card selector for that resource
    /// type. The technology row opens the required technology in this info window and saves the
    /// current object so Back returns to it.
    /// </summary>
    void OnBuyBtnClick(ComponentItem componentItem)
    {
        switch (componentItem.componentType)
        {
            case ComponentType.DarkMatter:
                IUMobileApp.CurrentCardType = CardType.DarkMatter;
                cardSelector.Show(gameObject, BoosterCallerType.None, true);
                break;
            case ComponentType.Silver:
                IUMobileApp.CurrentCardType = CardType.Silver;
                cardSelector.Show(gameObject, BoosterCallerType.None, true);
                break;
            case ComponentType.Alloys:
                IUMobileApp.CurrentCardType = CardType.Alloys;
                cardSelector.Show(gameObject, BoosterCallerType.None, true);
                break;
            case ComponentType.Electronics:
                IUMobileApp.CurrentCardType = CardType.Electronics;
                cardSelector.Show(gameObject, BoosterCallerType.None, true);
                break;
            // The enum member is spelled Heluim while the card type is Helium; both names are used
            // exactly as declared.
            case ComponentType.Heluim:
                IUMobileApp.CurrentCardType = CardType.Helium;
                cardSelector.Show(gameObject, BoosterCallerType.None, true);
                break;
            case ComponentType.Technology:
                var techId = componentItem.id;
                var techToShow = IUMobileApp.Repo.TechnologyRepo.GetById(techId);
                // The save flag pushes the current object onto the history without replacing
                // parentWin, so repeated prerequisite jumps form a chain that Back unwinds.
                FindObjectOfType<MainCanvas>().objectInfo.Show(gameObject, techToShow, objectToShow, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Lowers the quantity by a step that depends on its size: 1 up to 10, 5 up to 50, 10 up to
    /// 100, 50 up to 500, then 100. The result never drops below 1. For example, 10 → 9, 15 → 10,
    /// 60 → 50 and 600 → 500. Fill then reprices everything.
    /// </summary>
    private void OnMinusBtnClick()
    {
        orderedQuantity = int.Parse(orderedQuantityTxt.text);

        // The value 10 itself takes the first branch, so going down from 10 goes one at a time.
        if (orderedQuantity <= 10)
            orderedQuantity--;
        else if (orderedQuantity >= 10 && orderedQuantity <= 50)
            orderedQuantity -= 5;
        else if (orderedQuantity > 50 && orderedQuantity <= 100)
            orderedQuantity -= 10;
        else if (orderedQuantity > 100 && orderedQuantity <= 500)
            orderedQuantity -= 50;
        else if (orderedQuantity > 500)
            orderedQuantity -= 100;

        // Keeps the quantity at least 1. For example, 1 → 0 is raised back to 1.
        if (orderedQuantity < 1)
            orderedQuantity = 1;

        orderedQuantityTxt.text = orderedQuantity.ToString();
        Fill();
    }

    /// <summary>
    /// Raises the quantity by a step that depends on its size: 1 below 10, 5 below 50, 10 below
    /// 100, 50 below 500, then 100, capped at 10000. For example, 9 → 10, 45 → 50, 95 → 105 and
    /// 10000 → 10100, which is capped back to 10000.
    /// </summary>
    private void OnPlusBtnClick()
    {
        orderedQuantity = int.Parse(orderedQuantityTxt.text);

        if (orderedQuantity < 10)
            orderedQuantity++;
        else if (orderedQuantity >= 10 && orderedQuantity < 50)
            orderedQuantity += 5;
        else if (orderedQuantity >= 50 && orderedQuantity < 100)
            orderedQuantity += 10;
        else if (orderedQuantity >= 100 && orderedQuantity < 500)
            orderedQuantity += 50;
        else if (orderedQuantity >= 500)
            orderedQuantity += 100;

        // Upper limit on the order quantity.
        if (orderedQuantity > 10000)
            orderedQuantity = 10000;

        orderedQuantityTxt.text = orderedQuantity.ToString();
        Fill();
    }

    /// <summary>
    /// Returns to the most recent non-null object in the history, or to the parent window when none
    /// is left. Re-showing an object pushes a null entry (prevObject is null with the save flag
    /// set), which is why the loop pops past nulls. Example: Module → Tech A → Tech B; Back from B
    /// pops A and shows it, and the next Back pops null, then Module.
    /// </summary>
    void OnGoBackBtnClick()
    {
        object parentObjInfo = null;

        if (parentObjectsInfo.Count > 0)
        {
            do
            {
                parentObjInfo = parentObjectsInfo.Pop();
            }
            while (parentObjInfo == null && parentObjectsInfo.Count > 0);
        }

        // An empty or all-null history means there is no earlier object, so the stored parent
        // window is reopened instead.
        if (parentObjInfo == null)
        {
            FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false);
        }
        else
        {
            Show(parentWin, parentObjInfo, null, true);
        }
    }
}
