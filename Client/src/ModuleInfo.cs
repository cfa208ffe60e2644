/*
 * Shows a details window for one space-station module type, or for a blueprint of that type when
 * the user owns no such module yet. Show loads the module, its per-type components, the required
 * technology and its bonus, then opens the window. OnEnable, which reads what Show stored, places
 * the 3D model and fills the labels, stats and buttons. Update reacts to change notifications: a
 * Module change reloads the records and redraws everything, a User change redraws resource
 * requirements and buttons, and with no Module change the construction progress bar ticks each
 * frame. Button handlers send server requests or open other windows such as card selectors, the
 * ship selector and the tech info.
 */
using Entities;
using SharedLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.UI;

public class ModuleInfo : MonoBehaviour {

    public UI3DCamera ui3DCamera;

    public SpaceStation spaceStation;

    public CardSelector cardSelector;

    public ShipSelector shipSelector;

    public TechInfo techInfo;

    public Text moduleTxt;

    public Text nameTxt;

    public Text descTxt;

    public Text moduleInfoText;

    public Image img;

    public GameObject componentsContent;
    public Button demolishBtn;

    public Button buyCompletedBtn;

    public Button boostConstructionBtn;

    public Button constructUpgradeBtn;

    public Button constructShipBtn;

    public Button activateWorldShieldBtn;

    public Text timeTxt;

    public Text headerRequiredTxt;

    public Text headerAvailableTxt;

    public Text infoTxt;

    public Text levelNameTxt;

    public Text levelValueTxt;

    public Text quantityNameTxt;

    public Text quantityValueTxt;

    public Text maxQuantityNameTxt;

    public Text maxQuantityValueTxt;

    public Text militaryTxt;

    public Text hitpointsNameTxt;

    public Text hitpointsValueTxt;

    public Text armamentPowerNameTxt;

    public Text armamentPowerValueTxt;

    public Text armourPowerNameTxt;

    public Text armourPowerValueTxt;

    public Text miscTxt;

    public Text productionPowerTxt;

    public Text productionPowerValueTxt;

    public Text warehouseVolumeTxt;

    public Text warehouseVolumeValueTxt;

    public Text ratingPtsNameTxt;

    public Text ratingPtsValueTxt;

    public GameObject bonusGameObject;

    public Text bonusTxt;

    public Text goBackBtnTxt;

    public Text timeLeftValueTxt;

    public GameObject progressBar;

    public RectTransform bar;

    public Image constructTimeImg;

    public Image buyImperialsImg;

    public SpaceStation spaceStationScript;

    /// <summary>
    /// Set whenever the notifier reports a change to User data, such as assets. Update then redraws
    /// the resource requirements and the button states.
    /// </summary>
    ChangeChecker changeCheckerUser = new ChangeChecker();

    /// <summary>
    /// Set whenever the notifier reports a change to Module data. Update then reloads module
    /// records and redraws the whole window.
    /// </summary>
    ChangeChecker changeCheckerModule = new ChangeChecker();

    /// <summary>
    /// Window that OnCloseBtnClick returns to, given by the caller of Show.
    /// </summary>
    private GameObject parentWin;
    /// <summary>
    /// Null while the window shows a blueprint. Otherwise it is reloaded from the repository on
    /// each Module change, so the display follows server updates.
    /// </summary>
    private Module module;
    /// <summary>
    /// Per-type data (model index, type, required tech, bonus) that every Calculator call and label
    /// uses. Show must set it before the window is enabled.
    /// </summary>
    private ModuleComponents moduleComponents;
    /// <summary>
    /// The user's module under construction, of any type and not only the one shown. While it is
    /// non-null, construct and buy are hidden on every module window.
    /// </summary>
    private Module moduleUnderConstr;
    private Technology tech;
    private UserResearchedTechnology urt;
    /// <summary>
    /// Bonus of the required technology, set in Show. PrintInfo replaces it with the module's own
    /// bonus when the module type provides one.
    /// </summary>
    private Bonus bonus;
    private LayoutElement barLayoutElement;
    /// <summary>
    /// Raised by BuyCompletedCallback and cleared by the next Module change in Update, which then
    /// shows the newest bought module instead of reloading the old id.
    /// </summary>
    private bool isModuleBought = false;

    /// <summary>
    /// Index 0 is the button label and index 1 the time or cost text. SetButtonsState writes both
    /// and relies on this order of children.
    /// </summary>
    private Text[] constructTxtObjs;
    private Text[] buyTxtObjs;

