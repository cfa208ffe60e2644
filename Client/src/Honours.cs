/*
 * Shows a ranking of alliances and commanders that is fetched from the server each time the panel
 * is enabled. The loaded list sits in one shared field. The request callback fills it, header
 * buttons re-sort it by a chosen rating, and tab buttons filter it by the alliance flag into one
 * of two tables. One flag alternates the sort direction on each sort, and two tab flags are read
 * by Update every frame to colour the tab buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entities.RequestResults;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

public class Honours : MonoBehaviour {

    public UserInfo userInfo;

    public GameObject loading;
    public GameObject requestErrorImg;
    public GameObject alliancesTableContent;
    public GameObject commandersTableContent;
    public HonoursItem honoursItemPrefab;
    public HonoursHeader header;
    public Button alliancesOverallBtn;
    public Button commandersOverallBtn;

    /// <summary>
    /// Every sort replaces this with a newly ordered list, so the tab buttons show whatever order
    /// the last sort left.
    /// </summary>
    private List<HonoursItemResult> honoursItemsResult;

    private bool isAlliancesOverallTab;
    private bool isCommandersOverallTab;
    /// <summary>
    /// When false, the next sort is descending, and each sort flips it. The flag is shared by all
    /// columns, so clicking Module then Tech sorts Module descending and Tech ascending.
    /// </summary>
    private bool isOrderByDescNow;

    void Awake() {
        // Commanders is the starting tab, so the first print after loading fills only the
        // commanders table.
        isAlliancesOverallTab = false;
        isCommandersOverallTab = true;
            
        header.bnCommon.onClick.SetListener(() => PrintHonoursItemsByTab(x => x.CurrentRating));
        header.bnModule.onClick.SetListener(() => PrintHonoursItemsByTab(x => x.ModuleRating));
        header.bnTech.onClick.SetListener(() => PrintHonoursItemsByTab(x => x.TechRating));
        header.bnShip.onClick.SetListener(() => PrintHonoursItemsByTab(x => x.ShipRating));
        header.bnPVE.onClick.SetListener(() => PrintHonoursItemsByTab(x => x.PVERating));
        header.bnPVP.onClick.SetListener(() => PrintHonoursItemsByTab(x => x.PVPRating));
    }

    void Update() {
        // Runs every frame, so the button colours follow the flags without the click handlers
        // setting them.
        if (isAlliancesOverallTab) {
            alliancesOverallBtn.SetBtnImageColor(UnityConstants.ActiveMenuBtnColor);
        } else {
            alliancesOverallBtn.SetBtnImageColor(UnityConstants.StandardBtnColor);
        }

        if (isCommandersOverallTab) {
            commandersOverallBtn.SetBtnImageColor(UnityConstants.ActiveMenuBtnColor);
        } else {
            commandersOverallBtn.SetBtnImageColor(UnityConstants.StandardBtnColor);
        }
    }

    void OnEnable() {
        StartCoroutine(LoadHonoursItems());
    }

    IEnumerator LoadHonoursItems() {
        loading.gameObject.SetActive(true);
        // Waits for the end of the frame so the loading indicator is activated before the request
        // goes out.
        yield return new WaitForEndOfFrame();
        PhotonClient.Instance.SendRequest<List<HonoursItemResult>>(
            RequestCode.GetHonoursItems, GetHonoursItemsCallback);
    }

    void GetHonoursItemsCallback(bool isDispatched, string msg, List<HonoursItemResult> honoursItems) {
        loading.gameObject.SetActive(false);
        if (!isDispatched) {
            // A failed request leaves an empty list, so the visible table is cleared instead of
            // keeping old rows.
            honoursItemsResult = new List<HonoursItemResult>();
        } else {
            honoursItemsResult = honoursItems;
        }
        InitUI();
        // Resetting here makes the first print after each load descending by current rating.
        isOrderByDescNow = false;
        PrintHonoursItemsByTab(x => x.CurrentRating);
    }

    private void PrintHonoursItemsByTab<T>(Func<HonoursItemResult, T> orderBy) {
        if (isOrderByDescNow) {
            honoursItemsResult = honoursItemsResult.OrderBy(orderBy).ToList();
        } else {
            honoursItemsResult = honoursItemsResult.OrderByDescending(orderBy).ToList();
        }

        isOrderByDescNow = !isOrderByDescNow;

        if (isAlliancesOverallTab) {
            PrintHonoursItems(honoursItemsResult.FindAll(x => x.IsAlliance), alliancesTableContent);
        }

        if (isCommandersOverallTab) {
            PrintHonoursItems(honoursItemsResult.FindAll(x => !x.IsAlliance), commandersTableContent);
        }
    }

    void InitUI() {

    }

    /// <summary>
    /// Deletes the existing rows before adding one prefab per entry, so repeated prints never stack
    /// rows. The parameter shadows the field and holds the filtered subset.
    /// </summary>
    void PrintHonoursItems(List<HonoursItemResult> honoursItemsResult, GameObject tableContent) {
        tableContent.DeleteChildrenOnly();
        foreach (var honoursItemResult in honoursItemsResult) {
            var honoursItem = tableContent.AddChild(honoursItemPrefab);
            honoursItem.id = honoursItemResult.Id;
            honoursItem.isAlliance = honoursItemResult.IsAlliance;
            honoursItem.posBtnTxt.text = UnityUtils.NumToShortStr(honoursItemResult.Position);
            // For example, name Nova with station level 12 becomes "Nova (12)".
            honoursItem.nameTxt.text = $"{honoursItemResult.Name} ({honoursItemResult.UserStationLevel})";
            honoursItem.currentRatingTxt.text = UnityUtils.NumToShortStr(honoursItemResult.CurrentRating);
            honoursItem.moduleRatingTxt.text = UnityUtils.NumToShortStr(honoursItemResult.ModuleRating);
            honoursItem.techRatingTxt.text = UnityUtils.NumToShortStr(honoursItemResult.TechRating);
            honoursItem.shipsRatingTxt.text = UnityUtils.NumToShortStr(honoursItemResult.ShipRating);
            honoursItem.PVERatingTxt.text = UnityUtils.NumToShortStr(honoursItemResult.PVERating);
            honoursItem.PVPRatingTxt.text = UnityUtils.NumToShortStr(honoursItemResult.PVPRating);
            honoursItem.posBtnAction = OnPositionBtnClick;
        }
    }

    public void OnAlliancesOverallBtnClick() {
        isAlliancesOverallTab = true;
        isCommandersOverallTab = false;
        // Reuses the current order without sorting or flipping the direction flag.
        PrintHonoursItems(honoursItemsResult.FindAll(x => x.IsAlliance), alliancesTableContent);
    }

    public void OnCommandersOverallBtnClick() {
        isCommandersOverallTab = true;
        isAlliancesOverallTab = false;
        PrintHonoursItems(honoursItemsResult.FindAll(x => !x.IsAlliance), commandersTableContent);
    }

    void OnPositionBtnClick(HonoursItem honoursItem) {
        // Alliance rows do nothing; commander rows open the user info panel for their id.
        if (!honoursItem.isAlliance) {
            userInfo.Show(gameObject, honoursItem.id, false);
        }
    }
}
