/*
 * Shows one row per ship type with the user's current count of that type, and tints the name red
 * when the user can neither construct nor buy even one ship of it. Show stores the window to
 * return to, loads all ship types, fills the rows and opens the window. Clicking a row opens the
 * info window for that type, and the close button reopens the stored parent window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Entities;
using SharedLib;

public class ShipSelector : MonoBehaviour
{
    public Text titleTxt;
    public GameObject shipTypesContent;
    public ObjectInfoScript objectInfoScript;

    private GameObject parentWin;
    private List<ShipComponents> shipsComponents;

    public void Show(GameObject parentWindow)
    {
        parentWin = parentWindow;
        shipsComponents = IUMobileApp.Repo.ShipComponentsRepo.GetAll().ToList();
        InitUI();
        PrintShipTypes();
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, false);
    }

    private void InitUI()
    {
        titleTxt.text = UnityUtils.Localize("Common.SelectShipType");
    }

    private void PrintShipTypes()
    {
        // Rows are existing children, inactive ones included; each is paired with the ship type at
        // the same index, and rows beyond the number of types are hidden.
        var shipItems = shipTypesContent.GetComponentsInChildren<ShipItem>(true).ToList();

        for (var i = 0; i < shipItems.Count; i++)
        {
            if (i >= shipsComponents.Count)
            {
                shipItems[i].gameObject.SetActive(false);
                continue;
            }
            var shipComponents = shipsComponents[i];
            var userShips = IUMobileApp.Repo.ShipRepo.GetUserShipOfTypeNotUnderConstruction(IUMobileApp.User.Id, shipComponents.Type);
            shipItems[i].gameObject.SetActive(true);
            shipItems[i].shipType = shipComponents.Type;
            shipItems[i].img.sprite = Resources.Load<Sprite>("ShipImages/" + shipComponents.Type.GetLName());
            // Counts only ships not under construction and shows a dash when the user has none;
            // otherwise it shows the summed quantity rounded up, e.g. 2.4 and 3 give 6.
            shipItems[i].quantityTxt.text = userShips.Count() == 0 ? "-" : UnityUtils.NumToShortStr(Math.Ceiling(userShips.Sum(x => x.Quantity)));
            shipItems[i].nameTxt.text = UnityUtils.Localize(shipComponents.Type.GetLName());
            shipItems[i].btnAction = OnShipItemClick;

            var verification = new Verification(IUMobileApp.Repo);
            if (!(verification.CanConstructShip(1, IUMobileApp.User, shipComponents) || verification.CanBuyShip(1, IUMobileApp.User, shipComponents)))
            {
                shipItems[i].nameTxt.color = Color.red;
            }
            else
            {
                shipItems[i].nameTxt.color = Color.white;
            }
        }
    }

    public void OnShipItemClick(ShipItem shipItem)
    {
        var shipComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipItem.shipType);
        objectInfoScript.Show(gameObject, shipComponents, null, false);
    }

    public void OnCloseBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false);
    }
}
