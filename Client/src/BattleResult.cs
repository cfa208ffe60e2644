/*
 * Fills and shows a battle-result window from a BattleOutputParams. Show stores the parent window
 * and the parameters, InitUI sets the localized headers, and PrintResults writes names, rating
 * changes, per-ship-type losses, the verdict and the viewer's loot; only then is the window opened
 * through MainCanvas. Team 1 is the attacker and team 0 the defender, but when the viewing user is
 * the defender the two on-screen slots swap, so the viewer then appears in the attacker slot. The
 * close button returns to the window given to Show.
 */
using Entities;
using SharedLib;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BattleResult : MonoBehaviour {
    public GameObject attackerLossContent, defenderLossContent;
    public BattleLossItem battleLossItemPrefab;
    public Text titleTxt, attackerNameTxt, defenderNameTxt, attackerObjectHeaderTxt, attackerLossHeaderTxt,
        attackerSurvivedHeaderTxt, defenderObjectHeaderTxt, defenderLossHeaderTxt, defenderSurvivedHeaderTxt,
        verdictTxt, winnerTxt, lootHeaderTxt, lootDarkMatterTxt, lootSilverTxt, lootAlloysTxt, lootElectronicsTxt, 
        lootHeliumTxt, lootCardTxt, closeBtnTxt;
    public Image lootCardImg;

    private GameObject parentWin;
    /// <summary>
    /// Row being filled right now. SetBattleLossItemFields writes into whichever row was last
    /// stored here, so each new row must be assigned before that call.
    /// </summary>
    private BattleLossItem battleLossItem;
    private BattleOutputParams battleOutputParams;

    /// <summary>
    /// The data is filled in before the window opens, so its first visible frame already shows this
    /// battle. parentWindow is kept for OnCloseBtnClick.
    /// </summary>
    public void Show(GameObject parentWindow, BattleOutputParams battleOutputParams) {
        parentWin = parentWindow;
        this.battleOutputParams = battleOutputParams;
        InitUI();
        PrintResults();
        // Main window:
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, false);
    }

    public void OnEnable() {
        // Scrolls both loss lists back to the top (normalized position 1) each time the component
        // is enabled, so a list scrolled earlier does not reopen halfway down.
        attackerLossContent.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1f;
        defenderLossContent.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1f;
    }

    private void InitUI() {
        attackerObjectHeaderTxt.text = UnityUtils.Localize("BattleResult.Object");
        attackerLossHeaderTxt.text = UnityUtils.Localize("BattleResult.Loss");
        attackerSurvivedHeaderTxt.text = UnityUtils.Localize("BattleResult.Survived");
        defenderObjectHeaderTxt.text = UnityUtils.Localize("BattleResult.Object");
        defenderLossHeaderTxt.text = UnityUtils.Localize("BattleResult.Loss");
        defenderSurvivedHeaderTxt.text = UnityUtils.Localize("BattleResult.Survived");
        verdictTxt.text = UnityUtils.Localize("BattleResult.Verdict");
        lootHeaderTxt.text = UnityUtils.Localize("BattleResult.YouLoot");
        closeBtnTxt.text = UnityUtils.Localize("BattleResult.Close");
    }

    private void PrintResults() {
        // Needs a fleet with TeamId 1 (attacker) and one with TeamId 0 (defender); the first match
        // of each is used.
        User attacker = IUMobileApp.Repo.UserRepo.GetById(battleOutputParams.UserFleetsOfBattle.Find(x => x.TeamId == 1).UserId);
        User defender = IUMobileApp.Repo.UserRepo.GetById(battleOutputParams.UserFleetsOfBattle.Find(x => x.TeamId == 0).UserId);
        // Team shown in the attacker slot (labels swap when the viewer is the defender).
        int attackerSlotTeamId = IUMobileApp.User.Id == defender.Id ? 0 : 1;

        string defenderNickName = "'" + defender.Name + "'";
        string attackerNickName = "'" + attacker.Name + "'";

        // The title always reads defender vs attacker, whichever side the viewer is on.
        titleTxt.text = defenderNickName + " " + UnityUtils.Localize("BattleResult.vs") + " " + attackerNickName;

        // A null WinnerTeamId means a draw, which leaves both name colors unchanged.
        if (battleOutputParams.WinnerTeamId != null) {
            // Colors follow the team whose name is shown in each slot.
            if (battleOutputParams.WinnerTeamId == attackerSlotTeamId) {
                attackerNameTxt.color = UnityConstants.GreenIconColor;
                defenderNameTxt.color = UnityConstants.RedIconColor;
            } else {
                attackerNameTxt.color = UnityConstants.RedIconColor;
                defenderNameTxt.color = UnityConstants.GreenIconColor;
            }
        }

        long delta0 = 0;
        // A user with no rating entry shows 0, because TryGetValue sets the out value to its
        // default on a miss.
        battleOutputParams.UsersFinalAdditionalRating.TryGetValue(defender.Id, out delta0);
        long delta1 = 0;
        battleOutputParams.UsersFinalAdditionalRating.TryGetValue(attacker.Id, out delta1);
        // Uses the same swap rule as attackerSlotTeamId, so each slot's name, rating and color
        // belong to one team.
        if (IUMobileApp.User.Id == defender.Id) {
            attackerNameTxt.text = defenderNickName + " (" + delta0 + " " + UnityUtils.Localize("BattleResult.RatingPoints") + ")";
            defenderNameTxt.text = attackerNickName + " (" + delta1 + " " + UnityUtils.Localize("BattleResult.RatingPoints") + ")";
        } else {
            defenderNameTxt.text = defenderNickName + " (" + delta0 + " " + UnityUtils.Localize("BattleResult.RatingPoints") + ")";
            attackerNameTxt.text = attackerNickName + " (" + delta1 + " " + UnityUtils.Localize("BattleResult.RatingPoints") + ")";
        }

        // destroy earlier created items:
        attackerLossContent.DeleteChildrenOnly();
        // Both lists are cleared first, so showing the window again does not add rows to those of
        // the previous battle.
        defenderLossContent.DeleteChildrenOnly();

        // create dynamically elements of attacker loss list, each element - is a ship by its type:
        foreach (var ship in battleOutputParams.UserFleetsOfBattle.Where(x => x.TeamId == attackerSlotTeamId).SelectMany(x => x.RealtimeShips).GroupBy(x => x.ShipType)) {            
            battleLossItem = attackerLossContent.AddChild<BattleLossItem>(battleLossItemPrefab);
            SetBattleLossItemFields(ship.Key, ship.Sum(x => x.StartQuantity - x.Quantity), ship.Sum(x => x.Quantity));
        }

        // same with defender:
        foreach (var ship in battleOutputParams.UserFleetsOfBattle.Where(x => x.TeamId == 1 - attackerSlotTeamId).SelectMany(x => x.RealtimeShips).GroupBy(x => x.ShipType)) {
            battleLossItem = defenderLossContent.AddChild<BattleLossItem>(battleLossItemPrefab);
            SetBattleLossItemFields(ship.Key, ship.Sum(x => x.StartQuantity - x.Quantity), ship.Sum(x => x.Quantity));
        }

        // print verdict of this battle
        if (battleOutputParams.WinnerTeamId != null) {
            // Unlike the name colors, the verdict uses the real team ids, so team 1 always names
            // the attacker, whichever slot holds that name.
            if (battleOutputParams.WinnerTeamId == 1) {
                winnerTxt.text = attackerNickName + " " + UnityUtils.Localize("BattleResult.WinsTheBattle");
            } else {
                winnerTxt.text = defenderNickName + " " + UnityUtils.Localize("BattleResult.WinsTheBattle");
            }
        } else {
            winnerTxt.text = UnityUtils.Localize("BattleResult.Draw");
        }

        // print loot for this user:
        Loot loot = new Loot();
        // loot stays a freshly constructed Loot when UsersLoot has no entry for the viewer.
        if (battleOutputParams.UsersLoot.ContainsKey(IUMobileApp.User.Id)) {
            loot = battleOutputParams.UsersLoot[IUMobileApp.User.Id];
        }

        lootDarkMatterTxt.text = UnityUtils.NumToShortStr(loot.DarkMatterLoot);
        lootSilverTxt.text = UnityUtils.NumToShortStr(loot.SilverLoot);
        lootAlloysTxt.text = UnityUtils.NumToShortStr(loot.AlloysLoot);
        lootElectronicsTxt.text = UnityUtils.NumToShortStr(loot.ElectronicsLoot);
        lootHeliumTxt.text = UnityUtils.NumToShortStr(loot.HeliumLoot);

        // Card text and image are cleared when there is no card.
        if (loot.CardLoot != null) {
            // The card is looked up in the local CardRepo by id to get its image.
            var card = IUMobileApp.Repo.CardRepo.GetById(loot.CardLoot.Id);

            lootCardTxt.text = loot.CardLootQuantity.ToString();
            lootCardImg.sprite = CardSelector.GetImageByCard(card);
            lootCardImg.enabled = true;
        } else {
            lootCardTxt.text = "0";
            lootCardImg.sprite = null;
            lootCardImg.enabled = false;
        }
    }

    /// <summary>
    /// Fills the row held in battleLossItem. The GetLName value serves both as the localization key
    /// and as the sprite path under Resources/ShipImages. Each count is rounded up on its own, so
    /// 3.6 lost and 11.4 survived show as 4 and 12.
    /// </summary>
    private void SetBattleLossItemFields(ShipType shipType, double lost, double survived) {
        var ship = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipType);

        battleLossItem.img.sprite = Resources.Load<Sprite>("ShipImages/" + ship.Type.GetLName());
        battleLossItem.nameTxt.text = UnityUtils.Localize(ship.Type.GetLName());      
        battleLossItem.lostTxt.text = UnityUtils.NumToShortStr(Math.Ceiling(lost));   
        battleLossItem.survivedTxt.text = UnityUtils.NumToShortStr(Math.Ceiling(survived));
    }

    public void OnCloseBtnClick() {
        // Switches MainCanvas back to the window that was given to Show.
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false);
    }
}
