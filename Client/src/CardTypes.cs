/*
 * Fills the row of card-type buttons. Each child Button's position is taken as a CardType value,
 * and the button gets a label, the enum name as its name, and a badge with the user's total owned
 * quantity of that type. The current type is highlighted, and the other types are locked unless
 * the linked CardSelector allows type selection. A click parses the button name back to the type,
 * stores it as the current type and re-shows both the buttons and the selector.
 */
using UnityEngine;
using Entities;
using UnityEngine.UI;
using SharedLib;
using System.Collections.Generic;
using System.Linq;

public class CardTypes : MonoBehaviour
{
    public CardSelector cardSelector;

    public void Show()
    {
        // Buttons come in hierarchy order, inactive ones included, so the button at index i stands
        // for the CardType whose integer value is i.
        Button[] cardTypeBtns = GetComponentsInChildren<Button>(true);
        for (int i = 0; i < cardTypeBtns.Count(); i++)
        {
            // Buttons whose index matches no enum value are hidden.
            if (!System.Enum.IsDefined(typeof(CardType), i))
            {
                cardTypeBtns[i].gameObject.SetActive(false);
                continue;
            }

            CardType cardType = (CardType)i;

            cardTypeBtns[i].gameObject.GetComponentInChildren<Text>(true).text = UnityUtils.Localize(Utils.GetLName(cardType));
            // The name is set to the enum name because OnCardTypeBtnClick parses it back.
            cardTypeBtns[i].name = cardType.ToString();
            cardTypeBtns[i].gameObject.SetActive(true);

            List<UserCard> userCards = IUMobileApp.Repo.UserCardRepo.GetUserUserCardsByType(IUMobileApp.User.Id, cardType).ToList();
            // Sum of Quantity over all owned cards of this type, cast to int.
            int cardTotalCount = (int)userCards.Sum(x => x.Quantity);
            SetCardNum(cardTotalCount, cardTypeBtns[i].gameObject);
            // if current type of cards == card type then highlight our current type button
            if (IUMobileApp.CurrentCardType == cardType)
            {
                cardTypeBtns[i].SetBtnImageColor(UnityConstants.ActiveMenuBtnColor);
                cardTypeBtns[i].interactable = true;
            }
            else
            {
                cardTypeBtns[i].SetBtnImageColor(UnityConstants.StandardBtnColor);
                if (!cardSelector.IsCardTypeSelectionAllowed)
                {
                    cardTypeBtns[i].interactable = false;
                }
                else
                {
                    cardTypeBtns[i].interactable = true;
                }
            }
        }
    }

    /// <summary>
    /// Show number of cards
    /// </summary>
    private void SetCardNum(int count, GameObject button)
    {
        // Searches the button's descendants, the button itself included, for the first object
        // named num; a count of 0 hides it, and 7 shows 7.
        Transform[] transforms = button.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in transforms)
        {
            if (t.name == "num")
            {
                bool numIsVisible = count > 0;
                t.gameObject.SetActive(numIsVisible);
                if (numIsVisible)
                {
                    t.gameObject.GetComponentInChildren<Text>(true).text = count.ToString();
                }
                break;
            }
        }
    }

    public void OnCardTypeBtnClick(Button clickedBtn)
    {
        CardType cardType = Utils.ToEnum<CardType>(clickedBtn.name);
        IUMobileApp.CurrentCardType = cardType;

        Show(); // just highlight chosen type button if it differs from previous
        // Passing BoosterCallerType.None keeps the caller window and selection setting but drops
        // the task the selector was opened for, so the bar and the use routing switch to no-caller
        // behavior.
        cardSelector.Show(cardSelector.parentWin, BoosterCallerType.None, cardSelector.IsCardTypeSelectionAllowed);
    }
}
