using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop window for the card packages of one type, bought with imperials. The rows are pooled
/// ShopItemItem children of packagesContent, as in Shop: a package fills one row, spare rows are
/// hidden.
/// </summary>
public class PackagesWindow : MonoBehaviour
{
    public Text lbTitle;
    public GameObject packagesContent;
    public Button bnBack;

    private GameObject parentWin;
    private PackageType packageType;
    private ChangeChecker userChecker = new ChangeChecker();

    void Awake()
    {
        bnBack.onClick.SetListener(OnGoBackBtnClick);
        ChangeNotifier.AddListener(userChecker, typeof(User), typeof(UserPackagePurchase));
    }

    void OnDestroy()
    {
        ChangeNotifier.RemoveListeners(userChecker);
    }

    void Update()
    {
        // A purchase changes the user's imperials and monthly counts, so the rows are filled again.
        if (userChecker.IsUpdated)
        {
            Fill();
        }
    }

    /// <summary>
    /// Packages of the type offered to the user: started, for the user's space station level, and
    /// below their monthly purchase limit. Whether a package is in its pause period is left to the
    /// caller (Calculator.IsPackageNowInNotPausePeriod).
    /// </summary>
    public static IEnumerable<Package> GetActivePackageOfType(PackageType type)
    {
        var userId = IUMobileApp.User.Id;
        var stationLevel = IUMobileApp.Repo.ModuleRepo.GetUserSpaceStationLevel(userId);

        return IUMobileApp.Repo.PackageRepo.GetByType(type).Where(x =>
            x.StartDate <= SharedTime.Now
            && stationLevel >= x.MinSpaceStationLevel
            && (!x.MaxSpaceStationLevel.HasValue || stationLevel <= x.MaxSpaceStationLevel.Value)
            && (!x.MaxPurchasesPerMonth.HasValue || Calculator.CalcUserPurchasesCountInThisMonth(
                IUMobileApp.Repo.UserPackagePurchaseRepo.GetUserPackagePurchase(userId, x.Id)) < x.MaxPurchasesPerMonth.Value));
    }

    /// <summary>
    /// Opens the window with the packages of the type that can be bought now; back returns to
    /// parentWindow.
    /// </summary>
    public void ShowPackagePack(GameObject parentWindow, PackageType type)
    {
        parentWin = parentWindow;
        packageType = type;
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject);
        Fill();
    }

    private void Fill()
    {
        lbTitle.text = packageType.GetLName().Localize();

        float pausePeriod;
        var packages = GetActivePackageOfType(packageType).Where(x => Calculator.IsPackageNowInNotPausePeriod(x, out pausePeriod)).ToList();
        var packageItems = packagesContent.GetComponentsInChildren<ShopItemItem>(true).ToList();

        for (int i = 0; i < packageItems.Count; i++)
        {
            var row = packageItems[i];
            if (i >= packages.Count)
            {
                row.gameObject.SetActive(false);
                continue;
            }
            var package = packages[i];
            row.gameObject.SetActive(true);

            // One component row per card of the package; spare component rows are hidden.
            var cardRows = row.components.GetComponentsInChildren<ShopItemComponentItem>(true).ToList();
            var items = IUMobileApp.Repo.PackageItemRepo.GetPackageItems(package.Id).ToList();
            for (int j = 0; j < cardRows.Count; j++)
            {
                if (j >= items.Count)
                {
                    cardRows[j].gameObject.SetActive(false);
                    continue;
                }
                var card = IUMobileApp.Repo.CardRepo.GetById(items[j].CardId);
                cardRows[j].img.sprite = CardSelector.GetImageByCard(card);
                cardRows[j].nameTxt.text = CardSelector.GetCardNameWithValue(card);
                cardRows[j].valueTxt.text = "x" + items[j].Quantity.NumToShortStr();
                cardRows[j].gameObject.SetActive(true);
            }

            row.id = package.Id;
            row.img.sprite = Resources.Load<Sprite>("PackageImages/" + package.Name);
            row.priceTxt.text = Calculator.CardsInPackageCost(package).NumToShortStr();
            row.buyBtn.GetComponentInChildren<Text>().text = "Shop.Buy".Localize();
            row.buyBtn.interactable = IUMobileApp.User.Imperials >= Calculator.CardsInPackageCost(package);
            row.buyBtnAction = OnBuyBtnClick;
        }
    }

    private void OnBuyBtnClick(ShopItemItem packageItem)
    {
        PhotonClient.Instance.SendRequest<bool>(RequestCode.BuyPackage, BuyCallback, packageItem.id);
    }

    private void BuyCallback(bool isDispatched, string msg, bool dummy)
    {
        if (isDispatched)
        {
            Fill();
        }
    }

    public void OnGoBackBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin);
    }
}