    void Awake() {
        // Listeners are registered in Awake, so changes are recorded even while the window is
        // inactive. The first Update after reopening can then see a pending change.
        ChangeNotifier.AddListener(changeCheckerUser, typeof(User));
        ChangeNotifier.AddListener(changeCheckerModule, typeof(Module));

        // For performance reasons we cache text components of constructUpgradeBtn and buyCompletedBtn
        // InitUI() is called on each BD request
        constructTxtObjs = constructUpgradeBtn.GetComponentsInChildren<Text>(true);
        // Passing true includes inactive children, so the cost text is found even while
        // SetButtonsState has hidden it.
        buyTxtObjs = buyCompletedBtn.GetComponentsInChildren<Text>(true);
    }

    // Unity's method
    void OnDestroy() {
        // Unregistering here stops the notifier from keeping these checkers alive after the window
        // is destroyed.
        ChangeNotifier.RemoveListeners(changeCheckerUser);
        ChangeNotifier.RemoveListeners(changeCheckerModule);
    }

    void OnEnable() {
        // The researched-technology record and the construction state are re-read on each opening,
        // because they may have changed while the window was hidden.
        urt = tech == null ? null : IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.Id);
        moduleUnderConstr = IUMobileApp.Repo.ModuleRepo.GetUserModuleUnderConstruction(IUMobileApp.User.Id);

        ui3DCamera.Clear3DObjects();
        // The model comes from the station's prefab list at the type's ModelIndex and is drawn
        // through the 3D UI camera into the image's rect. OnDisable clears it again.
        ui3DCamera.AddObject(spaceStation.buildings3dPrefabs[moduleComponents.ModelIndex].gameObject, img.rectTransform);

