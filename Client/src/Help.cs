/*
 * Runs the help window: the category buttons choose which content panel is shown, all panels are
 * hidden before one is shown, and the button list scrolls toward the selected button. Per-category
 * flags in PlayerPrefs record whether help was ever opened and whether its button should be
 * highlighted next time; the static helpers read these flags for other windows. Separate buttons
 * open a question mail to moderators and the referral window.
 */
using Entities;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Help : MonoBehaviour
{
    public GameObject currentContent;
    public GameObject helpButtonsContent;
    public Toggle showNextTimeTgl;
    public Button askQuestionBtn;
    public Button backBtn;
    public Button bnReferalProgram;
    public ReferralInfoWindow refInfoWin;

    private GameObject parentWindow;
    private HelpCategory currentCategory;
    /// <summary>
    /// Prefix for every PlayerPrefs key; the category name is appended, plus Opened for the opened
    /// flag.
    /// </summary>
    private static string savePrefix = "HelpToggle20161026";

    void Awake()
    {
        backBtn.onClick.SetListener(OnGoBackBtnClick);

        this.currentCategory = HelpCategory.Help;

        this.bnReferalProgram.onClick.SetListener(() => this.refInfoWin.Show(this.gameObject));
    }

    private void OnEnable()
    {
        // The show-next-time toggle appears only when Show was given a parent window.
        if (this.parentWindow == null)
        {
            this.showNextTimeTgl.gameObject.SetActive(false);
        }
        else
        {
            this.showNextTimeTgl.gameObject.SetActive(true);
            this.showNextTimeTgl.isOn = Help.IsMustHighlightButton(this.currentCategory);
        }

    }

    public static bool IsMustShowOnOpenWindow(HelpCategory category)
    {
        // The Opened key defaults to 0, so a category counts as unseen until Show stores 1 for it.
        var isOpen = Convert.ToBoolean(PlayerPrefs.GetInt(savePrefix + category.ToString() + "Opened", 0));

        return !isOpen;
    }

    public static bool IsMustHighlightButton(HelpCategory category)
    {
        // Defaults to 1, so a category is highlighted until the toggle stores 0.
        return Convert.ToBoolean(PlayerPrefs.GetInt(savePrefix + category.ToString(), 1));
    }

    public void Show(GameObject parentWindow, HelpCategory category, bool toggle = false)
    {
        PlayerPrefs.SetInt(savePrefix + category.ToString() + "Opened", 1);
        PlayerPrefs.Save();
        this.parentWindow = parentWindow;
        this.currentCategory = category;
           GameObject.FindObjectOfType<MainCanvas>().OpenWindow(this.gameObject, toggle);
        ShowCategory(category);
    }

    [ContextMenu("ClearNotShowHelpWindows")]
    public void ClearNotShowHelpWindows()
    {
        // Sets the highlight flag back to 1 for every category name; the Opened flags are left as
        // they are.
        foreach (var category in System.Enum.GetNames(typeof(HelpCategory)))
        {
            PlayerPrefs.SetInt(savePrefix + category, 1);
        }
        PlayerPrefs.Save();
    }

    public void ShowCategory(HelpCategory category)
    {
        this.currentCategory = category;

        HideAllHelpItems();
        var bnByCategory = helpButtonsContent.GetComponentsInChildren<HelpCategoryBtn>().FirstOrDefault(x => x.Category == category);
        if (bnByCategory != null)
        {
            var bn = bnByCategory.GetComponent<Button>();
            SetActiveButton(bn);

            bnByCategory.helpContentItemToShow.SetActive(true);

            this.DoAfterUpdate(() =>
            {
                var parentHeight = helpButtonsContent.GetComponent<RectTransform>().sizeDelta.y;
                var currentY = Mathf.Abs(bnByCategory.transform.localPosition.y);

                // Prevents division by zero when the content has no height.
                if(parentHeight == 0) parentHeight = 1;
                // Scrolls slightly past the button in the direction where it lies. For example,
                // with a height of 1000 and the button at 700, the ratio is 0.7, so 700 + 50 =
                // 750, which gives a normalized position of 0.25, since 1 is the top.
                if (currentY / parentHeight > 0.5f) currentY = currentY + bn.GetComponent<RectTransform>().sizeDelta.y;
                else currentY = currentY - bn.GetComponent<RectTransform>().sizeDelta.y;

                var y = currentY / parentHeight;
                helpButtonsContent.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = (1 - y);
            });
        }
    }

    private void HideAllHelpItems()
    {
        foreach (Transform go in currentContent.transform)
        {
            go.gameObject.SetActive(false);
        }
    }

    private void SetActiveButton(Button bn)
    {
        foreach (var helpButton in helpButtonsContent.GetComponentsInChildren<Button>())
        {
            helpButton.SetBtnImageColor(UnityConstants.StandardBtnColor);
        }

        if (bn != null)
        {
            bn.SetBtnImageColor(UnityConstants.ActiveMenuBtnColor);
        }
    }

    public void OnIsShowNextTimeValueChanged(bool isChecked)
    {
        // Stores the toggle's current state, not the argument, under the current category's key.
        PlayerPrefs.SetInt(savePrefix + currentCategory.ToString(), Convert.ToInt32(this.showNextTimeTgl.isOn));
        PlayerPrefs.Save();
    }

    public void OnAskQuestionBtnClick()
    {
        var canvas = GameObject.FindObjectOfType<MainCanvas>();
        // The recipients are all active moderators and admins.
        var users = IUMobileApp.Repo.UserRepo.GetActiveUsers().Where(x => x.Role == UserRole.Moderator || x.Role == UserRole.Admin).ToArray();
           canvas.sendMail.Show(this.gameObject, "Help.AskQuestionToModerators".Localize(), null, users);
    }

    public void OnGoBackBtnClick()
    {
           GameObject.FindObjectOfType<MainCanvas>().OpenWindow(this.parentWindow);
    }
}
