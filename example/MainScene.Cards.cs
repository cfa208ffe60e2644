using Entities;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's part for the cards and boosters, the shop, crafting, the profile and referrals, mail and honours:
/// the item slots the windows fill (cards, shop items, packages), the prefabs' parts the code reads by index,
/// the buttons' click handlers and the label keys.
/// </summary>
public partial class MainScene
{
    /// <summary>Card slots in the card window, one per card the fixed data may hold of a type.</summary>
    const int CardSlots = 12;

    partial void FinishCards()
    {
        var c = canvas;
        var selector = c.cardSelector;
        selector.name = "CardSelector";
        // One type button per CardType value, in its order, each with its count badge.
        for (int i = 0; i < System.Enum.GetValues(typeof(CardType)).Length; i++)
        {
            Button button = null;
            button = NewButton(selector.cardTypes.gameObject, "type" + i, () => selector.cardTypes.OnCardTypeBtnClick(button));
            Child(Child(button.gameObject, "num"), "Text").AddComponent<Text>();
        }
        for (int i = 0; i < CardSlots; i++)
        {
            Row<CardItem>(selector.userCardsContent, "card" + i);
        }
        selector.bar.gameObject.AddComponent<LayoutElement>();
        selector.goBackBtn.onClick.AddListener(selector.OnGoBackBtnClick);
        selector.showUnavailableTgl.onValueChanged.AddListener(x => selector.OnShowUnavailableTglChanged());

        var hub = c.packagesAndCardsShopWindow;
        Key(hub.bnCards.GetComponentInChildren<Text>(true), "Shop.Cards");
        Key(hub.bnPResources.GetComponentInChildren<Text>(true), "PackageType.Resources");
        Key(hub.bnPBoosters.GetComponentInChildren<Text>(true), "PackageType.Boosters");
        Key(hub.bnPShips.GetComponentInChildren<Text>(true), "PackageType.Ships");
        Key(hub.bnPMega.GetComponentInChildren<Text>(true), "PackageType.Megapacks");
        Key(hub.bnCancel.GetComponentInChildren<Text>(true), "Common.GoBack");

        c.shop.name = "Shop";
        ShopRows(c.shop.shopItemsContent);
        Key(NewButton(c.shop.gameObject, "closeBtn", c.shop.OnCloseBtnClick).GetComponentInChildren<Text>(true), "Common.GoBack");
        c.packageWindow.name = "PackagesWindow";
        Key(c.packageWindow.bnBack.GetComponentInChildren<Text>(true), "Common.GoBack");
        ShopRows(c.packageWindow.packagesContent);

        var info = c.userInfo;
        info.name = "UserInfo";
        info.sendMailBtn.onClick.AddListener(info.OnSendMailBtnClick);
        info.showOnMapBtn.onClick.AddListener(info.OnShowOnMapBtnClick);
        info.inviteToAllianceBtn.onClick.AddListener(info.OnInviteToAllianceBtnClick);
        info.goBackBtn.onClick.AddListener(info.OnGoBackBtnClick);
        Key(info.bnReferalProgram.GetComponentInChildren<Text>(true), "Guide.ReferralProgram");
        // The referral window opens in place of the profile, so it is a window of the canvas, not the profile's child.
        var referral = info.refInfoWin;
        referral.name = "ReferralInfoWindow";
        referral.transform.SetParent(c.transform, false);
        referral.gameObject.SetActive(false);
        Key(referral.bnApplyAffiliate.GetComponentInChildren<Text>(true), "Guide.Apply");
        Key(referral.bnBack.GetComponentInChildren<Text>(true), "Common.GoBack");
        // A referral row: number, e-mail, state, the write button's label and the name.
        var referralRow = referral.refferalItemPrefab;
        foreach (var part in new[] { "Num", "Email", "State" })
        {
            Child(referralRow, part).AddComponent<Text>();
        }
        NewButton(referralRow, "writeBtn", () => { });
        Child(referralRow, "Name").AddComponent<Text>();
        for (int i = 0; i < 8; i++)
        {
            Child(referral.refferalRewardPrefab, "Reward" + i).AddComponent<Text>();
        }

        var send = c.sendMail;
        send.name = "SendMail";
        send.sendBtn.onClick.AddListener(send.OnSendBtnClick);
        send.cancelBtn.onClick.AddListener(send.OnCancelBtnClick);
    }

