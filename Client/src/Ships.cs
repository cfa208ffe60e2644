/*
 * Displays one fleet and lets the player manage it. The fleet can be the player's defence fleet
 * (id 0, the ships outside any fleet), one of the player's own fleets, or another user's fleet.
 * Show stores the parent window and the fleet id, then opens the window. On each enable, and
 * whenever a Ship, Fleet or User change is flagged, OnEnable reloads data from the repository and
 * rebuilds the screen: static labels, then fleet stats and the dropdown, then one row per ship
 * type, then the action buttons. The fleet selection is kept in fleetId and in the app-wide
 * IUMobileApp.CurrentFleetId. Slider moves, disbanding and attacking are sent to the server
 * through PhotonClient requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

public class Ships : MonoBehaviour
{
	public ObjectInfoScript objectInfoScript;
	public ShipSelector shipSelector;
	public FormFleet formFleet;
	public ShipsTactics shipsTactics;
	public Map mapScript;

	public GameObject fleetShipsContent;

	public Text fleetTxt;
	public Text fleetNameTxt;
	public Dropdown fleetDropdown;

	public Text fleetsHeaderTxt;
	public Text commandPtsHeaderTxt;

	public Text fleetsValTxt;
	public Text shipValTxt;
	public Text commandPtsValTxt;
	public Text holdValTxt;
	public Text hipPtsValTxt;
	public Text weaponValTxt;
	public Text miningValTxt;
	public Text armourValTxt;
	public Text maintainValTxt;

	public Text holdHeaderTxt;
	public Text darkMatterValTxt;
	public Text silverValTxt;
	public Text alloysValTxt;
	public Text electronicsValTxt;
	public Text heliumValTxt;

	public Button showFleetOnMapBtn;
	private Text showFleetOnMapBtnTxt;

	public Button changeFleetTacticsBtn;
	private Text changeFleetTacticsBtnTxt;

	public Button constructShipBtn;
	private Text constructShipBtnTxt;

	public Button formFleetBtn;
	private Text formFleetBtnTxt;

	public Button disbandFleedBtn;
	private Text disbandFleedBtnTxt;

	public Button backBtn;
	private Text backBtnTxt;

	public Button attackBtn;
	private Text attackBtnTxt;

	public Button espionageBtn;
	private Text espionageBtnTxt;

	public Button helpBtn;

	/// <summary>
	/// Fleet being viewed; 0 means the defence fleet. Show, OnFleetChange and OnDisable set it, and
	/// FillFleetDropdown resets it to 0 when no fleet with this id (or with CurrentFleetId) exists.
	/// </summary>
	int fleetId;
	/// <summary>
	/// Loaded in OnEnable and OnFleetChange and null for the defence fleet; the ship rows and
	/// SetButtonsState read it, while the stats use GetFleetToShow instead.
	/// </summary>
	Fleet fleet;

	/// <summary>
	/// All ships of the viewed fleet's owner, or of the player when no fleet is loaded; used only
	/// to decide which ship types get a row.
	/// </summary>
	List<Ship> ships;
	/// <summary>
	/// Filled by PrintFleetInfo, so PrintFleetInfo must run before PrintUserShipsInFleet and
	/// CalcMaxShipOfTypeInFleetVal read it.
	/// </summary>
	List<Ship> shipsInFleet;
	List<ShipComponents> shipsComponents;
	List<Fleet> userFleets;
	/// <summary>
	/// Pre-built rows indexed by position; PrintUserShipsInFleet indexes one row per ShipType
	/// value, so the content needs at least that many children.
	/// </summary>
	List<ShipInFleetItem> shipInFleetItems;

	GameObject parentWin;

	private ChangeChecker changeCheckerShipFleetUser = new ChangeChecker();
    private void Awake()
	{
		// One checker listens to all three entity types; Update polls it and reruns the full
		// refresh when any of them changes.
		ChangeNotifier.AddListener(changeCheckerShipFleetUser, typeof(Ship));
		ChangeNotifier.AddListener(changeCheckerShipFleetUser, typeof(Fleet));
		ChangeNotifier.AddListener(changeCheckerShipFleetUser, typeof(User));

		fleetDropdown.onValueChanged.SetListener(OnFleetChange);
		backBtn.onClick.SetListener(OnGoBackBtnClick);
		attackBtn.onClick.SetListener(OnAttackFleetClick);
		helpBtn.onClick.SetListener(OnAttackFleetClick);

		// Passing true also collects inactive rows, which matters because PrintUserShipsInFleet
		// hides unused rows.
		shipInFleetItems = fleetShipsContent.GetComponentsInChildren<ShipInFleetItem>(true).ToList();

		showFleetOnMapBtnTxt = showFleetOnMapBtn.GetComponentInChildren<Text>();
		changeFleetTacticsBtnTxt = changeFleetTacticsBtn.GetComponentInChildren<Text>();
		constructShipBtnTxt = constructShipBtn.GetComponentInChildren<Text>();
		formFleetBtnTxt = formFleetBtn.GetComponentInChildren<Text>();
		disbandFleedBtnTxt = disbandFleedBtn.GetComponentInChildren<Text>();
		backBtnTxt = backBtn.GetComponentInChildren<Text>();
		attackBtnTxt = attackBtn.GetComponentInChildren<Text>();
		espionageBtnTxt = espionageBtn.GetComponentInChildren<Text>();
	}

	void Update()
	{
		if(changeCheckerShipFleetUser.IsUpdated)
		{
			// A change notification rebuilds everything through the same path as reopening the
			// window.
			OnEnable();
		}
	}

	private void OnEnable()
	{
		shipsComponents = IUMobileApp.Repo.ShipComponentsRepo.GetAll().ToList();
		
		// Ordering by Id keeps the dropdown entries in a stable order, so OnFleetChange can map a
		// dropdown index back to userFleets.
		userFleets = IUMobileApp.Repo.FleetRepo
			.GetUserFleets(IUMobileApp.User.Id)
			.OrderBy(x => x.Id)
			.ToList();
		// Reopened on one of the player's fleets, that fleet is selected again: the map may have picked another.
		if(userFleets.Exists(x => x.Id == fleetId)) { IUMobileApp.CurrentFleetId = fleetId; }

		// If no fleet has this id, the player's own ships are listed; otherwise the fleet owner's
		// ships are, so a foreign fleet shows that owner's ship types.
		fleet = IUMobileApp.Repo.FleetRepo.GetById(fleetId);
		if(fleet == null)
		{
			ships = IUMobileApp.Repo.ShipRepo.GetUserShips(IUMobileApp.User.Id).ToList();
		}
		else
		{
			ships = IUMobileApp.Repo.ShipRepo.GetUserShips(fleet.UserId).ToList();
		}

		// Order matters: PrintFleetInfo fills the dropdown, may reset fleetId to 0, and fills
		// shipsInFleet, and the following calls depend on all three.
		InitUI();
		PrintFleetInfo();
		PrintUserShipsInFleet();
		SetButtonsState();
	}

	private void OnDisable()
	{
		// Remembering the selection here means the next OnEnable reopens on whatever fleet was
		// current when the window closed.
		fleetId = IUMobileApp.CurrentFleetId;
	}

	/// <summary>
	/// Both fields are assigned before OpenWindow, so any refresh triggered by opening already sees
	/// the new parent and fleet id.
	/// </summary>
	public void Show(GameObject parentWindow, int fleetId)
	{
		parentWin = parentWindow;
		this.fleetId = fleetId;
		FindObjectOfType<MainCanvas>().OpenWindow(gameObject);
	}

    private void InitUI()
    {
		fleetTxt.text = UnityUtils.Localize("ShipInfo.Fleet");
		fleetsHeaderTxt.text = UnityUtils.Localize("ShipInfo.FleetsMax");
		commandPtsHeaderTxt.text = UnityUtils.Localize("ShipInfo.CommandPts");

		showFleetOnMapBtnTxt.text = UnityUtils.Localize("Ships.ShowFleetOnMap");
		changeFleetTacticsBtnTxt.text = UnityUtils.Localize("Ships.ChangeFleetTactics");
		constructShipBtnTxt.text = UnityUtils.Localize("Ships.ConstructNewShip");
		formFleetBtnTxt.text = UnityUtils.Localize("Ships.FormNewFleet");
		disbandFleedBtnTxt.text = UnityUtils.Localize("Ships.DisbandFleet");
		backBtnTxt.text = UnityUtils.Localize("Common.GoBack");
		espionageBtnTxt.text = UnityUtils.Localize("Ships.Espionage");
    }

	/// <summary>
	/// An explicit fleetId wins, then the app-wide current fleet, and null means the defence fleet.
	/// Example: fleetId 0 with CurrentFleetId 7 returns fleet 7; a negative fleetId also falls
	/// through to CurrentFleetId.
	/// </summary>
	private Fleet GetFleetToShow()
	{
		if(fleetId > 0) { return IUMobileApp.Repo.FleetRepo.GetById(fleetId); }
		else if(IUMobileApp.CurrentFleetId != 0) { return IUMobileApp.Repo.FleetRepo.GetById(IUMobileApp.CurrentFleetId); }
		else { return null; }
	}

    private void PrintFleetInfo()
    {
		FillFleetDropdown();

		// Get Fleet To Show
		Fleet fleetToShow = GetFleetToShow();
		// A null id stands for the defence fleet, and its owner defaults to the player.
		int? fleetIdToShow = fleetToShow?.Id;
		int fleetUserId = fleetToShow == null ? IUMobileApp.User.Id : fleetToShow.UserId;
		bool isEnemyFleet = fleetUserId != IUMobileApp.User.Id;

		// Get User Ships in Fleet
		shipsInFleet = IUMobileApp.Repo.ShipRepo.GetUserShipsInFleet(fleetUserId, fleetIdToShow).ToList();

		// Another user's fleet hides every stat behind a dash.
		if(isEnemyFleet)
		{
			holdValTxt.text = "-";
			shipValTxt.text = "-";
			fleetsValTxt.text = "-";
			hipPtsValTxt.text = "-";
			weaponValTxt.text = "-";
			miningValTxt.text = "-";
			armourValTxt.text = "-";
			maintainValTxt.text = "-";
			commandPtsValTxt.text = "-";
		}
		else
		{
			// User Defence Fleets
			var fleetsNow = userFleets.Count;
			var maxFleets = SharedConstants.MaxFleets;
			// Shown as "current (max)" and turned red once the limit is reached; for example, 3
			// fleets with a maximum of 3 gives a red "3 (3)".
			fleetsValTxt.text = fleetsNow + " (" + maxFleets + ")";
			fleetsValTxt.color = fleetsNow >= maxFleets ? UnityEngine.Color.red : UnityEngine.Color.white;

			// User Defence Fleet Ship
			shipValTxt.text = UnityUtils.NumToShortStr((int)Math.Ceiling(shipsInFleet.Sum(x => x.Quantity)));

			// Command points
			long commandPts = shipsInFleet.Sum(x => (long)Math.Ceiling(x.Quantity) * shipsComponents.Find(y => y.Type == x.Type).ReqCommandPoints);
			
			// UserBonuses
			List<UserBonus> userUserBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonuses(fleetUserId).ToList();

			// UserResearchedTechnology
			List<UserResearchedTechnology> reqURTs = 
				IUMobileApp.Repo.UserResearchedTechnologyRepo
				.GetUserResearchedTechnologies(IUMobileApp.User.Id)
				.ToList();

			// Calc Fleet Hold
			long hold = shipsInFleet.Sum(x => Calculator.GetShipTotalWarehouse(x, shipsComponents, reqURTs));
 
			// Ship resources in warehouse
			float cargoInWarehouse = 0;
			// The defence fleet's limit is computed as for a Base fleet, and its text is never
			// turned red.
			if(fleetIdToShow == null) // If defence fleet is chosen
			{
				// Max commandPts
				var maxCommandPoints = Calculator.CalcFleetMaxShips(IUMobileApp.Repo, FleetType.Base, userUserBonuses);
				// Command points of fleet
				commandPtsValTxt.color = UnityEngine.Color.white;
				commandPtsValTxt.text = commandPts + " (" + maxCommandPoints + ")";
			}
			else
			{
				var fleet = IUMobileApp.Repo.FleetRepo.GetById((int)fleetIdToShow);

				// Max commandPts of Fleet
				var maxCommandPts = Calculator.CalcFleetMaxShips(IUMobileApp.Repo, fleet.FleetType, userUserBonuses);
				commandPtsValTxt.text = commandPts + " (" + maxCommandPts + ")";
				// Inside a real fleet the command points turn red once they reach the fleet type's
				// limit.
				commandPtsValTxt.color = commandPts >= maxCommandPts ? UnityEngine.Color.red : UnityEngine.Color.white;

				// The five carried resources are summed and cut to a whole number, then shown
				// against the hold capacity as "cargo (capacity)".
				cargoInWarehouse = (long)(fleet.DarkMatterInWarehouse +
					fleet.AlloysInWarehouse +
					fleet.ElectronicsInWarehouse +
					fleet.HeliumInWarehouse +
					fleet.SilverInWarehouse);
			}

			holdValTxt.text = string.Format("{0} ({1})",
				cargoInWarehouse.ToString(), 
				hold.ToString());

			// Ship hip points
			userUserBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(fleetUserId, BonusType.IncreaseShipsHitpoints).ToList();
			// For each stack, the ship's component and the player's research for that component's
			// required technology (null if not researched) go to the calculator, and the result is
			// multiplied by the stack size and summed. The total is cast to int for display.
			hipPtsValTxt.text = UnityUtils.NumToShortStr((int)shipsInFleet.Sum(x =>
			{
				var shipComponent = shipsComponents.Find(y => y.Type == x.Type);
				var reqUrt = reqURTs.Find(urt => urt.TechnologyId == shipsComponents.Find(z => z.Type == x.Type).ReqTechnologyId);

				return Calculator.CalcShipHitPoints(x, shipComponent, reqUrt, userUserBonuses) * x.Quantity;
			}));

			// Ship weapon slots
			weaponValTxt.text = "??";

			// Mining
			userUserBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(fleetUserId, BonusType.IncreaseResourcesMining).ToList();
			miningValTxt.text = UnityUtils.NumToShortStr((int)shipsInFleet.Sum(x =>
			{
				var shipComponent = shipsComponents.Find(y => y.Type == x.Type);
				var reqUrt = reqURTs.Find(urt => urt.TechnologyId == shipsComponents.Find(z => z.Type == x.Type).ReqTechnologyId);

				return Calculator.CalcShipMiningPower(x, shipComponent, reqUrt, userUserBonuses) * x.Quantity;
			}));

			// Armour
			userUserBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(fleetUserId, BonusType.IncreaseShipsArmourPower).ToList();
			armourValTxt.text = UnityUtils.NumToShortStr((int)shipsInFleet.Sum(x => 
			{
				var shipComponent = shipsComponents.Find(y => y.Type == x.Type);
				var reqUrt = reqURTs.Find(urt => urt.TechnologyId == shipsComponents.Find(z => z.Type == x.Type).ReqTechnologyId);

				return Calculator.CalcShipHitPoints(x, shipComponent, reqUrt, userUserBonuses) * x.Quantity;
			}));

			// Maintenance
			maintainValTxt.text = UnityUtils.NumToShortStr((int)shipsInFleet.Sum(x => 
			{
				var shipComponent = shipsComponents.Find(y => y.Type == x.Type);
				var reqUrt = reqURTs.Find(urt => urt.TechnologyId == shipsComponents.Find(z => z.Type == x.Type).ReqTechnologyId);

				return Calculator.CalcShipMaintenanceCostHelium(x, shipComponent, reqUrt) * x.Quantity;
			}));
		}
		
		// Fleet resources
		if(fleetToShow == null || isEnemyFleet)
		{
			darkMatterValTxt.text = "-";
			silverValTxt.text = "-";
			alloysValTxt.text = "-";
			electronicsValTxt.text = "-";
			heliumValTxt.text = "-";
		}
		else
		{
			darkMatterValTxt.text = UnityUtils.NumToShortStr((int)fleetToShow.DarkMatterInWarehouse);
			silverValTxt.text = UnityUtils.NumToShortStr((int)fleetToShow.SilverInWarehouse);
			alloysValTxt.text = UnityUtils.NumToShortStr((int)fleetToShow.AlloysInWarehouse);
			electronicsValTxt.text = UnityUtils.NumToShortStr((int)fleetToShow.ElectronicsInWarehouse);
			heliumValTxt.text = UnityUtils.NumToShortStr((int)fleetToShow.HeliumInWarehouse);
		}
	}

	/// <summary>
	/// Builds one row per distinct ship type in ships, in enum order: row a shows the a-th type
	/// group, and the remaining rows are hidden.
	/// </summary>
	private void PrintUserShipsInFleet()
	{
		List<IGrouping<ShipType, Ship>> shipsByType = ships
			.OrderBy(ship => ship.Type)
			.GroupBy(ship => ship.Type, ship => ship)
			.Select(typeShip => typeShip)
			.ToList();

		int shipsInFleetCount = shipsByType.Count();

		// Loops over every ShipType value so that rows left over from an earlier refresh are
		// switched off.
		for(int a = 0; a < Enum.GetValues(typeof(ShipType)).Length; ++a)
		{
			if(a >= shipsInFleetCount)
			{
				shipInFleetItems[a].gameObject.SetActive(false);
				continue;
			}

			shipInFleetItems[a].gameObject.SetActive(true);

			ShipType shipType = shipsByType[a].Key;

			// Ordering by IsUnderConstruction puts ready stacks (false) before stacks under
			// construction (true), so index 0 is a ready stack whenever one exists.
			var shipsInFleetByType = shipsInFleet.Where(x => x.Type == shipType)
				.OrderBy(x => x.IsUnderConstruction)
				.ToList();
			
			shipInFleetItems[a].underConstruction.gameObject.SetActive(false);
			shipInFleetItems[a].underConstructionQuantityTxt.text = string.Empty;
			
			// A type with no ships in this fleet keeps its row only if the fleet is one of the
			// player's fleets and shares at least one coordinate with the player; otherwise the
			// row is hidden.
			if(shipsInFleetByType.Count == 0)
			{
				if(fleet == null || !userFleets.Contains(fleet) || (fleet.CoordX != IUMobileApp.User.CoordX && fleet.CoordY != IUMobileApp.User.CoordY))
				{
					shipInFleetItems[a].gameObject.SetActive(false);
					continue;
				}
			}

			Ship ship = shipsInFleetByType.Count == 0 ? null : shipsInFleetByType[0];
			
			// Because of the ordering, the first stack is under construction only when no ready
			// stack exists; the badge then shows its quantity.
			if(ship != null && ship.IsUnderConstruction)
			{
				shipInFleetItems[a].underConstruction.gameObject.SetActive(true);
				shipInFleetItems[a].underConstructionQuantityTxt.text = UnityUtils.NumToShortStr(ship.Quantity);
			}
			
			// Two stacks in the defence fleet mean a ready one plus a second one. Example: 10
			// ready and 4 being built shows the row at 10 with a badge of 4.
			if(shipsInFleetByType.Count > 1)
			{
				if(ship.FleetId == null)
				{
					shipInFleetItems[a].underConstructionQuantityTxt.text = UnityUtils.NumToShortStr(shipsInFleetByType[1].Quantity);
					shipInFleetItems[a].underConstruction.gameObject.SetActive(true);
				}
			}

			shipInFleetItems[a].btnAction = OnShipItemClick;
			shipInFleetItems[a].quantitySliderValChangeAction = OnQuantitySliderValueChanged;
			shipInFleetItems[a].img.sprite = Resources.Load<Sprite>("ShipImages/" + Utils.GetLName(shipType));
			shipInFleetItems[a].shipType = shipType;
			shipInFleetItems[a].nameTxt.text = UnityUtils.Localize(Utils.GetLName(shipType));

			// A foreign fleet gets a 0..0 slider without labels; otherwise the maximum is how many
			// ships of this type could be held.
			if(userFleets.Find(x => x.Id == fleetId) == null && fleetId != 0)
			{
				shipInFleetItems[a].quantitySlider.minValue = 0;
				shipInFleetItems[a].sliderMinValTxt.text = string.Empty;
				shipInFleetItems[a].quantitySlider.maxValue = 0;
				shipInFleetItems[a].sliderMaxValTxt.text = string.Empty;
			}
			else
			{
				shipInFleetItems[a].quantitySlider.minValue = 0;
				shipInFleetItems[a].sliderMinValTxt.text = "0";
				int maxShipOfTypeVal = CalcMaxShipOfTypeInFleetVal(shipType);
				shipInFleetItems[a].quantitySlider.maxValue = maxShipOfTypeVal;
				shipInFleetItems[a].sliderMaxValTxt.text = UnityUtils.NumToShortStr(maxShipOfTypeVal);
			}
			
			if(ship != null)
			{
				// The row's info button works only when both the viewed and the current fleet are
				// the defence fleet.
				if(fleetId == IUMobileApp.CurrentFleetId && fleetId == 0)
				{
					shipInFleetItems[a].btn.interactable = true;
				}
				else
				{
					shipInFleetItems[a].btn.interactable = false;
				}

				shipInFleetItems[a].id = ship.Id;

				// A stack under construction shows a dash; a foreign ready stack keeps the slider
				// and text left from the previous refresh.
				if(ship.IsUnderConstruction)
				{
					shipInFleetItems[a].quantitySlider.value = 0;
					shipInFleetItems[a].quantityTxt.text = "-";
				}
				else if(ship.UserId == IUMobileApp.User.Id)
				{
					shipInFleetItems[a].quantitySlider.value = (float)ship.Quantity;
					shipInFleetItems[a].quantityTxt.text = UnityUtils.NumToShortStr(Math.Ceiling(ship.Quantity));
				}
			}
			else
			{
				shipInFleetItems[a].id = 0;
				shipInFleetItems[a].btn.interactable = false;
				shipInFleetItems[a].quantitySlider.value = 0;
				shipInFleetItems[a].quantityTxt.text = "-";
				shipInFleetItems[a].underConstruction.gameObject.SetActive(false);
			}

			// The slider is shown only when the fleet sits at the player's star (both star ids
			// set); the defence fleet always gets a message instead.
			if(fleet != null && fleet.StarId != null && IUMobileApp.User.StarId != null && fleet.StarId == IUMobileApp.User.StarId)
			{
				shipInFleetItems[a].quantitySlider.gameObject.SetActive(true);
				shipInFleetItems[a].messageTxt.gameObject.SetActive(false);
			}
			else
			{
				shipInFleetItems[a].quantitySlider.gameObject.SetActive(false);
				if(fleet == null)
				{
					shipInFleetItems[a].messageTxt.text = UnityUtils.Localize("Ships.CantReorganizeDefenceFleet");
				}
				else if(fleet.UserId == IUMobileApp.User.Id)
				{
					shipInFleetItems[a].messageTxt.text = UnityUtils.Localize("Ships.CantReorganizeFleet");
				}
				else
				{
					// A foreign fleet gets an empty message, which keeps it apart from the two
					// reorganisation hints above.
					shipInFleetItems[a].messageTxt.text = string.Empty;
				}

				shipInFleetItems[a].messageTxt.gameObject.SetActive(true);
			}

			var selectedFleet = userFleets.Find(x => x.Id == fleetId);
			// Moving ships needs a selected fleet of the player's own; the defence view, or a
			// fleet not in userFleets, locks the slider.
			if(IUMobileApp.CurrentFleetId == 0 || selectedFleet == null)
			{
				shipInFleetItems[a].quantitySlider.interactable = false;
			}
			else
			{
				shipInFleetItems[a].quantitySlider.interactable = true;
			}
		}
	}

	/// <summary>
	/// Ownership comes from the fleet field, while the disband check uses GetFleetToShow, so
	/// OnEnable must have loaded fleet first.
	/// </summary>
	private void SetButtonsState()
	{
		Verification v = new Verification(IUMobileApp.Repo);
		string message = string.Empty;
		Fleet fleetToShow = GetFleetToShow();
		User userOwner = null;
		if(fleet != null)
		{
			userOwner = IUMobileApp.Repo.UserRepo.GetById(fleet.UserId);
		}

		helpBtn.gameObject.SetActive(false);
		// Viewing another user's fleet swaps the management buttons for back, espionage and
		// attack.
		if(fleet != null && fleet.UserId != IUMobileApp.User.Id)
		{
			if(disbandFleedBtn.gameObject.activeSelf) { disbandFleedBtn.gameObject.SetActive(false); }
			if(constructShipBtn.gameObject.activeSelf) { constructShipBtn.gameObject.SetActive(false); }
			if(formFleetBtn.gameObject.activeSelf) { formFleetBtn.gameObject.SetActive(false); }
			if(changeFleetTacticsBtn.gameObject.activeSelf) { changeFleetTacticsBtn.gameObject.SetActive(false); }

			if(!backBtn.gameObject.activeSelf) { backBtn.gameObject.SetActive(true); }
			if(!espionageBtn.gameObject.activeSelf) { espionageBtn.gameObject.SetActive(true); }
			if(!attackBtn.gameObject.activeSelf) { attackBtn.gameObject.SetActive(true); }

			// The galaxy at the fleet's coordinates feeds the station level check needed to
			// attack.
			Galaxy galaxyOfFleet = Calculator.GetGalaxyByCoords(IUMobileApp.Repo.GalaxyRepo.GetAll().ToList(), fleet.CoordX, fleet.CoordY);

			// An attack is sent from the player's current fleet, so with the defence fleet
			// selected the button is disabled and shows why.
			if(IUMobileApp.CurrentFleetId == 0)
			{
				attackBtnTxt.color = UnityEngine.Color.red;
				attackBtnTxt.text = UnityUtils.Localize("Ships.CantAttackFleet");
				attackBtn.interactable = false;
			}
			else
			{
				bool isHasRequeredStationLevel = IUMobileApp.Repo.UserRepo.IsHasRequeredStationLevelForAttack(IUMobileApp.User, userOwner, galaxyOfFleet);
				if(!isHasRequeredStationLevel)
				{
					attackBtn.interactable = false;
					attackBtnTxt.color = UnityEngine.Color.red;
					attackBtnTxt.text = UnityUtils.Localize("UserInfo.NotReqLvlForAttack");
				}
				else
				{
					attackBtnTxt.color = UnityEngine.Color.white;
					attackBtnTxt.text = UnityUtils.Localize("Ships.AttackFleet");
					attackBtn.interactable = true;
				}
			}
		}
		else
		{
			if(!disbandFleedBtn.gameObject.activeSelf) { disbandFleedBtn.gameObject.SetActive(true); }
			if(!constructShipBtn.gameObject.activeSelf) { constructShipBtn.gameObject.SetActive(true); }
			if(!formFleetBtn.gameObject.activeSelf) { formFleetBtn.gameObject.SetActive(true); }
			if(!changeFleetTacticsBtn.gameObject.activeSelf) { changeFleetTacticsBtn.gameObject.SetActive(true); }

			// Back is shown only when a parent window was passed to Show.
			if(parentWin == null) { if(backBtn.gameObject.activeSelf) { backBtn.gameObject.SetActive(false); } }
			else { if(!backBtn.gameObject.activeSelf) { backBtn.gameObject.SetActive(true); } }

			if(espionageBtn.gameObject.activeSelf) { espionageBtn.gameObject.SetActive(false); }
			if(attackBtn.gameObject.activeSelf) { attackBtn.gameObject.SetActive(false); }

			// A ship already under construction blocks new construction before the spaceship yard
			// check runs. message holds a localization key, and empty means allowed.
			Ship shipUnderConstruction = IUMobileApp.Repo.ShipRepo.GetUserShipUnderConstruction(IUMobileApp.User.Id);
			if(shipUnderConstruction != null) { message = "Verification.SpaceshipAlreadyUnderConstruction"; }
			else if(!v.IsUserConstructedSpaceshipyardModule(IUMobileApp.User)) { message = "Verification.SpaceshipyardNotConstructed"; }

			if(message.Equals(string.Empty))
			{
				constructShipBtn.interactable = true;
				constructShipBtnTxt.text = UnityUtils.Localize("Ships.ConstructNewShip");
				constructShipBtnTxt.color = UnityEngine.Color.white;
			}
			else
			{
				constructShipBtn.interactable = false;
				constructShipBtnTxt.color = UnityEngine.Color.red;
				constructShipBtnTxt.text = UnityUtils.Localize(message);
			}

			// message is passed as out and overwritten by each check, so the checks below must not
			// rely on its earlier value.
			if(v.CanFormFleet(IUMobileApp.User, FleetType.Base, out message))
			{
				formFleetBtn.interactable = true;
				formFleetBtnTxt.text = UnityUtils.Localize("Ships.FormNewFleet");
				formFleetBtnTxt.color = UnityEngine.Color.white;
			}
			else
			{
				formFleetBtn.interactable = false;
				formFleetBtnTxt.text = UnityUtils.Localize(message);
				formFleetBtnTxt.color = UnityEngine.Color.red;
			}

			if(v.CanDisbandFleet(IUMobileApp.User, fleetToShow, out message))
			{
				disbandFleedBtn.interactable = true;
				disbandFleedBtnTxt.text = UnityUtils.Localize("Ships.DisbandFleet");
				disbandFleedBtnTxt.color = UnityEngine.Color.white;
			}
			else
			{
				disbandFleedBtn.interactable = false;
				disbandFleedBtnTxt.text = UnityUtils.Localize(message);
				disbandFleedBtnTxt.color = UnityEngine.Color.red;
			}
		}
	}

	/// <summary>
	/// Slider maximum for a ship type is the ships already in the fleet plus how many more fit
	/// within the command point limit, capped by the ships available to move. Example: limit 100,
	/// used 70, 10 points per ship gives 3 more; with 5 present the result is 8, if at least 3 are
	/// available.
	/// </summary>
	private int CalcMaxShipOfTypeInFleetVal(ShipType shipType)
	{
		Fleet fleet = GetFleetToShow();

		long shipsInFleetPts = Calculator.ShipsInFleetPts(shipsInFleet, shipsComponents);

		// Uses the player's own bonuses, since the slider range is computed only for the defence
		// fleet or the player's fleets.
		var userBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonuses(IUMobileApp.User.Id).ToList();
		long fleetMaxShips = 0;
		if(fleet == null)
		{
			fleetMaxShips = Calculator.CalcFleetMaxShips(IUMobileApp.Repo, FleetType.Base, userBonuses);
		}
		else
		{
			fleetMaxShips = Calculator.CalcFleetMaxShips(IUMobileApp.Repo, fleet.FleetType, userBonuses);
		}

        var shipInFleet = shipsInFleet.Find(x => x.Type == shipType && !x.IsUnderConstruction);
		long maxPossibleQuantityPts = fleetMaxShips - shipsInFleetPts;
		double currentShipInFleetQuantity = shipInFleet?.Quantity ?? 0;
		// A full fleet lets the slider go no higher than the current quantity, so ships can only
		// be removed.
		if(maxPossibleQuantityPts <= 0) { return (int)Math.Ceiling(currentShipInFleetQuantity); }

		ShipComponents shipComponents = shipsComponents.Find(x => x.Type == shipType);
		// Integer division floors the result: 30 spare points at 7 per ship allow 4 ships.
		long maxPossibleQuantity = maxPossibleQuantityPts / shipComponents.ReqCommandPoints;
		if(fleet != null)
		{
			// A real fleet is capped by the owner's ships of this type outside any fleet (null
			// fleet id) and not under construction.
			var shipOnMap = IUMobileApp.Repo.ShipRepo.GetUserShipInFleetByTypeNotUnderConstruction(fleet.UserId, null, shipType);
			double maxShipOnMapCount = shipOnMap == null ? 0 : shipOnMap.Quantity;
			if(maxPossibleQuantity > maxShipOnMapCount) { maxPossibleQuantity = (int)Math.Ceiling(maxShipOnMapCount); }
		}
		else
		{
			// The defence view is capped by the sum of the player's ships of this type outside any
			// fleet.
			double maxPossibleSum = IUMobileApp.Repo.ShipRepo
			.GetUserShipNotInFleetByType(IUMobileApp.User.Id, null, shipType)
			.Sum(x => x.Quantity);

			if(maxPossibleQuantity > maxPossibleSum) { maxPossibleQuantity = (int)Math.Ceiling(maxPossibleSum); }
		}

		
		return (int)Math.Ceiling(currentShipInFleetQuantity + maxPossibleQuantity);
	}

	/// <summary>
	/// The defence entry is added first only when it or one of the player's fleets is shown. The
	/// player's fleets follow in userFleets order, so a visible dropdown's index i maps to
	/// userFleets[i - 1].
	/// </summary>
	public void FillFleetDropdown()
	{
		fleetDropdown.options.Clear();

		string defenceFleetName = UnityUtils.Localize("Ships.DefenceFleet");
		var fleet = IUMobileApp.Repo.FleetRepo.GetUserFleets(IUMobileApp.User.Id).ToList().Find(x => x.Id == fleetId);
		if(fleetId == 0 || fleet != null)
		{
			fleetDropdown.options.Add(new Dropdown.OptionData(defenceFleetName));
			fleetDropdown.gameObject.SetActive(true);
			fleetNameTxt.gameObject.SetActive(false);
		}
		else
		{
			fleetDropdown.gameObject.SetActive(false);
			fleetNameTxt.gameObject.SetActive(true);
		}

		foreach(Fleet f in userFleets)
		{
			Sprite spriteImg = Resources.Load<Sprite>("FleetTypeImages/" + Utils.GetLName(f.FleetType));
			fleetDropdown.options.Add(new Dropdown.OptionData(f.Name, spriteImg));	
		}

		// fleetId 0 falls back to the current fleet; if neither points to an existing fleet, both
		// are reset to the defence fleet.
		var fleetIdToShow = fleetId == 0 ? IUMobileApp.CurrentFleetId : fleetId;
		Fleet fleetGet = IUMobileApp.Repo.FleetRepo.GetById(fleetIdToShow);
		User userOwner = null;
		if(fleetGet == null)
		{
			fleetId = 0;
			IUMobileApp.CurrentFleetId = 0;
		}
		else
		{
			userOwner = IUMobileApp.Repo.UserRepo.GetById(fleetGet.UserId);
		}

		// Label priority is defence caption, then a quoted pirate label for pirate owners, then
		// the dropdown caption for the player's own fleet, and otherwise the foreign fleet's
		// quoted name.
		if(IUMobileApp.CurrentFleetId == 0 && fleetId == 0)
		{
			fleetDropdown.captionText.text = defenceFleetName;
		} else if(userOwner != null && userOwner.Role == UserRole.Pirate)
		{
			fleetNameTxt.text = "'" + UnityUtils.Localize("Map.PirateFleet") + "'";
		} else if(fleetGet.UserId == IUMobileApp.User.Id)
		{
			fleetDropdown.captionText.text = fleetGet.Name;
		}
		else
		{
			fleetNameTxt.text = "'" + fleetGet.Name + "'";
		}
	}

	public void OnConstructShipBtnClick()
	{
		shipSelector.Show(gameObject);
	}

	/// <summary>
	/// Sends the slider value as the target quantity of this type in the current fleet, truncated
	/// to int.
	/// </summary>
	void OnQuantitySliderValueChanged(ShipInFleetItem shipInFleetItem)
	{
		var ship = shipsInFleet.Find(x => x.Type == shipInFleetItem.shipType && !x.IsUnderConstruction);

		// && binds tighter than ||, so two cases send nothing: no ready stack with the slider at
		// 0, or a ready stack whose quantity equals the slider. Example: 5 ships with the slider
		// at 5 is skipped.
		if(ship == null && shipInFleetItem.quantitySlider.value == 0 ||
			ship != null && shipInFleetItem.quantitySlider.value == ship.Quantity) { return; }
		
		UnityEngine.Debug.Log("RequestCode.AssignShipToFleet");
		PhotonClient.Instance.SendRequest<bool>(RequestCode.AssignShipToFleet, null, shipInFleetItem.shipType,
			IUMobileApp.CurrentFleetId, (int)shipInFleetItem.quantitySlider.value);
	}

	public void OnChangeFleetTacticsBtnClick()
	{
		shipsTactics.Show(gameObject, false);
	}

	public void OnFormFleetBtnClick()
	{
		formFleet.Show(gameObject);
	}

	public void OnShowFleetOnTheMapClick()
	{
		mapScript.Show(gameObject, GetFleetToShow());
	}

	public void OnDisbandFleetBtnClick()
	{
		// Runs only when a fleet is selected; the current fleet is reset to defence right after
		// the request is sent, without waiting for the reply.
		if(IUMobileApp.CurrentFleetId != 0)
		{
			PhotonClient.Instance.SendRequest<int>(RequestCode.DisbandFleet, null, IUMobileApp.CurrentFleetId);
			IUMobileApp.CurrentFleetId = 0;
		}
	}

	void OnShipItemClick(ShipInFleetItem shipInFleetItem)
	{
		var shipComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipInFleetItem.shipType);
		objectInfoScript.Show(gameObject, shipComponents);
	}

	/// <summary>
	/// Index 0 is the defence fleet and index i is userFleets[i - 1]. Only the stats and ship rows
	/// are redrawn here; the buttons are not.
	/// </summary>
	void OnFleetChange(int index)
	{
		IUMobileApp.CurrentFleetId = 0;

		if(index > 0)
		{
			IUMobileApp.CurrentFleetId = userFleets[index - 1].Id;
		}

		fleetId = IUMobileApp.CurrentFleetId;

		this.fleet = IUMobileApp.Repo.FleetRepo.GetById(IUMobileApp.CurrentFleetId);

		fleetDropdown.value = fleet == null ? 0 : userFleets.IndexOf(fleet) + 1;

		PrintFleetInfo();
		PrintUserShipsInFleet();
	}

	public void OnGoBackBtnClick()
	{
		FindObjectOfType<MainCanvas>().OpenWindow(parentWin);
	}

	/// <summary>
	/// Attacks only a foreign fleet, and only with one of the player's fleets selected. A target in
	/// battle is attacked at once; otherwise, while the matching protection (pirate protection
	/// against pirates, normal protection against others) has not ended, a confirmation dialog runs
	/// the attack on OK.
	/// </summary>
	void OnAttackFleetClick()
	{
		Fleet fleetToShow = GetFleetToShow();
		if(fleetToShow != null && fleetToShow.UserId != IUMobileApp.User.Id)
		{
			User userToShow = IUMobileApp.Repo.UserRepo.GetById(fleetToShow.UserId);
			if(IUMobileApp.CurrentFleetId > 0)
			{
				if(fleetToShow.IsInBattle)
				{
					AttackFleet(fleetToShow);
				}
				else if(userToShow.Role == UserRole.Pirate)
				{
					if(IUMobileApp.User.PirateProtectionEndDate > SharedTime.Now)
					{
						FindObjectOfType<MainCanvas>().okNotificationDialog.Show(
							gameObject, 
							UnityUtils.Localize("Ships.AttackPirateProtectionNotification"), 
							() => { AttackFleet(fleetToShow); }
						);
					}
					else
					{
						AttackFleet(fleetToShow);
					}
				}
				else
				{
					if(IUMobileApp.User.ProtectionEndDate > SharedTime.Now)
					{
						FindObjectOfType<MainCanvas>().okNotificationDialog.Show(
							gameObject, 
							UnityUtils.Localize("Ships.AttackFleetNotification"), 
							() => { AttackFleet(fleetToShow); }
						);
					}
					else
					{
						AttackFleet(fleetToShow);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends the current fleet toward the target's coordinates and id, and returns to the parent
	/// window when the reply arrives, whatever its result.
	/// </summary>
	void AttackFleet(Fleet fleet)
	{
		PhotonClient.Instance.SendRequest<bool>(RequestCode.SetDestinationToFleet, (isDispatched, msg, result) => { OnGoBackBtnClick(); },
			IUMobileApp.CurrentFleetId, fleet.CoordX, fleet.CoordY, fleet.Id);
	}
}
