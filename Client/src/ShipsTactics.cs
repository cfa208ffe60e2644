/*
 * Lets the user place the current fleet's ships into a grid of cells whose rows are waves, and set
 * how many ships each cell holds. Show loads the fleet, builds the row of draggable ships and
 * fills every cell from the stored tactics positions. Picking a cell loads its quantity range into
 * the slider, and releasing the slider or finishing an edit of the quantity field sends a
 * SetShipTacticsPosition request. These requests change nothing locally: Update redraws everything
 * when the change checker reports changed Ship or ShipTacticsPosition data. The selected cell
 * index is static, so it is kept across Show calls and restored after each redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Entities;
using SharedLib;

public class ShipsTactics : MonoBehaviour
{
    public Text titleTxt;
    public Text wave1Txt;
    public Text wave2Txt;
    public Text wave3Txt;
    public Text closeBtnTxt;

    public ShipItem ship3DItemPrefab;
    public GameObject shipsInFleetPanel;
    public Slider slider;
    public Text sliderMinVal;
    public Text sliderMaxVal;
    public InputField inCellShipsQuantity;
    public Button autoTacticsBtn;
    public GameObject waveRows;
    /// <summary>
    /// Sibling index of the highlighted cell under waveRows, or null when none is selected; because
    /// it is static, it survives reopening the window, and every redraw reselects it.
    /// </summary>
    public static int? selectedCellIndex;

    public Text InfoHeaderTxt;
    public Text HitPointsNameTxt;
    public Text ArmamentNameTxt;
    public Text ArmourNameTxt;
    public Text SpeedNameTxt;
    public Text DmgRadiusNameTxt;
    public Text HitPointsValueTxt;
    public Text ArmamentValueTxt;
    public Text ArmourValueTxt;
    public Text SpeedValueTxt;
    public Text DmgRadiusValueTxt;

    private GameObject parentWin;
    /// <summary>
    /// Background color of the first cell, used in SelectCell to remove the highlight from every
    /// cell.
    /// </summary>
    private Color defaultCellBGColor;
    private List<Fleet> userFleets;
    private List<Ship> shipsInFleet;
    private int? fleetId;
    private bool IsFromBattle = false;
    /// <summary>
    /// Registered in Awake for Ship and ShipTacticsPosition changes and polled each frame in
    /// Update.
    /// </summary>
    ChangeChecker changeCheckerShipShipTacticsPosition = new ChangeChecker();

    void Awake()
    {
        ChangeNotifier.AddListener(changeCheckerShipShipTacticsPosition, typeof(Ship), typeof(ShipTacticsPosition));

        sliderMinVal.text = "0";
        sliderMaxVal.text = "0";

        // Adding events to 'wave rows' cells
        foreach (var cell in waveRows.GetComponentsInChildren<ShipItem>())
        {
            // Copied into a local so each lambda holds its own cell instead of the loop variable.
            var tempCell = cell;
            // Both pointer down and pointer up select the cell, so a press alone highlights it.
            cell.gameObject.SetEvent<PointerEventData>(EventTriggerType.PointerUp, data =>
            {
                SelectCell(tempCell.gameObject);
            });
            cell.gameObject.SetEvent<PointerEventData>(EventTriggerType.PointerDown, data =>
            {
                SelectCell(tempCell.gameObject);
            });
        }
        var firstCell = waveRows.transform.GetChild(0);
        defaultCellBGColor = firstCell.GetComponent<Image>().color;

        // Adding events to slider
        slider.onValueChanged.SetListener(value =>
        {
            // Mirrors every slider change into the quantity field, rounded up, including changes
            // made from code.
            inCellShipsQuantity.text = Mathf.CeilToInt(value).ToString();
        });
        // The new quantity is sent only on release, not on each drag step, and only when the
        // selected cell already holds a tactic; an empty cell has a 0 to 0 range anyway.
        slider.gameObject.SetEvent<PointerEventData>(EventTriggerType.PointerUp, data =>
            {
                var shipTacticsPosition = ShipsTactics.GetTacticInCurrentCell(userFleets);
                if (shipTacticsPosition != null)
                {
                    ChangeCellQuantity(shipTacticsPosition.ShipId, (int)slider.value);
                }
            });

        //Событие отправки данных при вводе цифры в поле количества кораблей
        inCellShipsQuantity.onEndEdit.SetListener(delegate(String strVal)
        {
            int val;
            // Text that is not an integer sends nothing and leaves the field as typed.
            if (Int32.TryParse(strVal, out val))
            {
                // Setting the slider also fires its change handler, which rewrites the field with
                // the value it clamps to, which is the one sent.
                slider.value = val;

                var shipTacticsPosition = ShipsTactics.GetTacticInCurrentCell(userFleets);
                if (shipTacticsPosition != null)
                {
                    ChangeCellQuantity(shipTacticsPosition.ShipId, (int)slider.value);
                }
            }
        });
    }

    private void Update() //Функция обновления активируется только при изменении данных в таблицах, к которым класс обращается.
    {
        if(changeCheckerShipShipTacticsPosition.IsUpdated)
        PrintAvailableShipsInFleetAndTheirTactics();
        
    }

    public void Show(GameObject parentWindow, bool isFromBattle = false)
    {
        IsFromBattle = isFromBattle;
        parentWin = parentWindow;
        userFleets = IUMobileApp.Repo.FleetRepo.GetUserFleets(IUMobileApp.User.Id).OrderBy(x => x.Id).ToList();
        // A CurrentFleetId of 0 becomes null, which the repository queries below receive as the
        // fleet; OnAutoTacticsBtn maps it back to 0.
        fleetId = IUMobileApp.CurrentFleetId == 0 ? null : (int?)IUMobileApp.CurrentFleetId;
        InitUI();
        PrintAvailableShipsInFleetAndTheirTactics();
        // Shows the info panel for id 0, the same id SelectCell passes for an empty cell.
        PrintShipInfo(0);
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, false);
    }

    private void InitUI()
    {
        titleTxt.text = UnityUtils.Localize("ShipTactics.Title");
        wave1Txt.text = UnityUtils.Localize("ShipTactics.Wave") + " " + 1;
        wave2Txt.text = UnityUtils.Localize("ShipTactics.Wave") + " " + 2;
        wave3Txt.text = UnityUtils.Localize("ShipTactics.Wave") + " " + 3;
        closeBtnTxt.text = UnityUtils.Localize("Common.GoBack");
        InfoHeaderTxt.text = UnityUtils.Localize("Common.Info");
        HitPointsNameTxt.text = UnityUtils.Localize("Common.Hitpoints");
        ArmamentNameTxt.text = UnityUtils.Localize("ShipInfo.ArmamentPower");
        ArmourNameTxt.text = UnityUtils.Localize("ShipInfo.ArmourPower");
        SpeedNameTxt.text = UnityUtils.Localize("ShipInfo.Speed");
        DmgRadiusNameTxt.text = UnityUtils.Localize("ShipInfo.DamageRadius");
    }

    /// <summary>
    /// Prints ship row, which available for the tactics
    /// </summary>
    private void PrintAvailableShipsInFleetAndTheirTactics() //Выводит доступные для тактики корабли и тактику
    {
        shipsInFleet = IUMobileApp.Repo.ShipRepo.GetUserShipsInFleet(IUMobileApp.User.Id, fleetId).ToList();

        // Auto tactics is only offered when the fleet has ships.
        if (shipsInFleet.Count == 0)
        {
            autoTacticsBtn.interactable = false;
        }
        else
        {
            autoTacticsBtn.interactable = true;
        }
        
        // The ship row is rebuilt from scratch on every redraw.
        shipsInFleetPanel.DeleteChildrenOnly();

        //<CellDisableUI>
        var dGameObj = GameObject.FindGameObjectWithTag("drag");
        // Removes a drag copy tagged drag and clears each DragShip's reference to it, so no image
        // dragged before the redraw remains.
        if (dGameObj != null)
        {
            Destroy(dGameObj.gameObject);
        }
        foreach (var ds in FindObjectsOfType<DragShip>())
        {
            ds.draggedImage = null;
        }
        //</CellDisableUI>

        // Printing ship row
        foreach (var ship in shipsInFleet)
        {
            // Free ships are the quantity minus those already placed in cells, e.g. 10 ships with
            // positions holding 1.2 and 2.5 leave 10 − 4 = 6, since the busy count is rounded up.
            var shipCount = ship.Quantity - GetBusyShipsInCurrentFleet(ship.Id);

            var newShip = shipsInFleetPanel.AddChild(ship3DItemPrefab);
            newShip.id = ship.Id;
            newShip.name = ship.Id.ToString();
            newShip.img.name = newShip.name;
            newShip.gameObject.SetActive(true);
            newShip.shipType = ship.Type;
            newShip.img.sprite = Resources.Load<Sprite>("ShipImages/" + ship.Type.GetLName());
            newShip.quantityTxt.text = UnityUtils.NumToShortStr(Math.Ceiling(shipCount));
            newShip.nameTxt.text = UnityUtils.Localize(ship.Type.GetLName());

            //Отключение DragDrop для кораблей с нулевой численностью
            var scriptDragShip = newShip.GetComponent<DragShip>(); // Получили текущий DragShip у нового корабля
            scriptDragShip.enabled = (shipCount > 0); // Если количество кораблей больше 0 то включаем DragShip иначе оключаем
        }

        // Prints tactics of all the waves to their cells
        var tactics = IUMobileApp.Repo.ShipTacticsPositionRepo.GetShipsTacticsByFleet(IUMobileApp.User.Id, fleetId).ToList();
        // Tactics and ships are each fetched once here and passed to the per-cell lookups instead
        // of being queried for every cell.
        var ships = IUMobileApp.Repo.ShipRepo.GetUserShips(IUMobileApp.User.Id);
        for (var rowIndex = 0; rowIndex < SharedConstants.WavesTotal; rowIndex++)
        {
            for (var colIndex = 0; colIndex < SharedConstants.AttackLinesTotal; colIndex++)
            {
                var tactic = IUMobileApp.Repo.ShipTacticsPositionRepo.GetShipTacticsInCell(IUMobileApp.User.Id, fleetId, rowIndex, colIndex, tactics);
                // Cells are waveRows children in row-major order, e.g. row 1, column 2 is child
                // AttackLinesTotal + 2.
                var item = waveRows.transform.GetChild(rowIndex * SharedConstants.AttackLinesTotal + colIndex);
                var newShip = item.GetComponent<ShipItem>();
                if (tactic != null)
                {
                    var shipInCell = IUMobileApp.Repo.ShipRepo.GetById(tactic.ShipId, ships);
                    newShip.id = shipInCell.Id;
                    newShip.quantityTxt.text = UnityUtils.NumToShortStr(Math.Ceiling(tactic.Quantity));
                    newShip.shipType = shipInCell.Type;
                    newShip.img.gameObject.SetActive(true);
                    newShip.img.sprite = Resources.Load<Sprite>("ShipImages/" + shipInCell.Type.GetLName());
                }
                else
                {
                    // Only the image is hidden for an empty cell.
                    newShip.img.gameObject.SetActive(false);
                }
            }
        }

        // Let's clear quantity in cell slider
        slider.value = 0;

        // And select the latest cell if there is some
        if (selectedCellIndex != null)
        {
            // Reselecting reloads the slider range and value from the cell's current tactic after
            // the reset above, and refreshes the info panel.
            SelectCell(waveRows.transform.GetChild((int)selectedCellIndex).gameObject);
        }
    }

    public void PrintShipInfo(int shipId)
    {
        var ship = IUMobileApp.Repo.ShipRepo.GetById(shipId);
        if (ship != null)
        {
            var shipConfig = IUMobileApp.Repo.ShipComponentsRepo.GetByType(ship.Type);
            // The user's research of the technology the ship type requires, or null when the type
            // needs none, feeds each calculation together with the bonuses of that stat's own
            // type.
            var tech = IUMobileApp.Repo.TechnologyRepo.GetById(shipConfig.ReqTechnologyId);
            var userTech = tech != null ? IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.Id) : null;
            var bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseShipsSpeed).ToList();
            SpeedValueTxt.text = UnityUtils.NumToShortStr(Calculator.CalcShipSpeed(ship, shipConfig, userTech, bonuses));

            // Hit points and armour are multiplied by the slider value, the quantity in the
            // selected cell, so SelectCell sets the slider before calling this; speed is shown per
            // ship.
            var cellShipsQuantity = slider.value;
            bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseShipsHitpoints).ToList();
            HitPointsValueTxt.text = UnityUtils.NumToShortStr(cellShipsQuantity * Calculator.CalcShipHitPoints(ship, shipConfig, userTech, bonuses));

            bonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseShipsArmourPower).ToList();
            ArmamentValueTxt.text = "??";
            ArmourValueTxt.text = UnityUtils.NumToShortStr(cellShipsQuantity * Calculator.CalcShipHitPoints(ship, shipConfig, userTech, bonuses));
            DmgRadiusValueTxt.text = "??";
        }
        else
        {
            // An unknown ship id blanks every value.
            HitPointsValueTxt.text = string.Empty;
            ArmamentValueTxt.text = string.Empty;
            ArmourValueTxt.text = string.Empty;
            SpeedValueTxt.text = string.Empty;
            DmgRadiusValueTxt.text = string.Empty;
        }
    }

    public void SelectCell(GameObject _cell)
    {
        // Unity's bool check is false for null and for a destroyed object, so a cell removed in
        // the meantime is ignored.
        if (!_cell)
        {
            return;
        }
        // deselect current cell
        foreach (Transform childCell in waveRows.transform)
        {
            childCell.GetComponent<Image>().color = defaultCellBGColor;
        }

        var img = _cell.GetComponent<Image>();
        img.color = Color.yellow;

        // set new cell
        selectedCellIndex = _cell.transform.GetSiblingIndex();

        var shipTacticsPosition = GetTacticInCurrentCell(userFleets);
        var shipId = 0;

        if (shipTacticsPosition != null)
        {
            // data in slider
            slider.minValue = 0;
            shipId = shipTacticsPosition.ShipId;
            // The maximum is the ship's quantity minus all of its ships in cells plus this cell's
            // own ships, rounded up, e.g. 10 total with 6 busy, 4 of them here, gives 10 − 6 + 4 =
            // 8.
            slider.maxValue = (int)Math.Ceiling(IUMobileApp.Repo.ShipRepo.GetById(shipId).Quantity - GetBusyShipsInCurrentFleet(shipId) + shipTacticsPosition.Quantity);
            // Setting the value fires the change handler, which rewrites the field; the next line
            // writes the same rounded number.
            slider.value = (float)shipTacticsPosition.Quantity;
            inCellShipsQuantity.text = Math.Ceiling(shipTacticsPosition.Quantity).ToString();
        }
        else
        {
            // clear data in slider
            slider.minValue = 0;
            slider.maxValue = 0;
            slider.value = 0;
            // Written after slider.value = 0, whose change handler may have written 0 into the
            // field.
            inCellShipsQuantity.text = "-";
        }
        sliderMinVal.text = UnityUtils.NumToShortStr(slider.minValue);
        sliderMaxVal.text = UnityUtils.NumToShortStr(slider.maxValue);
        PrintShipInfo(shipId);
    }

    public static ShipTacticsPosition GetTacticInCurrentCell(List<Fleet> userFleets)
    {
        // With no cell selected there is no tactic to return.
        if (selectedCellIndex == null)
        {
            return null;
        }
        return GetTacticInCell((int)selectedCellIndex, userFleets);
    }

    public static ShipTacticsPosition GetTacticInCell(int cellIndex, List<Fleet> userFleets)
    {
        var rowIndex = 0;
        var colIndex = 0;
        GetRowColByCellIndexes(cellIndex, out rowIndex, out colIndex);

        // The fleet is read again from IUMobileApp.CurrentFleetId, mapping 0 to null as in Show,
        // and the repository is queried without a preloaded list.
        var fleetId = IUMobileApp.CurrentFleetId == 0 ? null : (int?)IUMobileApp.CurrentFleetId;
        return IUMobileApp.Repo.ShipTacticsPositionRepo.GetShipTacticsInCell(IUMobileApp.User.Id, fleetId, rowIndex, colIndex);
    }

    public static void GetRowColByCellIndexes(int cellIndex, out int rowIndex, out int colIndex)
    {
        // Splits a cell index into a row and column at 8 cells per row, e.g. 13 gives row 1,
        // column 5.
        rowIndex = cellIndex / 8;
        colIndex = cellIndex - (rowIndex * 8);
    }

    //Получение количества ушедших в бой кораблей по id корабля
    private long GetBusyShipsInCurrentFleet(int shipId)
    {
        // Sums every position the repository returns for this ship id and rounds up, e.g. 1.2 and
        // 2.5 give 4.
        var shipsCount = IUMobileApp.Repo.ShipTacticsPositionRepo.GetShipTacticsPositions(shipId).Sum(x => x.Quantity);
        return (long)Math.Ceiling(shipsCount);
    }

    private void ChangeCellQuantity(int shipId, int newQuantity)
    {
        // Nothing is sent when no cell is selected; otherwise the cell index is split into row and
        // column as in GetRowColByCellIndexes.
        if (selectedCellIndex != null)
        {
            var cellIndex = (int)selectedCellIndex;
            var rowIndex = cellIndex / 8;
            var colIndex = cellIndex - (rowIndex * 8);

            Debug.Log("rowIndex:" + rowIndex);
            Debug.Log("colIndex:" + colIndex);

            // The window is not changed here; it redraws in Update once the change checker reports
            // the changed data.
            PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, shipId, rowIndex, colIndex, newQuantity);
        }
    }

    public void OnAutoTacticsBtn()
    {
        // Sends 0 when there is no fleet, the reverse of the mapping in Show.
        PhotonClient.Instance.SendRequest<int>(RequestCode.SetAutoShipsTacticsPositions, null, fleetId == null ? 0 : (int)fleetId);
    }

    public void OnGoBackBtnClick()
    {
        // Reopens the window that Show was called with.
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false);
    }
}
