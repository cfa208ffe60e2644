/*
 * Sets up one tab button per TechnologyType value and switches the tech tree to the tab clicked.
 */
using Entities;
using SharedLib;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TechTypes : MonoBehaviour {
    public TechTree techTree;
    public GameObject techTreeScrollView;

    public void Show()
    {
        this.gameObject.SetActive(true);
        var btns = this.GetComponentsInChildren<Button>(true);
        for (int i = 0; i < btns.Count(); i++)
        {
            // Buttons are matched to enum values by position: button i stands for the type whose
            // value is i, and buttons with no such value are hidden.
            if (System.Enum.IsDefined(typeof(TechnologyType), i))
            {
                var tType = (TechnologyType)i;
                btns[i].GetComponentInChildren<Text>().text = UnityUtils.Localize(tType.GetLName());
                // The enum name stored here is parsed back in OnTechTypeBtnClick to know which
                // type was chosen.
                btns[i].name = tType.ToString();
                btns[i].gameObject.SetActive(true);
                if (IUMobileApp.CurrentTechType == tType)
                {
                    btns[i].SetBtnImageColor(UnityConstants.ActiveMenuBtnColor);
                    btns[i].interactable = true;
                }
                else
                {
                    btns[i].SetBtnImageColor(UnityConstants.StandardBtnColor);
                }
            }
            else
            {
                btns[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnTechTypeBtnClick(Button clickedBtn)
    {
        var techTreeScrollRect = techTreeScrollView.GetComponentInParent<ScrollRect>();
        // A normalized position with y at 1 scrolls the tree view back to the top.
        techTreeScrollRect.normalizedPosition = new Vector2(0.0f, 1.0f);
        TechnologyType tType = clickedBtn.gameObject.name.ToEnum<TechnologyType>();
        IUMobileApp.CurrentTechType = tType;
        Show();
        techTree.ShowCategory(tType);
    }


}
