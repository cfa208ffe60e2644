/*
 * Shows a window for one ship type, either as an owned ship or as a blueprint. It lets the player
 * construct, buy outright, speed up or decommission ships in a chosen quantity. Show loads the
 * ship, its type data, any ship under construction and the required technology into fields, then
 * opens the window. OnEnable, Update and the plus/minus handlers redraw from those fields through
 * InitUI, PrintInfo, SetButtonsState and PrintProgressBar. Two ChangeCheckers registered in Awake
 * drive the redraws in Update. Server requests go through PhotonClient, and a dispatched buy sets
 * isShipBought so that the next ship change shows the newly bought ship.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using UnityEngine;
using UnityEngine.UI;
using SharedLib;

public class ShipInfo : MonoBehaviour
{
    public UI3DCamera ui3DCamera; // Reference UI3DCamera

    // Отсылка на BattleScript
    public BattleScript battle;
    /// <summary>
    /// Opened by OnBoostConstructionBtnClick and by OnBuyBtnClick for resource components.
    /// </summary>
    public CardSelector cardSelector;
    /// <summary>
    /// Opened by OnBuyBtnClick when a Technology component row is clicked.
    /// </summary>
    public TechInfo techInfo;

    /// <summary>
    /// Container filled by UnityUtils.PrintComponents with the resources the order needs, scaled by
    /// orderedQuantity.
    /// </summary>
    public GameObject componentsContent;
    public GameObject progressBar; // Ссылка на объект progressBar
    public RectTransform bar;      // Ссылка на объект bar
    public Text shipTxt;
    public Text nameTxt;
    public Image img;
    public Text descTxt;

    public Text headerRequiredTxt;
    public Text headerAvailableTxt;

    public Text infoTxt;
    public Text speedNameTxt;
    public Text speedValueTxt;
    public Text quantityNameTxt;
    public Text quantityValueTxt;
    public Text maintenanceNameTxt;
    public Text maintenanceValueTxt;

    public Text militaryTxt;
    public Text hitpointsNameTxt;
    public Text hitpointsValueTxt;
    public Text armamentPowerNameTxt;
    public Text armamentPowerValueTxt;
    public Text armourPowerNameTxt;
    public Text armourPowerValueTxt;

    public Text miscTxt;
    public Text miningPowerNameTxt;
    public Text miningPowerValueTxt;
    public Text warehouseNameTxt;
    public Text warehouseValueTxt;
    public Text ratingPtsNameTxt;
    public Text ratingPtsValueTxt;

	public Text quantityHintTxt;
	/// <summary>
	/// Holds the ordered quantity as text; PrintInfo and the plus/minus handlers parse it, so it
	/// must always contain an integer.
	/// </summary>
	public Text orderedQuantityTxt;
	public Button minusBtn;
	public Button plusBtn;
	
	public Button buyCompletedBtn;
	/// <summary>
	/// These label fields are not set in the inspector; Awake fetches each one from its button's
	/// children.
	/// </summary>
	Text buyCompletedBtnTxt;
	public Button boostConstructionBtn;
	Text boostConstructionBtnTxt;
	
	public Button constructBtn;
	Text constructBtnTxt;
    public Button decommissionBtn;
	Text decommissionBtnTxt;
	public Text goBackBtnTxt;

	public Text constructionTimeLeftTxt;
	
	/// <summary>
	/// Shown only while nothing is under construction, in step with the construct and buy buttons.
	/// </summary>
	public GameObject note;
	
	/// <summary>
	/// Fetched in Show, so PrintProgressBar needs Show to have run first.
	/// </summary>
	private LayoutElement barLayoutElement;	// Ссылка на компонент LayoutElement содержащий информацию о полосе индикатора
	/// <summary>
	/// Registered in Awake for Ship changes; when flagged, Update reloads ship state and redraws
	/// everything.
	/// </summary>
	ChangeChecker changeCheckerShip = new ChangeChecker();
	/// <summary>
	/// Registered in Awake for User changes; when flagged, Update reprints the component costs and
	/// button states.
	/// </summary>
	ChangeChecker changeCheckerUser = new ChangeChecker();
	GameObject parentWin;
	/// <summary>
	/// Null when the window shows a blueprint, which InitUI labels differently and SetButtonsState
	/// uses to disable decommissioning.
	/// </summary>
	Ship ship;
	ShipComponents shipComponents;
	/// <summary>
	/// The user's ship under construction, of any type, so it can differ from the type this window
	/// shows.
	/// </summary>
	Ship shipUnderConstr;
	Technology reqTech;
	UserResearchedTechnology reqUrt;
	/// <summary>
	/// Set by BuyCompletedCallback and consumed on the next ship change in Update.
	/// </summary>
	bool isShipBought = false; // Если true, то это значит, что только что был куплен корабль

	/// <summary>
	/// Kept between 1 and 10000 by the minus and plus handlers; it multiplies costs and build time
	/// and is sent with construct, buy and decommission requests.
	/// </summary>
	int orderedQuantity;
    

    // Вызывается один раз перед активацией MonoBehaviour
	private void Awake()
	{
        // Awake runs once per object, so the quantity starts at 10 and then carries over between
        // later Show calls.
        orderedQuantityTxt.text = "10";
		ChangeNotifier.AddListener(changeCheckerUser, typeof(User));
        ChangeNotifier.AddListener(changeCheckerShip, typeof(Ship));
		
		buyCompletedBtnTxt = buyCompletedBtn.GetComponentInChildren<Text>();
		boostConstructionBtnTxt = boostConstructionBtn.GetComponentInChildren<Text>();
		constructBtnTxt = constructBtn.GetComponentInChildren<Text>();
		decommissionBtnTxt = decommissionBtn.GetComponentInChildren<Text>();
	}

	// Вызывается при уничтожении MonoBehaviour
	private void OnDestroy()
	{
		// Unregisters both checkers so the notifier stops flagging them after this component is
		// gone.
		ChangeNotifier.RemoveListeners(changeCheckerUser);
		ChangeNotifier.RemoveListeners(changeCheckerShip);
	}

	// Вызывается при включении объекта, содержащего данный скрипт
	void OnEnable()
	{        
        // Загрузка информации об уже исследованной технологии
        reqUrt = reqTech != null ? IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, reqTech.Id) : null;

        ui3DCamera.Clear3DObjects();

        // Reads shipComponents, so Show must have set it before the window is enabled; ModelIndex
        // must be a valid index into battle.ShipPrefabs.
        GameObject shipObj = ui3DCamera.AddObject(battle.ShipPrefabs[shipComponents.ModelIndex].gameObject, img.rectTransform);
        shipObj.transform.GetChild(0).localScale = Vector3.one;

        // Order matters: PrintInfo sets orderedQuantity from the text before SetButtonsState
        // passes it to Verification.
        InitUI();
		PrintInfo();
        SetButtonsState();
        PrintProgressBar();
	}

    void OnDisable()
    {
        // Removes the 3D model that OnEnable added when the window is hidden.
        ui3DCamera.Clear3DObjects();
    }

    void Update()
	{
		// Если были обновления кораблей
		if (changeCheckerShip.IsUpdated)
		{
            // Загружение данных о корабле который строится
            shipUnderConstr = IUMobileApp.Repo.ShipRepo.GetUserShipUnderConstruction(IUMobileApp.User.Id);

            // Если открывался чертёж
            if (ship == null && shipUnderConstr != null)
            {
                // Загружение данних о корабле который открывается
                ship = IUMobileApp.Repo.ShipRepo.GetById(shipUnderConstr.Id);
            }
			
			// Если был куплен корабль
			if (isShipBought)
			{
				// Cleared before reloading so that a second ship change does not switch ship
				// again.
				isShipBought = false;
				// After a dispatched buy, the window switches to the most recently bought ship of
				// this user.
				ship = IUMobileApp.Repo.ShipRepo.GetLastUserShipBought(IUMobileApp.User.Id);
			}

            // The progress bar is not redrawn in a frame with a ship change; the else branch
            // redraws it on every other frame.
            InitUI();
			PrintInfo();
            SetButtonsState();
        }
		else
		{
			// Обновление индикатора
			PrintProgressBar();
		}
		
		// Если была изменена казна игрока
		if (changeCheckerUser.IsUpdated)
		{			
			// Each resource is the per-ship requirement times orderedQuantity, e.g. 200 silver per
			// ship × 10 ships = 2000. The final true and OnBuyBtnClick are the same as in
			// PrintInfo.
			UnityUtils.PrintComponents(componentsContent, 0,
				Calculator.CalcShipConstructionReqDarkMatter(ship, shipComponents, reqUrt) * orderedQuantity,
				Calculator.CalcShipConstructionReqSilver(ship, shipComponents, reqUrt) * orderedQuantity,
				Calculator.CalcShipConstructionReqAlloys(ship, shipComponents, reqUrt) * orderedQuantity,
				Calculator.CalcShipConstructionReqElectronics(ship, shipComponents, reqUrt) * orderedQuantity,
				Calculator.CalcShipConstructionReqHelium(ship, shipComponents, reqUrt) * orderedQuantity,
				reqTech, reqUrt,
				OnBuyBtnClick,
				true
				);
				
			// Re-checks affordability, because the user's resources feed the Verification checks.
			SetButtonsState();
		}
	}

    /// <summary>
    /// Показать содержимое окна ShipInfo
    /// </summary>
    /// <param name="parentWindow"></param>
    /// <param name="shipId">Если 0, на случай, если корабль строится</param>
    /// <param name="shipType"></param>
	public void Show(GameObject parentWindow, int shipId, ShipType shipType)
	{
        // Cached here rather than in Awake; PrintProgressBar writes minWidth through it.
        barLayoutElement = bar.GetComponent<LayoutElement>();
        parentWin = parentWindow;
		// Drops a buy flag left over from a previous showing of the window.
		isShipBought = false;
		
		// Загружение данных о корабле
		ship = IUMobileApp.Repo.ShipRepo.GetById(shipId);
        
        // Загружение данных о типе корабля
        shipComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipType);

        // Загружение данных о корабле который строится
        shipUnderConstr = IUMobileApp.Repo.ShipRepo.GetUserShipUnderConstruction(IUMobileApp.User.Id);

        // Загружение данных о технологии требуемой для разработки корабля
        reqTech = IUMobileApp.Repo.TechnologyRepo.GetById(shipComponents.ReqTechnologyId);

        // Если исследование требуется
        if (reqTech != null)
        {
            // Загрузка информации об исследованной технологии
            reqUrt = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, reqTech.Id);
        }
        else
        {
            // Cleared explicitly so a value from a type shown earlier is not reused when this type
            // needs no technology.
            reqUrt = null;
        }

		// Отображение окна
		FindObjectOfType<MainCanvas>().OpenWindow(gameObject, false); // false - не добавлять в стек экранов
	}

    /// <summary>
    /// Инициализация статичных элементов UI
    /// </summary>
    void InitUI()
    {
		// Если корабль строится
		if (ship == null)
		{
			// A null ship means no owned ship was found for shipId, so the window shows a
			// blueprint.
			shipTxt.text = UnityUtils.Localize("ShipInfo.ShipBlueprint");
		}
		else
		{
			shipTxt.text = UnityUtils.Localize("ShipInfo.Ship");
		}

        // Установка имени модуля
        nameTxt.text = UnityUtils.Localize(shipComponents.Type.GetDescription());

        // Sets the localized static labels; InitUI runs on enable and after every ship change.
        headerRequiredTxt.text = UnityUtils.Localize("Common.HeaderRequired");
        headerAvailableTxt.text = UnityUtils.Localize("Common.HeaderWarehouse");
        quantityHintTxt.text = UnityUtils.Localize("ShipInfo.OrderedQuantity");
        infoTxt.text = UnityUtils.Localize("ModuleInfo.Info");
        speedNameTxt.text = UnityUtils.Localize("ShipInfo.Speed");
        quantityNameTxt.text = UnityUtils.Localize("Common.Quantity");
        maintenanceNameTxt.text = UnityUtils.Localize("ShipInfo.Maintenance");
        militaryTxt.text = UnityUtils.Localize("ModuleInfo.Military");
        hitpointsNameTxt.text = UnityUtils.Localize("Common.Hitpoints");
        armamentPowerNameTxt.text = UnityUtils.Localize("ShipInfo.ArmamentPower");
        armourPowerNameTxt.text = UnityUtils.Localize("ShipInfo.ArmourPower");
        miscTxt.text = UnityUtils.Localize("ModuleInfo.Misc");
        miningPowerNameTxt.text = UnityUtils.Localize("ShipInfo.MiningPower");
        warehouseNameTxt.text = UnityUtils.Localize("Common.WarehouseVolume");
        ratingPtsNameTxt.text = UnityUtils.Localize("Common.RatingPts");
		buyCompletedBtnTxt.text = UnityUtils.Localize("ModuleInfo.BuyCompleted");
		boostConstructionBtnTxt.text = UnityUtils.Localize("ModuleInfo.BoostConstruction");
		constructBtnTxt.text = UnityUtils.Localize("ModuleInfo.Construct");
		decommissionBtnTxt.text = UnityUtils.Localize("ShipInfo.Decommission");
		goBackBtnTxt.text = UnityUtils.Localize("Common.GoBack");
    }

    /// <summary>
    /// Проставить значения соответсвующим компонентам UI
    /// </summary>
	void PrintInfo()
	{
        List<Module> modules = IUMobileApp.Repo.ModuleRepo.GetUserModulesOfType(IUMobileApp.User.Id, ModuleType.ScienceLab).ToList();
        
        // int.Parse throws on text that is not an integer; Awake and the plus/minus handlers only
        // ever write integers here.
        orderedQuantity = int.Parse(orderedQuantityTxt.text);
        
        // Расходуемые компоненты
        UnityUtils.PrintComponents(componentsContent, 0,
            Calculator.CalcShipConstructionReqDarkMatter(ship, shipComponents, reqUrt) * orderedQuantity,
            Calculator.CalcShipConstructionReqSilver(ship, shipComponents, reqUrt) * orderedQuantity,
            Calculator.CalcShipConstructionReqAlloys(ship, shipComponents, reqUrt) * orderedQuantity,
            Calculator.CalcShipConstructionReqElectronics(ship, shipComponents, reqUrt) * orderedQuantity,
            Calculator.CalcShipConstructionReqHelium(ship, shipComponents, reqUrt) * orderedQuantity,
            reqTech, reqUrt,
            OnBuyBtnClick,
            true
            );
			
		// Кнопки управления
		Text[] btnTxts = constructBtn.GetComponentsInChildren<Text>();
		// Each button is expected to hold at least two Text children: index 0 is the label and
		// index 1 is the time or price.
		Text[] btnTxtsBuyCompleted = buyCompletedBtn.GetComponentsInChildren<Text>();
			
		btnTxts[0].text = UnityUtils.Localize("ModuleInfo.Construct");
        var bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.DecreaseShipsConstructionTime).ToList();
        // The long cast makes the multiplication 64-bit, e.g. 10000 ships × 300000 s = 3×10⁹,
        // which is beyond int range. The bonuses are the user's construction-time reductions.
        btnTxts[1].text = Extension.ConvertSecToTimeStr((long)orderedQuantity * Calculator.CalcShipConstructionTimeSec(ship, shipComponents, reqUrt, bonuses));

		btnTxtsBuyCompleted[0].text = UnityUtils.Localize("ModuleInfo.BuyCompleted");
        // The price is worked out for the whole order, as Verification checks it.
        btnTxtsBuyCompleted[1].text = Calculator.CalcShipConstructionCostImperials(ship, orderedQuantity, shipComponents, reqUrt).ToString();
		
		// Описание корабля
		switch (shipComponents.Type)
		{
            // Each ship class maps to one shared description key; a type not listed leaves descTxt
            // with its previous text.
            case ShipType.ScoutLS:
            case ShipType.ScoutBL:
            case ShipType.ScoutGN:
            case ShipType.ScoutMS:
				descTxt.text = UnityUtils.Localize("ShipInfo.ScoutDescription");
				break;
            case ShipType.FighterLS_ES:
            case ShipType.FighterBL_TH:
            case ShipType.FighterGN_HA:
            case ShipType.FighterMS_AMS:
                descTxt.text = UnityUtils.Localize("ShipInfo.FighterDescription");
				break;
            case ShipType.DestroyerLSBL_ES:
            case ShipType.DestroyerBLGN_TH:
            case ShipType.DestroyerGNMS_HA:
            case ShipType.DestroyerMSLS_AMS:
                descTxt.text = UnityUtils.Localize("ShipInfo.DestroyerDescription");
				break;
			case ShipType.CruiserLSGN_ESTH:
			case ShipType.CruiserGNMS_HAAMS:
			case ShipType.CruiserBLGN_ESHA:
			case ShipType.CruiserBLMS_THAMS:
				descTxt.text = UnityUtils.Localize("ShipInfo.CruiserDescription");
				break;
			case ShipType.BattleshipLSBLGN_ESTH:
			case ShipType.BattleshipLSBLMS_HAAMS:
			case ShipType.BattleshipLSBLGN_ESHA:
				descTxt.text = UnityUtils.Localize("ShipInfo.BattleshipDescription");
				break;
			case ShipType.DreadnoughtLSGNMS_ESHAAMS:
			case ShipType.DreadnoughtBLGNMS_THHAAMS:
				descTxt.text = UnityUtils.Localize("ShipInfo.DreadnoughtDescription");
				break;
			// For barges the key is built from the enum name, e.g. MiningBarge gives
			// "ShipInfo.MiningBargeDescription".
			case ShipType.MiningBarge:
			case ShipType.TransportBarge:
                string shipTypeLocalizeId = "ShipInfo." + shipComponents.Type;
                descTxt.text = UnityUtils.Localize("ShipInfo." + shipComponents.Type + "Description");
				break;
			default:
				break;
		}
		
		/// Характеристики корабля
		// Расчитывание скорости корабля
        bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseShipsSpeed).ToList();
        // Speed is per ship and is not multiplied by quantity, unlike the stats below.
        speedValueTxt.text = UnityUtils.NumToShortStr(Calculator.CalcShipSpeed(ship, shipComponents, reqUrt, bonuses));

		// Расчитывание количества кораблей такого же типа
        Ship shipNotUnderCons;
        // A fleet id of 0 means no fleet is selected, and then the ships of this type in the
        // station's defence fleet (no fleet id) are counted.
        if (IUMobileApp.CurrentFleetId == 0)
        {
            shipNotUnderCons = IUMobileApp.Repo.ShipRepo.GetUserShipOfTypeNotUnderConstructionInDefenceFleet(IUMobileApp.User.Id, shipComponents.Type);
        }
        else
        {
            // Otherwise only ships of this type in the currently selected fleet are counted.
            shipNotUnderCons = IUMobileApp.Repo.ShipRepo.GetUserShipOfTypeNotUnderConstructionInFleet(IUMobileApp.User.Id, shipComponents.Type, IUMobileApp.CurrentFleetId);
        }
        // Quantity can be fractional and is rounded up for display, e.g. 2.3 shows as 3; "-" means
        // no such ship exists in that fleet.
        quantityValueTxt.text = shipNotUnderCons == null ? "-" : UnityUtils.NumToShortStr(Math.Ceiling(shipNotUnderCons.Quantity));

        // Stats below are totals for the stack: an owned ship uses its Quantity, a blueprint
        // counts as one. For example, 5 ships × 120 hit points shows 600. The long casts truncate
        // any fraction.
        double quantity = ship != null ? ship.Quantity : 1;

        // Расчитывание потребления гелия
        maintenanceValueTxt.text = UnityUtils.NumToShortStr((long)(quantity * Calculator.CalcShipMaintenanceCostHelium(ship, shipComponents, reqUrt)));

        // Расчитывание очков здоровья
        bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseShipsHitpoints).ToList();
        // Uses the user's hit-point bonuses.
        hitpointsValueTxt.text = UnityUtils.NumToShortStr((long)(quantity * Calculator.CalcShipHitPoints(ship, shipComponents, reqUrt, bonuses)));

        // Расчитывание силы вооружения
        bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseWeaponsDamage).ToList();
        // The long cast on the first term makes the sum of the three damage values 64-bit before
        // it is passed to the calculator.
        armamentPowerValueTxt.text = UnityUtils.NumToShortStr((long)(quantity * Calculator.CalcShipWeaponPower(ship, (long)shipComponents.PrimaryDmg + shipComponents.SecondaryDmg + shipComponents.ExtraDmg, reqUrt, bonuses)));

        // Расчитывания силы брони корабля
        bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseShipsArmourPower).ToList();
        // Armour power is the hit points under the armour bonuses, as the fleet screen counts it.
        armourPowerValueTxt.text = UnityUtils.NumToShortStr((long)(quantity * Calculator.CalcShipHitPoints(ship, shipComponents, reqUrt, bonuses)));
		
		// Расчитывание добычи корабля в единицу времени
        bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseResourcesMining).ToList();
        // Mining output and cargo volume use the same stack multiplier as the military stats.
        miningPowerValueTxt.text = UnityUtils.NumToShortStr((long)(quantity * Calculator.CalcShipMiningPower(ship, shipComponents, reqUrt, bonuses)));

        // Расчитывание вместительности трюма корабля
        warehouseValueTxt.text = UnityUtils.NumToShortStr((long)(quantity * Calculator.CalcShipWarehouse(ship, shipComponents, reqUrt)));

        // Расчитывание очков рейтинга
        bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseAddedRatingPts).ToList();
        // Rating points use the user's rating-point bonuses and are scaled by the stack quantity
        // like the other stats.
        ratingPtsValueTxt.text = UnityUtils.NumToShortStr((long)(quantity * Calculator.CalcShipAddedRatingPts(ship, 1, shipComponents, reqUrt, bonuses)));
    }

    /// <summary>
    /// Установка состояния кнопок
    /// </summary>
	void SetButtonsState()
	{
		// Decommissioning is allowed only for an owned ship while nothing is under construction;
		// both branches below enforce this.
		if (ship == null)
		{
			decommissionBtn.interactable = false;
		}
		else
		{
			decommissionBtn.interactable = true;
		}
		
		// Если корабль строиться
		if (shipUnderConstr != null)
		{
			// Any ship under construction blocks decommissioning and new orders, whichever type it
			// is.
			decommissionBtn.interactable = false;
			
			// Скрытие кнопок
			constructBtn.gameObject.SetActive(false);
			buyCompletedBtn.gameObject.SetActive(false);
			
			// Показ кнопки
			boostConstructionBtn.gameObject.SetActive(true);
            
            // Under construction, the progress bar and boost button take the place of the note and
            // the order buttons.
            note.gameObject.SetActive(false);
            
			// Показ индикатора
			progressBar.gameObject.SetActive(true);
		}
		else
		{
			if (ship == null)
			{
				decommissionBtn.interactable = false;
			}
			else
			{
				decommissionBtn.interactable = true;
			}
			
            note.gameObject.SetActive(true);
            
			// Показ кнопок
			constructBtn.gameObject.SetActive(true);
			buyCompletedBtn.gameObject.SetActive(true);
			
			// Создание экземпляра класса Verification подтверждающего действия игрока
			Verification verification = new Verification(IUMobileApp.Repo);
			
			// Verification checks the order for orderedQuantity ships of this type against the
			// current user.
			if (verification.CanConstructShip(orderedQuantity, IUMobileApp.User, shipComponents))
			{
				constructBtn.interactable = true;
			}
			else
			{
				constructBtn.interactable = false;
			}
			
			// Buying outright has its own check; it is separate from the construct check above.
			if (verification.CanBuyShip(orderedQuantity, IUMobileApp.User, shipComponents))
			{
				buyCompletedBtn.interactable = true;
			}
			else
			{
				buyCompletedBtn.interactable = false;
			}
			
			// Скрытие кнопки
			boostConstructionBtn.gameObject.SetActive(false);
			
			// Скрытие индикатора
			progressBar.gameObject.SetActive(false);
		}
	}
	
    /// <summary>
    /// Метод обработки индикатора
    /// </summary>
	void PrintProgressBar()
	{
		// Если строиться корабль
		if (shipUnderConstr != null)
		{
			// Подсчёт оставшегося времени
			TimeSpan timeSpan = shipUnderConstr.ConstructionEndDate - SharedTime.Now;
			// The cast drops fractional seconds; the next line clamps negatives to 0 once the end
			// date has passed.
			int seconds = (int)timeSpan.TotalSeconds;
			
			seconds = seconds < 0 ? 0 : seconds;
            // The label reads the localized status, the queued quantity in brackets, the type name
            // and the remaining time.
            constructionTimeLeftTxt.text = UnityUtils.Localize("ShipInfo.UnderConstruction") + " (" + shipUnderConstr.Quantity + ")";

            // The type is looked up from the ship under construction, because it can differ from
            // the type this window shows.
            ShipComponents shipComp = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipUnderConstr.Type);
            constructionTimeLeftTxt.text += " " + UnityUtils.Localize(shipComp.Type.GetDescription()) + " - " + Extension.ConvertSecToTimeStr(seconds);

            // Подсчёт процента
            double percentage = Calculator.CalcElapsedTimePercentage(shipUnderConstr.ConstructionStartDate, shipUnderConstr.ConstructionEndDate);

			// Подсчёт длинны полоски
			int wndWidth = (int)progressBar.GetComponent<RectTransform>().rect.width;
			// The percentage is on a 0–100 scale, so 0.01 converts it, e.g. 400 px width at 50%
			// gives 200 px.
			int minWidth = (int)(wndWidth * percentage * 0.01);
			
			// The bar is capped 12 px short of the full width, e.g. 390 px at most for a 402 px
			// wide bar.
			minWidth = minWidth > (wndWidth - 12) ? (wndWidth - 12) : minWidth;
			
			// Установка новых размеров полосы индикатора
			barLayoutElement.minWidth = minWidth;
			
			// Отображение индикатора
			progressBar.gameObject.SetActive(true);
		}
		else
		{
			// Скрытие индикатора
			progressBar.gameObject.SetActive(false);
		}
	}
	
    /// <summary>
    /// Обработка кнопки constructBtn
    /// </summary>
	public void OnConstructBtnClick()
	{
        // No callback is passed, so the window refreshes only through the Ship change
        // notification. The final false separates this request from the buy request.
        PhotonClient.Instance.SendRequest<int>(RequestCode.ConstructShip, null, shipComponents.Type, orderedQuantity, false);
	}

    /// <summary>
    /// Обработка кнопки buyCompletedBtn
    /// </summary>
	public void OnBuyCompletedBtnClick()
	{
        // Buying outright spends imperials, so the request is sent only after the player confirms
        // in the dialog.
        FindObjectOfType<MainCanvas>().okNotificationDialog.Show(null, UnityUtils.Localize("Common.DoYouWantToSpendIMP"), delegate()
        { 
            // Same request as construction but with true as the last argument and a callback that
            // marks the buy.
            PhotonClient.Instance.SendRequest<int>(RequestCode.ConstructShip, BuyCompletedCallback, shipComponents.Type, orderedQuantity, true);
        });
	}

    /// <summary>
    /// Only isDispatched is read; msg and the int result are ignored.
    /// </summary>
    public void BuyCompletedCallback(bool isDispatched, string msg, int dummy)
    {
        if (isDispatched)
        {
            // The next ship change in Update then loads the last bought ship into the window.
            isShipBought = true;
        }
    }

    /// <summary>
    /// Обработка кнопки boostConstructionBtn
    /// </summary>
	public void OnBoostConstructionBtnClick()
	{
		// The card selector reads the current card type, so it is set before Show.
		IUMobileApp.CurrentCardType = CardType.Booster;
		GameObject shipInfoObj = GameObject.Find("ShipInfo");
		// The scene object named ShipInfo is found by name and passed as the selector's caller.
		cardSelector.Show(shipInfoObj, BoosterCallerType.ConstructShip);
	}
	
    /// <summary>
    /// Метод передачи ComponentItem в CardSelector
    /// </summary>
    /// <param name="componentItem"></param>
    public void OnBuyBtnClick(ComponentItem componentItem)
    {
        // Passed to PrintComponents as the row click handler. Each resource opens the card
        // selector with its matching card type, and Technology opens TechInfo for the item's id.
        // Other component types do nothing.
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
            // The enum member is spelled Heluim, while the card type is Helium.
            case ComponentType.Heluim:
                IUMobileApp.CurrentCardType = CardType.Helium;
                cardSelector.Show(gameObject, BoosterCallerType.None, true);
                break;
            case ComponentType.Technology:
                GameObject shipInfoObj = GameObject.Find("ShipInfo");
                // The final false is passed as it stands.
                techInfo.Show(shipInfoObj, componentItem.id, false);
                break;
        }
    }

    /// <summary>
    /// Обработка кнопки decommissionBtn
    /// </summary>
	public void OnDecommissionBtnClick()
	{
        // Reachable only while ship is set, because SetButtonsState disables the button otherwise;
        // it sends the current orderedQuantity.
        PhotonClient.Instance.SendRequest<int>(RequestCode.DecommissionShip, null, ship.Id, orderedQuantity, false);
	}

    /// <summary>
    /// Обработка кнопки minusBtn
    /// </summary>
	public void OnMinusBtnClick()
	{
		// Re-reads the text so the step starts from the displayed value.
		orderedQuantity = int.Parse(orderedQuantityTxt.text);

		// Steps shrink as the value falls: 600 → 500, 150 → 100, 60 → 50, 50 → 45, 15 → 10, 10 →
		// 9.
		if (orderedQuantity <= 10)
		{
			orderedQuantity -= 1;
		}
		else if (orderedQuantity >= 10 && orderedQuantity <= 50)
		{
			orderedQuantity -= 5;
		}
		else if (orderedQuantity > 50 && orderedQuantity <= 100)
		{
			orderedQuantity -= 10;
		}
		else if (orderedQuantity > 100 && orderedQuantity <= 500)
		{
			orderedQuantity -= 50;
		}
		else if (orderedQuantity > 500)
		{
			orderedQuantity -= 100;
		}
		
		// Clamps at 1, so pressing minus at 1 leaves it at 1.
		orderedQuantity = orderedQuantity < 1 ? 1 : orderedQuantity;
		
		orderedQuantityTxt.text = orderedQuantity.ToString();

		// Only the displayed figures are refreshed here; button availability is refreshed by
		// SetButtonsState on enable and on ship or user changes.
		PrintInfo();
	}

    /// <summary>
    /// Обработка кнопки plusBtn
    /// </summary>
	public void OnPlusBtnClick()
	{
		orderedQuantity = int.Parse(orderedQuantityTxt.text);
		
		// Steps grow with the value: 9 → 10, 10 → 15, 50 → 60, 100 → 150, 500 → 600.
		if (orderedQuantity < 10)
		{
			orderedQuantity += 1;
		}
		else if (orderedQuantity >= 10 && orderedQuantity < 50)
		{
			orderedQuantity += 5;
		}
		else if (orderedQuantity >= 50 && orderedQuantity < 100)
		{
			orderedQuantity += 10;
		}
		else if (orderedQuantity >= 100 && orderedQuantity < 500)
		{
			orderedQuantity += 50;
		}
		else if (orderedQuantity >= 500)
		{
			orderedQuantity += 100;
		}
		
		// Capped at 10000, e.g. 9950 + 100 gives 10000.
		orderedQuantity = orderedQuantity > 10000 ? 10000 : orderedQuantity;
		
		orderedQuantityTxt.text = orderedQuantity.ToString();

		PrintInfo();
	}
	
    /// <summary>
    /// Обработка кнопки closeBtn
    /// </summary>
	public void OnCloseBtnClick()
	{
		// Returns to the window that Show was given, again without pushing it onto the screen
		// stack.
		FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false); // false - не добавлять в стек экранов
	}
}