        // InitUI sets the static labels first. PrintInfo then fills values and buttons, and
        // PrintProgressBar shows or hides the bar from the moduleUnderConstr loaded just above.
        InitUI();
        PrintInfo();
        PrintProgressBar();
    }

    void OnDisable() {
        ui3DCamera.Clear3DObjects();
    }

    void Update() {
        // we don't need to use change checker Modules, it's just a workaround for data base refreshing 
        // when gui is active!
        if (changeCheckerModule.IsUpdated) {
            // Reloaded first, because the switch from blueprint to module below compares its type
            // with the type shown.
            moduleUnderConstr = IUMobileApp.Repo.ModuleRepo.GetUserModuleUnderConstruction(IUMobileApp.User.Id);
            // When the window opened on a blueprint, module is null. It is switched to the module
            // under construction of the same type so later refreshes follow the real record.
            if (module == null && moduleUnderConstr != null && moduleUnderConstr.Type == moduleComponents.Type) {
                // We can have no module castings if this is a moduleUnderConstruction!
                module = IUMobileApp.Repo.ModuleRepo.GetById(moduleUnderConstr.Id);
            }
            // A purchase takes priority over the plain reload by id. A blueprint that was just
            // bought has no id yet to reload.
            if (isModuleBought) {
                isModuleBought = false;
                // We need to show last created module(which we just bought)
                module = IUMobileApp.Repo.ModuleRepo.GetLastUserModuleBought(IUMobileApp.User.Id);
            }
            else if (module != null) {
                // Reloading by the stored id picks up a new level or construction state sent by
                // the server.
                module = IUMobileApp.Repo.ModuleRepo.GetById(module.Id);
            }

            // The labels are reset because InitUI switches the header between blueprint and module
            // when module changes from null.
            InitUI();
            PrintInfo();
        }
        else {
            // With no Module change, only the remaining time and bar width are recomputed, from
            // the shared clock each frame.
            PrintProgressBar();
        }

        // there are changes with assets for user
        if (changeCheckerUser.IsUpdated) {
            // Level -1 marks a blueprint. Each required amount is computed for the module's next
            // step by Calculator, and the requirements list is redrawn with OnBuyBtnClick as the
            // handler for buying a missing resource.
            UnityUtils.PrintComponents(componentsContent, module == null ? -1 : module.Level,
                Calculator.CalcModuleReqDarkMatter(module, moduleComponents),
                Calculator.CalcModuleReqSilver(module, moduleComponents),
                Calculator.CalcModuleReqAlloys(module, moduleComponents),
                Calculator.CalcModuleReqElectronics(module, moduleComponents),
                Calculator.CalcModuleReqHelium(module, moduleComponents),
                tech, urt, OnBuyBtnClick, false);
            // The button checks depend on the user's resources, so they are re-run whenever User
            // data changes.
            SetButtonsState();
        }
    }

    /// <summary>
    /// The window always opens with the ship button hidden. PrintInfo shows it again only for a
    /// Spaceshipyard.
    /// </summary>
    public void Show(GameObject parentWindow, int moduleId, ModuleType moduleType) {
        // Cached here for PrintProgressBar, which sizes the filled bar through its minWidth.
        barLayoutElement = bar.GetComponent<LayoutElement>();

        constructShipBtn.gameObject.SetActive(false);

        parentWin = parentWindow;
        isModuleBought = false;
        // The id is looked up as given. A blueprint is shown when the repository returns no module
        // for it.
        module = IUMobileApp.Repo.ModuleRepo.GetById(moduleId);
        moduleComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(moduleType);
        moduleUnderConstr = IUMobileApp.Repo.ModuleRepo.GetUserModuleUnderConstruction(IUMobileApp.User.Id);

        // Types with no required technology leave tech null, and then urt and bonus are null too.
        tech = IUMobileApp.Repo.TechnologyRepo.GetById(moduleComponents.ReqTechnologyId);
        if (tech == null) {
            urt = null;
        }
        else {
            urt = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.Id);
        }

        // The nullable bonus id is unwrapped only after its null check, so GetValueOrDefault never
        // yields a default id here.
        bonus = tech == null || tech.ProvidedBonusId == null ? null : IUMobileApp.Repo.BonusRepo.GetById(tech.ProvidedBonusId.GetValueOrDefault());

        // Opening the window enables it, which runs OnEnable with the fields just set.
        GameObject.FindObjectOfType<MainCanvas>().OpenWindow(gameObject);
    }

    private void InitUI() {
        if (module == null) {
            // The header tells a blueprint, which is not yet built, from an owned module.
            moduleTxt.text = UnityUtils.Localize("ModuleInfo.ModuleBlueprint");
        }
        else {
            moduleTxt.text = UnityUtils.Localize("ModuleInfo.Module");
        }

        nameTxt.text = UnityUtils.Localize(moduleComponents.Type.GetDescription());

        // The description key comes from the type's key. For example "ModuleType.ScienceLab" becomes
        // "ModuleInfo.ScienceLabDescription".
        string key = moduleComponents.Type.GetDescription();
        // Replace acts on every "ModuleType" in the key, and the suffix is added after it.
        key = key.Replace("ModuleType", "ModuleInfo") + "Description";
        descTxt.text = UnityUtils.Localize(key);

        // GetComponentInChildren returns the first Text under each button, so only its main label
        // is set here. SetButtonsState may later replace it with an error message.
        buyCompletedBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("ModuleInfo.BuyCompleted");

        boostConstructionBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("ModuleInfo.BoostConstruction");
        constructUpgradeBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("ModuleInfo.Construct");
        demolishBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("ModuleInfo.Demolish");
        constructShipBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("ModuleInfo.ConstructShip");

        headerRequiredTxt.text = UnityUtils.Localize("Common.HeaderRequired");
        headerAvailableTxt.text = UnityUtils.Localize("Common.HeaderWarehouse");
        infoTxt.text = UnityUtils.Localize("ModuleInfo.Info");
        levelNameTxt.text = UnityUtils.Localize("Common.Level");
        quantityNameTxt.text = UnityUtils.Localize("Common.Quantity");
        maxQuantityNameTxt.text = UnityUtils.Localize("Common.MaxQuantity");
        militaryTxt.text = UnityUtils.Localize("ModuleInfo.Military");
        hitpointsNameTxt.text = UnityUtils.Localize("Common.Hitpoints");
        armamentPowerNameTxt.text = UnityUtils.Localize("Common.ArmamentPower");
        armourPowerNameTxt.text = UnityUtils.Localize("Common.ArmourPower");
        miscTxt.text = UnityUtils.Localize("ModuleInfo.Misc");
        productionPowerTxt.text = UnityUtils.Localize("Common.ProductionPower");
        warehouseVolumeTxt.text = UnityUtils.Localize("Common.WarehouseVolume");
        ratingPtsNameTxt.text = UnityUtils.Localize("Common.RatingPts");
        goBackBtnTxt.text = UnityUtils.Localize("Common.GoBack");
    }

    private void PrintInfo() {
        // SetButtonsState runs first so that the SpaceStation-type check below can override the
        // interactable flags it sets.
        SetButtonsState();
        UnityUtils.PrintComponents(componentsContent, module == null ? -1 : module.Level,
            Calculator.CalcModuleReqDarkMatter(module, moduleComponents),
            Calculator.CalcModuleReqSilver(module, moduleComponents),
            Calculator.CalcModuleReqAlloys(module, moduleComponents),
            Calculator.CalcModuleReqElectronics(module, moduleComponents),
            Calculator.CalcModuleReqHelium(module, moduleComponents),
            tech, urt, OnBuyBtnClick, false);

        // A module of the SpaceStation type can never be demolished or bought complete, whatever the
        // checks in SetButtonsState decided.
        if (moduleComponents.Type == ModuleType.SpaceStation) {
            demolishBtn.interactable = false;
            buyCompletedBtn.interactable = false;
        }

        // A user with no StarId looks up id 0. A null star leads to the "station is moving"
        // message for the four mining types.
        Star star = IUMobileApp.Repo.StarRepo.GetById(IUMobileApp.User.StarId.GetValueOrDefault());
        bool showInfoTxt = false;
        // Only the four mining and production types depend on the star. The note appears when the
        // star is missing or holds no amount of that type's resource. For example, a
        // HeliumExtractor at a star with Helium 0 shows "not enough resource".
        if (moduleComponents.Type == ModuleType.SilverMinerDrone) {
            if (star == null || star.Silver <= 0) {
                showInfoTxt = true;
            }
        }
        else if (moduleComponents.Type == ModuleType.HeliumExtractor) {
            if (star == null || star.Helium <= 0) {
                showInfoTxt = true;
            }
        }
        else if (moduleComponents.Type == ModuleType.ElectronicsFactory) {
            if (star == null || star.Electronics <= 0) {
                showInfoTxt = true;
            }
        }
        else if (moduleComponents.Type == ModuleType.AlloyWorks) {
            if (star == null || star.Alloys <= 0) {
                showInfoTxt = true;
            }
        }
        // Hidden for every other type and for stars that still hold the resource. In those cases
        // the text is left as it was.
        moduleInfoText.gameObject.SetActive(showInfoTxt);
        if (showInfoTxt && star == null) {
            moduleInfoText.text = UnityUtils.Localize("ModuleInfo.StationIsMovingForMining");
        }
        else if (showInfoTxt) {
            moduleInfoText.text = UnityUtils.Localize("ModuleInfo.NotEnoughtResource");
        }
        if (moduleComponents.ProvidedBonusId != null) {
            // if module is built, we need to show current bonus value
            // if module is under construct or not built or is upgrading, we need to show bonus value on next level
            bonus = IUMobileApp.Repo.BonusRepo.GetById(moduleComponents.ProvidedBonusId.GetValueOrDefault());
            // A built module shows its current value. Without a researched technology record, the
            // next-level value is shown instead.
            double bonusValue = Calculator.CalcModuleBonusValue(module, bonus);
            if (urt == null) {
                bonusValue = Calculator.CalcModuleBonusNextLevelValue(module, bonus);
            }


            // Values under 0.01 count as no bonus, so 0.004 prints "no bonus provided" and not a
            // rounded zero.
            if (bonusValue < 0.01) {
                bonusTxt.text = UnityUtils.Localize("Common.NoBonusProvided");
            }
            else {
                bonusTxt.text = UnityUtils.GetDescription(bonus, bonusValue);
            }
        }
        else {
            bonusTxt.text = UnityUtils.Localize("Common.NoBonusProvided");
        }

        // A blueprint has no level and shows "-".
        levelValueTxt.text = module == null ? "-" : UnityUtils.NumToShortStr(module.Level);
        // Counts every module of this type the user owns, so a blueprint shows 0.
        quantityValueTxt.text = UnityUtils.NumToShortStr(IUMobileApp.Repo.ModuleRepo.GetUserModulesOfType(IUMobileApp.User.Id, moduleComponents.Type).Count());
        // The first SpaceStation-type module supplies the level that limits how many modules of each type
        // the user may own.
        Module spaceStationModule = IUMobileApp.Repo.ModuleRepo.GetUserModulesOfType(IUMobileApp.User.Id, ModuleType.SpaceStation).FirstOrDefault(); // to get React level
        // The limit depends on that station level and on the type's components.
        maxQuantityValueTxt.text = Calculator.GetModulesMaxCounts(spaceStationModule.Level, moduleComponents).ToString();

        List<UserBonus> userBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseModulesHitpoints).ToList();
        // Each stat call gets only the user bonuses of its matching bonus type, re-queried by type
        // before each calculation.
        hitpointsValueTxt.text = UnityUtils.NumToShortStr(Calculator.CalcModuleHitPoints(module, moduleComponents, userBonuses));

        userBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseModulesWarehouses).ToList();
        // The volume shown is the protected storage summed over every resource type.
        warehouseVolumeValueTxt.text = UnityUtils.NumToShortStr(Enum.GetValues(typeof(ResourceType)).Cast<ResourceType>().Sum(r => Calculator.CalcModuleProtectedWarehouseVolume(module, moduleComponents, r, userBonuses)));

        userBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseAddedRatingPts).ToList();
        ratingPtsValueTxt.text = UnityUtils.NumToShortStr(Calculator.CalcModuleAddedRatingPts(module, moduleComponents, userBonuses));

        // One production-power value is computed for all types. The switch below decides which
        // column shows it: armament for weapons, armour for shields, production for miners and
        // factories. Types not listed keep whatever values the labels held before.
        userBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseResourcesMining).ToList();
        string prodPower = Calculator.CalcModuleProductionPower(module, moduleComponents, userBonuses).ToString();
        switch (moduleComponents.Type) {
            case ModuleType.SpaceStation:
            case ModuleType.SpaceshipsDock:
            case ModuleType.Congress:
            case ModuleType.ScienceLab:
                armamentPowerValueTxt.text = "0";
                armourPowerValueTxt.text = "0";
                productionPowerValueTxt.text = "0";
                break;
            case ModuleType.SilverMinerDrone:
            case ModuleType.AlloyWorks:
            case ModuleType.ElectronicsFactory:
            case ModuleType.HeliumExtractor:
                armamentPowerValueTxt.text = "0";
                armourPowerValueTxt.text = "0";
                productionPowerValueTxt.text = prodPower;
                break;
            case ModuleType.Spaceshipyard:
                // Re-shown here after Show hid it. It stays visible until the window is opened
                // again through Show.
                constructShipBtn.gameObject.SetActive(true);
                // player can't construct ship if module COMPLETELY under construction/upgrade or we've ship under construct
                Ship shipUnderConstr = IUMobileApp.Repo.ShipRepo.GetUserShipUnderConstruction(IUMobileApp.User.Id);
                // Ships can be built only from a Spaceshipyard that exists, is not in its first
                // construction (level 0), and when no ship is already being built. An upgrade
                // above level 0 still allows it.
                if (module == null || (module.Level == 0 && module.IsUnderConstruction) || shipUnderConstr != null) {
                    // For example, a yard upgrading from level 2 keeps the button active, but a
                    // new yard at level 0 under construction disables it.
                    constructShipBtn.interactable = false;
                }
                else {
                    constructShipBtn.interactable = true;
                }

                armamentPowerValueTxt.text = "0";
                armourPowerValueTxt.text = "0";
                productionPowerValueTxt.text = prodPower;
                break;
            case ModuleType.MissilesLauncher:
            case ModuleType.GunArmament:
            case ModuleType.BlasterArmament:
            case ModuleType.LaserArmament:
                armamentPowerValueTxt.text = prodPower;
                armourPowerValueTxt.text = "0";
                productionPowerValueTxt.text = "0";
                break;
            case ModuleType.EnergyShield:
            case ModuleType.ThermalShield:
            case ModuleType.HeavyArmour:
            case ModuleType.AntiMissileSystem:
                armamentPowerValueTxt.text = "0";
                armourPowerValueTxt.text = prodPower;
                productionPowerValueTxt.text = "0";
                break;
            default:
                break;
        }

        userBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.DecreaseModulesConstructionTime).ToList();
        // Time for the next step, either building the blueprint or the next upgrade, shortened by
        // the user's construction-time bonuses.
        timeTxt.text = Calculator.CalcModuleConstructionOrUpgradeTimeSec(module, moduleComponents, userBonuses).ConvertSecToTimeStr();
    }

    // Allows to buy "ActiveShield" card
    public void OnBuySpaceStationProtectionClick() {
        // The card type is set globally before the selector opens, and the selector is told the
        // caller is station protection.
        IUMobileApp.CurrentCardType = CardType.SpaceStationProtection;
        cardSelector.Show(gameObject, BoosterCallerType.SpaceStationProtection, true, false);
    }

    private void PrintProgressBar() {
        if (moduleUnderConstr != null) {
            // Both the end date and SharedTime.Now come from the shared clock. An end date already
            // passed gives a negative span, which is clamped to 0 below.
            TimeSpan timeSpan = moduleUnderConstr.ConstructionEndDate - SharedTime.Now;
            int secondsLeft = (int)(timeSpan.TotalSeconds);
            secondsLeft = secondsLeft < 0 ? 0 : secondsLeft;

            // Level 0 means the module is being built for the first time. A higher level means an
            // upgrade.
            if (moduleUnderConstr.Level == 0) {
                timeLeftValueTxt.text = UnityUtils.Localize("ModuleInfo.UnderConstruction");
            }
            else {
                timeLeftValueTxt.text = UnityUtils.Localize("ModuleInfo.UnderUpgrade");
            }

            // The label names the module actually under construction, which can be of another type
            // than the one in this window.
            ModuleComponents mComponent = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(moduleUnderConstr.Type);
            timeLeftValueTxt.text += " " + UnityUtils.Localize(mComponent.Type.GetDescription()) + " - " + secondsLeft.ConvertSecToTimeStr();

            // The percentage is read on a 0–100 scale, hence the factor 0.01. For example, 50 on a
            // 300-pixel bar gives 150, and 100 would give 300, which the cap below lowers to 288.
            double percentage = Calculator.CalcElapsedTimePercentage(moduleUnderConstr.ConstructionStartDate, moduleUnderConstr.ConstructionEndDate);
            int barMaxWidth = (int)progressBar.GetComponent<RectTransform>().rect.width;
            int newWidth = (int)(barMaxWidth * percentage * 0.01);
            // -12 comes from horizontalOverflow = VerticalWrapMode.Overflow in Text props. 
            // Otherwise it crops the Progress Bar by size of the Text underlined
            newWidth = newWidth > barMaxWidth - 12 ? barMaxWidth - 12 : newWidth;
            // The bar's width is driven through the layout element's minWidth, not the
            // RectTransform, so the layout group sizes it.
            barLayoutElement.minWidth = newWidth;

            progressBar.gameObject.SetActive(true);
        }
        else {
            progressBar.gameObject.SetActive(false);
        }
    }

    private void SetButtonsState() {
        if (moduleComponents.Type == ModuleType.SpaceStation) {
            // The shield button label joins the localized text with the user's remaining
            // protection time, as returned by Map.
            activateWorldShieldBtn.gameObject.SetActive(true);
            activateWorldShieldBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("ModuleInfo.ActiveShied") + Map.GetUserProtectionTimeLeftLine(IUMobileApp.User);
        }
        else {
            activateWorldShieldBtn.gameObject.SetActive(false);
        }

        if (moduleUnderConstr != null) {
            // While any of the user's modules is building, demolish, construct and buy-complete
            // are blocked. Only boosting the current construction is offered.
            demolishBtn.interactable = false;
            constructUpgradeBtn.gameObject.SetActive(false);
            buyCompletedBtn.gameObject.SetActive(false);
            boostConstructionBtn.gameObject.SetActive(true);
            progressBar.gameObject.SetActive(true);
            bonusGameObject.gameObject.SetActive(false);
        }
        else {
            boostConstructionBtn.gameObject.SetActive(false);
            constructUpgradeBtn.gameObject.SetActive(true);
            progressBar.gameObject.SetActive(false);
            demolishBtn.gameObject.SetActive(true);
            // Out of construction, the default is that all actions are visible. The checks below
            // then enable or disable each one and may replace its label with the error text.
            bonusTxt.gameObject.SetActive(true);
            buyCompletedBtn.gameObject.SetActive(true);
            bonusGameObject.gameObject.SetActive(true);

            string errMsg;
            var verification = new Verification(IUMobileApp.Repo);

            if (module == null) {
                demolishBtn.gameObject.SetActive(false);

                // The check uses placeholder coordinates 0,0 and rotation Deg0, and the final
                // false argument. On failure, errMsg holds a localization key that is shown in red
                // on the button.
                if (verification.CanConstructModule(out errMsg, IUMobileApp.User, 0, 0, ModuleRotation.Deg0, moduleComponents.Type, moduleComponents, false)) {
                    constructUpgradeBtn.interactable = true;
                    constructTxtObjs[0].text = UnityUtils.Localize("ModuleInfo.Construct");
                    constructTxtObjs[0].color = Color.white;
                    constructTxtObjs[1].gameObject.SetActive(true);
                    constructTimeImg.gameObject.SetActive(true);

                    // These buy labels are set again by the CanBuyModule check just below. Only
                    // that check decides the final state of the buy button.
                    buyTxtObjs[0].text = UnityUtils.Localize("ModuleInfo.BuyCompleted");
                    buyTxtObjs[0].color = UnityConstants.HeaderTxtColor;
                    buyTxtObjs[1].gameObject.SetActive(true);
                    buyImperialsImg.gameObject.SetActive(true);
                }
                else {
                    constructUpgradeBtn.interactable = false;
                    // The time text and clock icon are hidden so that the error message takes the
                    // button's whole width.
                    constructTxtObjs[0].text = UnityUtils.Localize(errMsg);
                    constructTxtObjs[0].color = Color.red;
                    constructTxtObjs[1].gameObject.SetActive(false);
                    constructTimeImg.gameObject.SetActive(false);

                    buyTxtObjs[0].text = UnityUtils.Localize(errMsg);
                    buyTxtObjs[0].color = Color.red;
                    buyTxtObjs[1].gameObject.SetActive(false);
                    buyImperialsImg.gameObject.SetActive(false);
                }

                if (verification.CanBuyModule(out errMsg, IUMobileApp.User, 0, 0, ModuleRotation.Deg0, moduleComponents.Type, moduleComponents, false)) {
                    buyTxtObjs[0].text = UnityUtils.Localize("ModuleInfo.BuyCompleted");
                    buyTxtObjs[0].color = UnityConstants.HeaderTxtColor;
                    buyTxtObjs[1].gameObject.SetActive(true);
                    buyImperialsImg.gameObject.SetActive(true);
                    buyCompletedBtn.interactable = true;
                }
                else {
                    buyTxtObjs[0].text = UnityUtils.Localize(errMsg);
                    buyTxtObjs[0].color = Color.red;
                    buyTxtObjs[1].gameObject.SetActive(false);
                    buyImperialsImg.gameObject.SetActive(false);
                    buyCompletedBtn.interactable = false;
                }

            }
            else {
                // For an owned module the same buttons are relabelled as upgrade and buy-upgraded.
                // Their labels stay normal even when the checks below disable them.
                constructTxtObjs[0].text = UnityUtils.Localize("ModuleInfo.Upgrade");
                constructTxtObjs[0].color = Color.white;
                constructTxtObjs[1].gameObject.SetActive(true);

                buyTxtObjs[0].text = UnityUtils.Localize("ModuleInfo.BuyUpgraded");
                buyTxtObjs[0].color = UnityConstants.HeaderTxtColor;
                buyTxtObjs[1].gameObject.SetActive(true);
                buyImperialsImg.gameObject.SetActive(true);

                if (verification.CanUpgradeModule(IUMobileApp.User, module)) {
                    constructUpgradeBtn.interactable = true;
                }
                else {
                    constructUpgradeBtn.interactable = false;
                }

                // All of the user's modules are passed so that the demolish check can look at the
                // rest of the station.
                IEnumerable<Module> exciptedModules = IUMobileApp.Repo.ModuleRepo.GetUserModules(IUMobileApp.User.Id);
                // The label and colour are reset first, so a red error from an earlier check does
                // not remain once demolition becomes allowed.
                demolishBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("ModuleInfo.Demolish");
                demolishBtn.GetComponentInChildren<Text>().color = Color.white;
                if (!verification.CanDemolishModule(IUMobileApp.User, moduleComponents, module, exciptedModules, true, out errMsg)) {
                    demolishBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize(errMsg);
                    demolishBtn.GetComponentInChildren<Text>().color = Color.red;
                    demolishBtn.interactable = false;
                }
                else {
                    demolishBtn.interactable = true;
                }

                if (verification.CanBuyModuleUpgrade(IUMobileApp.User, module)) {
                    buyCompletedBtn.interactable = true;
                }
                else {
                    buyCompletedBtn.interactable = false;
                }
            }

            // The cost and time texts are filled for both blueprint and owned module, even when
            // the checks above hid them.
            List<UserBonus> userBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.DecreaseModulesConstructionTime).ToList();
            constructTxtObjs[1].text = Calculator.CalcModuleConstructionOrUpgradeTimeSec(module, moduleComponents, userBonuses).ConvertSecToTimeStr();
            buyTxtObjs[1].text = UnityUtils.NumToShortStr(Calculator.CalcModuleCostImperials(module, moduleComponents));
        }
    }

    public void OnDemolishModuleBtnClick() {
        // The callback closes every window, whether or not the request was dispatched, and it
        // ignores the result. The window is rebuilt after the change notifications that follow.
        PhotonClient.Instance.SendRequest<bool>(RequestCode.DemolishModule,
                (isDispatched, msg, dummy) => {
                    GameObject.FindObjectOfType<MainCanvas>().CloseWindows();
                },
                module.Id);
    }

    public void OnConstructUpgradeBtnClick() {
        if (module == null) {
            // A blueprint cannot be built without a position, so the station view is opened to
            // place it instead of sending a request.
            spaceStationScript.ShowForConstruct(gameObject, moduleComponents.Type);
        }
        else {
            // The final false is the same argument the buy path sets to true for an upgrade paid
            // in imperials. No callback is passed, so the window refreshes only through the Module
            // change checker.
            PhotonClient.Instance.SendRequest<int>(RequestCode.UpgradeModule, null, module.Id, false);
        }
    }

    public void OnBuyCompletedBtnClick() {

        // The purchase starts only after the user confirms spending imperials in the dialog.
        GameObject.FindObjectOfType<MainCanvas>().okNotificationDialog.Show(null, UnityUtils.Localize("Common.DoYouWantToSpendIMP"),
            () => {
                if (module == null) {
                    // Callback calls when Module is created
                    spaceStationScript.ShowForConstruct(gameObject, moduleComponents.Type, true, BuyCompletedCallback);
                }
                else {
                    // Callback calls when Module is updated
                    PhotonClient.Instance.SendRequest<int>(RequestCode.UpgradeModule, BuyCompletedCallback, module.Id, true);
                }
            });
    }

    // event handler for PhotonClient
    public void BuyCompletedCallback(bool isDispatched, string msg, int researchTimeSec) {
        // Only a dispatched request raises the flag. The next Module change in Update then loads
        // the last bought module.
        if (isDispatched) {
            isModuleBought = true;
        }
    }

    public void OnBoostConstructionBtnClick() {
        IUMobileApp.CurrentCardType = CardType.Booster;
        // The selector is given the scene object named "ModuleInfo" as the window to come back to,
        // found by name rather than through gameObject.
        GameObject o = GameObject.Find("ModuleInfo");
        cardSelector.Show(o, BoosterCallerType.ConstructModule, false, false);
    }

    public void OnBuyBtnClick(ComponentItem componentItem) {
        // Each resource row opens the card selector for the matching card type. A technology row
        // opens its details by id instead. Other component types do nothing.
        switch (componentItem.componentType) {
            case ComponentType.DarkMatter:
                IUMobileApp.CurrentCardType = CardType.DarkMatter;
                cardSelector.Show(gameObject, BoosterCallerType.None, true, false);
                break;
            case ComponentType.Silver:
                IUMobileApp.CurrentCardType = CardType.Silver;
                cardSelector.Show(gameObject, BoosterCallerType.None, true, false);
                break;
            case ComponentType.Alloys:
                IUMobileApp.CurrentCardType = CardType.Alloys;
                cardSelector.Show(gameObject, BoosterCallerType.None, true, false);
                break;
            case ComponentType.Electronics:
                IUMobileApp.CurrentCardType = CardType.Electronics;
                cardSelector.Show(gameObject, BoosterCallerType.None, true, false);
                break;
            case ComponentType.Heluim:
                IUMobileApp.CurrentCardType = CardType.Helium;
                cardSelector.Show(gameObject, BoosterCallerType.None, true, false);
                break;
            case ComponentType.Technology:
                GameObject o = GameObject.Find("ModuleInfo");
                techInfo.Show(o, componentItem.id);
                break;
            default: break;
        }
    }

    public void OnConstructShipBtnClick() {
        shipSelector.Show(gameObject);
    }

    public void OnCloseBtnClick() {
        // Closing reopens the window given to Show rather than only hiding this one.
        GameObject.FindObjectOfType<MainCanvas>().OpenWindow(parentWin);
    }

}