    /// <summary>Three item slots of the shop or the packages window, each with four card rows.</summary>
    static void ShopRows(GameObject content)
    {
        for (int i = 0; i < 3; i++)
        {
            var row = Row<ShopItemItem>(content, "item" + i);
            for (int j = 0; j < 4; j++)
            {
                Row<ShopItemComponentItem>(row.components, "card" + j);
            }
        }
    }

    partial void FinishMailbox(Mailbox window)
    {
        Key(NewButton(window.gameObject, "deleteBtn", window.OnDeleteMailBtnClick).GetComponentInChildren<Text>(true), "Mail.Delete");
        Key(window.yesBtn.GetComponentInChildren<Text>(true), "Common.Yes");
        Key(window.noBtn.GetComponentInChildren<Text>(true), "Common.No");
        Key(window.replyBtn.GetComponentInChildren<Text>(true), "Mail.Reply");
    }

    partial void FinishHonours(Honours window)
    {
        Key(window.alliancesOverallBtn.GetComponentInChildren<Text>(true), "Honours.Alliances");
        Key(window.commandersOverallBtn.GetComponentInChildren<Text>(true), "Honours.Commanders");
        Key(window.header.bnCommon.GetComponentInChildren<Text>(true), "Honours.CurrentRating");
        Key(window.header.bnModule.GetComponentInChildren<Text>(true), "Honours.ModuleRating");
        Key(window.header.bnTech.GetComponentInChildren<Text>(true), "Honours.TechRating");
        Key(window.header.bnShip.GetComponentInChildren<Text>(true), "Honours.ShipRating");
        Key(window.header.bnPVE.GetComponentInChildren<Text>(true), "Honours.PVERating");
        Key(window.header.bnPVP.GetComponentInChildren<Text>(true), "Honours.PVPRating");
    }

    partial void FinishCraft(CraftWindowScript window)
    {
        // A queue slot shows the item's picture in its second Image.
        Child(window.bnCraftQueueItemPrefab.gameObject, "ItemImg").AddComponent<Image>();
        // The progress bar's filled part.
        Child(window.progressBar.gameObject, "Bar").AddComponent<LayoutElement>();
        // A recipe row: its background, the item's picture, its name and "needed (owned)".
        window.reqItemPrefab.AddComponent<Image>();
        Child(window.reqItemPrefab, "Img").AddComponent<Image>();
        Child(window.reqItemPrefab, "Name").AddComponent<Text>();
        Child(window.reqItemPrefab, "Count").AddComponent<Text>();
        // A book row the same way: background, picture, name and the count owned.
        // The book opens in place of the craft window, so it is a window of the canvas.
        var book = window.craftBookWindow;
        book.name = "CraftBook";
        book.transform.SetParent(canvas.transform, false);
        book.gameObject.SetActive(false);
        book.itemPrefab.AddComponent<Image>();
        Child(book.itemPrefab, "Img").AddComponent<Image>();
        Child(book.itemPrefab, "Name").AddComponent<Text>();
        Child(book.itemPrefab, "Count").AddComponent<Text>();
        Key(window.bnCraft.GetComponentsInChildren<Text>(true)[0], "Craft.Craft");
        Key(window.bnBoostCraft.GetComponentInChildren<Text>(true), "Craft.Boost");
        Key(window.bnBack.GetComponentInChildren<Text>(true), "Common.GoBack");
        Key(book.bnSelect.GetComponentInChildren<Text>(true), "Craft.Select");
        Key(book.bnBack.GetComponentInChildren<Text>(true), "Common.GoBack");
        window.bnPlus.GetComponentInChildren<Text>(true).text = "+";
        window.bnMinus.GetComponentInChildren<Text>(true).text = "-";
    }
}
