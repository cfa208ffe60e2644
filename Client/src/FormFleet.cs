/*
 * Window where the player names and creates a fleet of a chosen type. Show remembers the window to
 * return to, opens this one through MainCanvas and rebuilds a dropdown with one option per
 * FleetType value in Enum.GetValues order. Because of that order, an option index is also the enum
 * position used when reading the choice back. Types other than Company for which the user has no
 * bonus of the matching type are shown in red and marked inactive, and choosing one resets the
 * dropdown to option 0. The generals summary is recomputed on every change, and the form button
 * sends FormFleet and returns to the parent window once the request is dispatched.
 */
using System;
using Entities;
using SharedLib;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class FormFleet : MonoBehaviour
{
    public GameObject requestErrorImg;
    public Text titleTxt;
    public InputField fleetNameInp;
    public Text formBtnTxt;
    public Text formFleetTypeText;
    public Dropdown ddFleetType;
    public Text generalsCountText;
    public Text fleetFormOutputTxt;
    private GameObject parentWin;
    /// <summary>
    /// Dropdown indexes of fleet types the user has no matching bonus for; refilled on each InitUI.
    /// </summary>
    private List<int> inactiveOptions = new List<int>();

    private void Awake()
    {
        ddFleetType.onValueChanged.SetListener(index =>
        {
            if (inactiveOptions.Contains(index))
                ddFleetType.value = 0;

            // DisplayGeneralsCountInfo reads ddFleetType.value, not index, so after a reset it
            // describes option 0.
            DisplayGeneralsCountInfo();
        });
    }

    public void Show(GameObject parentWindow)
    {
        requestErrorImg.gameObject.SetActive(false);
        parentWin = parentWindow;
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject);
        InitUI();
    }

    private void InitUI()
    {
        titleTxt.text = "FormFleet.Title".Localize();
        formBtnTxt.text = "FormFleet.Form".Localize();
        formFleetTypeText.text = "FormFleet.FormFleetType".Localize();
        // Both lists are cleared so that repeated Show calls do not append a second set of
        // options.
        ddFleetType.ClearOptions();
        inactiveOptions.Clear();
        var dataList = new List<Dropdown.OptionData>();
        List<FleetType> fleetTypes = Enum.GetValues(typeof(FleetType)).Cast<FleetType>().ToList();
        for (int i = 0; i < fleetTypes.Count; i++)
        {
            FleetType ftype = fleetTypes[i];

            string label = ftype.GetLName().Localize();
            Sprite sprite = null;

            bool enabled = true;

            {
                // Loaded by the unlocalized name. If no sprite exists at that Resources path, the
                // option has no image.
                sprite = Resources.Load<Sprite>("FleetTypeImages/" + ftype.GetLName());

                // Companies are always available. Every other type needs at least one user bonus of
                // its matching bonus type.
                if (ftype != FleetType.Company) //не требует проверки бонусов
                {
                    BonusType btype = SharedLib.Calculator.GetBonusTypeOfFleetType(ftype);
                    var ubonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, btype).ToList();
                    if (ubonuses.Count == 0)
                        enabled = false;
                }
            }
            if (!enabled)
            {
                // The option stays in the list and can still be picked; the listener set in Awake
                // undoes that choice.
                label = label.AddColorToText(UnityConstants.RedIconColor);
                inactiveOptions.Add(i);
            }
            var data = new Dropdown.OptionData(label, sprite);
            dataList.Add(data);
        }
        ddFleetType.AddOptions(dataList);
        ddFleetType.value = 0;
        // Called directly because assigning the value the dropdown already has need not raise
        // onValueChanged.
        DisplayGeneralsCountInfo();
    }
    
    private void DisplayGeneralsCountInfo()
    {
        var maxGeneralsCount = SharedLib.Calculator.CalcMaxGenerals(IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseNumberOfFleets).ToList());
        var currGeneralsCount = SharedLib.Calculator.CalcCurrentGeneralsCount(IUMobileApp.Repo.FleetRepo.GetUserFleets(IUMobileApp.User.Id).ToList());
        // Not clamped: with 5 allowed and 3 in use this shows 2, and it is negative if the count
        // in use exceeds the maximum.
        var freeGenerals = maxGeneralsCount - currGeneralsCount;

        string format = "{0}\n{1} : <b><color=#ffa500ff>{2}</color></b>\n{3} : <b><color=#ffa500ff>{4}</color></b>\n{5} : <b><color=#00ff00ff>{6}</color></b>";
        var generalsInfo = string.Format(format, "FormFleet.DostypnoKolichestvo".Localize(), "FormFleet.Generalov".Localize(), maxGeneralsCount, "FormFleet.Zanjato".Localize(), currGeneralsCount, "FormFleet.Svobodno".Localize(), freeGenerals);
        generalsCountText.text = generalsInfo;

        var types = Enum.GetValues(typeof(FleetType));
        // The option index maps back to the enum value through the same Enum.GetValues order that
        // InitUI used.
        var fleetType = (FleetType)types.GetValue(ddFleetType.value);
        var fleetTypeGeneralsRequired = SharedLib.Calculator.GetFleetTypeGeneralsRequired(fleetType);

        var outputText = string.Format("{0} <b><color=#ffa500ff>\"{1}\"</color></b>\n{2} : <b><color=#ffa500ff>{3}</color></b>", "FormFleet.DlyaFormirovanija".Localize(), fleetType.GetLName().Localize(), "FormFleet.NeobhodimoGeneralov".Localize(), fleetTypeGeneralsRequired);
        fleetFormOutputTxt.text = outputText;
    }

    public void OnFormBtnClick()
    {
        var types = Enum.GetValues(typeof(FleetType));
        var fleetType = (FleetType)types.GetValue(ddFleetType.value);

        PhotonClient.Instance.SendRequest<int>(RequestCode.FormFleet, (isDispatched, msg, dummy) =>
        {
            // The window stays open when the request is not dispatched.
            if (isDispatched) OnCloseBtnClick();
        }, fleetNameInp.text, fleetType);
    }

    public void OnCloseBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin);
    }
}
