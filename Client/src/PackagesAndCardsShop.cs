/*
 * Menu window whose buttons open the card selector or a package list of one of four kinds, each
 * with this window as parent, and whose cancel button reopens the window that opened it.
 */
using UnityEngine;
using UnityEngine.UI;
using Entities;

public class PackagesAndCardsShop : MonoBehaviour
{
    public Button bnCancel;
    public Button bnCards;
    public Button bnPResources;
    public Button bnPBoosters;
    public Button bnPShips;
    public Button bnPMega;
    public CardSelector cardSelectorWindow; // assign in Editor
    public PackagesWindow packageWindow; // assign in Editor

    private GameObject parentWin;

    private void Awake()
    {
        bnCards.onClick.SetListener(() =>
        {
            // Passing true allows switching card type, and under the selector's rules booster
            // cards then can't be used from here.
            cardSelectorWindow.Show(gameObject, BoosterCallerType.None, true);
        });

        bnPResources.onClick.SetListener(() =>
        {
            packageWindow.ShowPackagePack(gameObject, PackageType.Resources);
        });

        bnPBoosters.onClick.SetListener(() =>
        {
            packageWindow.ShowPackagePack(gameObject, PackageType.Boosters);
        });

        bnPShips.onClick.SetListener(() =>
        {
            packageWindow.ShowPackagePack(gameObject, PackageType.Ships);
        });

        bnPMega.onClick.SetListener(() =>
        {
            packageWindow.ShowPackagePack(gameObject, PackageType.Megapacks);
        });

        bnCancel.onClick.SetListener(OnGoBackBtnClick);
    }

    public void Show(GameObject parentWindow, bool toggle = false)
    {
        // Stored so that OnGoBackBtnClick and the cancel button can reopen it.
        parentWin = parentWindow;
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, toggle);
    }

    /// <summary>
    /// goto parent window
    /// </summary>
    public void OnGoBackBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false);
    }
}
