/*
 * Drives a window with two modes for alliance resource help: composing a new transfer to another
 * user, and viewing an existing one. In both modes the label texts of the five resource buttons
 * hold the amounts. The slider writes the selected category's amount into its label, and the
 * totals, progress bar and send request all read the amounts back by parsing those labels.
 * ShowForCreate or ShowInfo sets the mode and target before the window opens, because OnEnable
 * resets the labels and calls Fill, which builds the view from that state. In view mode, model
 * change notifications make Update call Fill again, and a coroutine counts down to arrival.
 */
using System;
using System.Collections;
using System.Linq;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

public class AllianceHelpScript : MonoBehaviour 
{
    public Text lbCaption;

    public Button Dark;
    public Button Silver;
    public Button Alloys;
    public Button Electr;
    public Button Helium;

    public Slider slider;

    public GameObject goSlider;
    public Text lbProgress;
    public GameObject goProgressBar;
    public GameObject goBar;

    public Button bnDo;
    public Button bnCancel;

    /// <summary>
    /// Category the slider currently edits; OnSliderValueChanged writes into this category's button
    /// label.
    /// </summary>
    private ResourceCategory curCategory;

    private enum ResourceCategory { Dark, Silver, Alloys, Electr, Helium }

    private int toUserId;

    /// <summary>
    /// Registered in Awake for User and UserHelp changes; Update polls IsUpdated to decide whether
    /// to rebuild the view.
    /// </summary>
    ChangeChecker changeChecker = new ChangeChecker();

    /// <summary>
    /// True after ShowForCreate and false after ShowInfo; Fill and Update branch on it.
    /// </summary>
    private bool isShowForCreate;
    private GameObject parentWin;

    private void Awake()
    {
        ChangeNotifier.AddListener(changeChecker, new Type[] { typeof(User), typeof(UserHelp) });

        bnCancel.onClick.SetListener(OnGoBackBtnClick);

        slider.onValueChanged.SetListener(OnSliderValueChanged);
        // Whole numbers keep slider values integral, so the (long) cast in OnSliderValueChanged
        // writes labels that long.Parse can read back.
        slider.wholeNumbers = true;

        Dark.onClick.SetListener(() => SelectResourceCategory(ResourceCategory.Dark));
        Silver.onClick.SetListener(() => SelectResourceCategory(ResourceCategory.Silver));
        Alloys.onClick.SetListener(() => SelectResourceCategory(ResourceCategory.Alloys));
        Electr.onClick.SetListener(() => SelectResourceCategory(ResourceCategory.Electr));
        Helium.onClick.SetListener(() => SelectResourceCategory(ResourceCategory.Helium));
    }

    public void ShowInfo(int userHelpId, GameObject parentWindow, bool toggle = false)
    {
        parentWin = parentWindow;
        // The id is kept on IUMobileApp rather than in this object, and Fill reads it back from
        // there in view mode.
        IUMobileApp.CurrentUserHelpId = userHelpId;
        isShowForCreate = false;

        MainCanvas mainCanvas = FindObjectOfType<MainCanvas>();
        mainCanvas.OpenWindow(gameObject, toggle);
    }

    public void ShowForCreate(int _toUserId, GameObject parentWindow, bool toggle = false)
    {
        parentWin = parentWindow;
        toUserId = _toUserId;
        isShowForCreate = true;

        MainCanvas mainCanvas = FindObjectOfType<MainCanvas>();
        mainCanvas.OpenWindow(gameObject, toggle);
    }

    public void OnGoBackBtnClick()
    {
        MainCanvas mainCanvas = FindObjectOfType<MainCanvas>();
        // Returns to the window stored by the last ShowInfo or ShowForCreate call.
        mainCanvas.OpenWindow(parentWin);
    }

    /// <summary>
    /// Makes category the one the slider edits and sizes the slider so the total cannot pass the
    /// trade limit or the user's stock of that resource. Example: limit 1000, labels summing 600 of
    /// which this category holds 200, user owns 400: 1000 - 600 + 200 = 600, clamped to 0..400
    /// gives a max of 400, and the slider starts at 200.
    /// </summary>
    private void SelectResourceCategory(ResourceCategory category)
    {
        curCategory = category;
        SelectResCategoryButton(category);
        Button btn = GetButtonOfCategory(category);
        long val = long.Parse(btn.GetComponentInChildren<Text>().text);
        double catUserTotalVal = GetCategoryUserTotalValue(category);
        long curResTotalValue = GetCurrentResourcesTotalValue();
        long maxResValue = GetMaxResourcesValue();
        // Adding val back removes this category's own amount from the used total, so that amount
        // counts as free to reassign; a negative result clamps to 0.
        slider.maxValue = Mathf.Clamp(maxResValue - curResTotalValue + val, 0, (float)catUserTotalVal);
        slider.minValue = 0;
        slider.value = val;
        // The first two Text children of the slider are taken as its min and max captions, in that
        // order.
        slider.GetComponentsInChildren<Text>()[0].text = slider.minValue.ToString();
        slider.GetComponentsInChildren<Text>()[1].text = slider.maxValue.ToString();

        SetProgressValue(curResTotalValue, GetMaxResourcesValue());
    }

    private void SelectResCategoryButton(ResourceCategory category)
    {
        Dark.SetNormalColor(UnityConstants.StandardBtnColor);
        Silver.SetNormalColor(UnityConstants.StandardBtnColor);
        Alloys.SetNormalColor(UnityConstants.StandardBtnColor);
        Electr.SetNormalColor(UnityConstants.StandardBtnColor);
        Helium.SetNormalColor(UnityConstants.StandardBtnColor);
        GetButtonOfCategory(category).SetNormalColor(UnityConstants.ActiveMenuBtnColor);
    }

    /// <summary>
    /// Model changes rebuild the view only in view mode; in create mode Fill would set the slider
    /// back to 0.
    /// </summary>
    private void Update()
    {
        if (changeChecker.IsUpdated && !isShowForCreate)
        {
            Fill();
        }
    }

    /// <summary>
    /// Every opening starts with all amounts at 0 and Dark selected, so the slider bounds and
    /// progress start from a zero total.
    /// </summary>
    private void OnEnable()
    {
        Dark.GetComponentInChildren<Text>().text = "0";
        Silver.GetComponentInChildren<Text>().text = "0";
        Alloys.GetComponentInChildren<Text>().text = "0";
        Electr.GetComponentInChildren<Text>().text = "0";
        Helium.GetComponentInChildren<Text>().text = "0";

        SelectResourceCategory(ResourceCategory.Dark);

        Fill();
    }

    private void Fill()
    {
        // Stops a countdown left over from an earlier Fill, so only one coroutine rewrites the
        // text of bnDo.
        StopAllCoroutines();

        // Recomputes the slider bounds, since the user's stock or the limit may have changed since
        // the last selection.
        SelectResourceCategory(curCategory);

        Dark.interactable = isShowForCreate;
        Silver.interactable = isShowForCreate;
        Alloys.interactable = isShowForCreate;
        Electr.interactable = isShowForCreate;
        Helium.interactable = isShowForCreate;

        goSlider.SetActive(isShowForCreate);
        goProgressBar.SetActive(isShowForCreate);

        if (isShowForCreate)
        {
            User toUser = IUMobileApp.Repo.UserRepo.GetById(toUserId);
            lbCaption.text = UnityUtils.Localize("Alliances.Help") + string.Format(" {0} -> {1}", IUMobileApp.User.Name, toUser.Name);

            bnDo.GetComponentInChildren<Text>().text = UnityUtils.Localize("Alliances.SendHelp");
            // Setting the slider to 0 clears the selected category's label through
            // OnSliderValueChanged when the value changes; send stays disabled until the slider
            // moves above 0 and SetProgressValue enables it.
            slider.value = 0;
            bnDo.interactable = false;
            // Sends the five label amounts with toUserId and no response callback, then returns to
            // the parent window at once without waiting for a reply.
            bnDo.onClick.SetListener(() =>
            {
                long darkRes = long.Parse(Dark.GetComponentInChildren<Text>().text);
                long silverRes = long.Parse(Silver.GetComponentInChildren<Text>().text);
                long alloysRes = long.Parse(Alloys.GetComponentInChildren<Text>().text);
                long electrRes = long.Parse(Electr.GetComponentInChildren<Text>().text);
                long heliumRes = long.Parse(Helium.GetComponentInChildren<Text>().text);
                PhotonClient.Instance.SendRequest<bool>(RequestCode.SendHelpToUser, null,
                    toUserId, darkRes, silverRes, alloysRes, electrRes, heliumRes);

                OnGoBackBtnClick();
            });
        }
        else
        {
            // View mode reads the help record by the id ShowInfo stored and fills the labels from
            // it; the buttons are made non-interactable and the slider hidden above, so these
            // labels are display only.
            UserHelp uHelpToShow = IUMobileApp.Repo.UserHelpRepo.GetById(IUMobileApp.CurrentUserHelpId);
            User fromUser = IUMobileApp.Repo.UserRepo.GetById(uHelpToShow.FromUserId);
            User toUser = IUMobileApp.Repo.UserRepo.GetById(uHelpToShow.ToUserId);
            lbCaption.text = UnityUtils.Localize("Alliances.Help") + string.Format(" {0} -> {1}", fromUser.Name, toUser.Name);

            Dark.GetComponentInChildren<Text>().text = uHelpToShow.DarkMatter.ToString();
            Silver.GetComponentInChildren<Text>().text = uHelpToShow.Silver.ToString();
            Alloys.GetComponentInChildren<Text>().text = uHelpToShow.Alloys.ToString();
            Electr.GetComponentInChildren<Text>().text = uHelpToShow.Electronics.ToString();
            Helium.GetComponentInChildren<Text>().text =uHelpToShow.Helium.ToString();

            StartCoroutine(TimeLeftCoroutine(uHelpToShow));

            // In view mode the button opens the booster card selector with this window as the
            // caller, tagged as alliance user help.
            bnDo.onClick.SetListener(() =>
            {
                IUMobileApp.CurrentCardType = CardType.Booster;
                MainCanvas mainCanvas = FindObjectOfType<MainCanvas>();
                mainCanvas.cardSelector.Show(gameObject, BoosterCallerType.AllianceUserHelp);
            });

            bnDo.interactable = true;
        }
    }

    /// <summary>
    /// Maps each category to its button; any value outside the five returns null.
    /// </summary>
    private Button GetButtonOfCategory(ResourceCategory category)
    {
        switch (category)
        {
            case ResourceCategory.Dark: return Dark;
            case ResourceCategory.Silver: return Silver;
            case ResourceCategory.Alloys: return Alloys;
            case ResourceCategory.Electr: return Electr;
            case ResourceCategory.Helium: return Helium;
            default: return null;
        }
    }

    /// <summary>
    /// Stores the slider amount in the selected category's label, then redraws the progress from
    /// the new total of all labels.
    /// </summary>
    private void OnSliderValueChanged(float value)
    {
        Button btn = GetButtonOfCategory(curCategory);
        btn.GetComponentInChildren<Text>().text = ((long)value).ToString();

        long curResTotalValue = GetCurrentResourcesTotalValue();
        SetProgressValue(curResTotalValue, GetMaxResourcesValue());
    }

    /// <summary>
    /// The limit comes from the user's first TradeCenter module, which is null when the user has
    /// none; Calculator receives it either way.
    /// </summary>
    private long GetMaxResourcesValue()
    {
        Module module = IUMobileApp.Repo.ModuleRepo.GetUserModulesOfType(IUMobileApp.User.Id, ModuleType.TradeCenter).FirstOrDefault();
        return Calculator.CalcMaxResourcesToAllianceUserHelp(module);
    }

    /// <summary>
    /// Sums the amounts by parsing all five button labels, so each label must hold text that
    /// long.Parse accepts.
    /// </summary>
    private long GetCurrentResourcesTotalValue()
    {
        long darkRes = long.Parse(Dark.GetComponentInChildren<Text>().text);
        long silverRes = long.Parse(Silver.GetComponentInChildren<Text>().text);
        long alloysRes = long.Parse(Alloys.GetComponentInChildren<Text>().text);
        long electrRes = long.Parse(Electr.GetComponentInChildren<Text>().text);
        long heliumRes = long.Parse(Helium.GetComponentInChildren<Text>().text);
        return darkRes + silverRes + alloysRes + electrRes + heliumRes;
    }

    /// <summary>
    /// Returns how much of the category the current user holds, used as the slider's upper bound;
    /// an unknown category gives 0.
    /// </summary>
    private double GetCategoryUserTotalValue(ResourceCategory category)
    {
        switch (category)
        {
            case ResourceCategory.Dark: return IUMobileApp.User.DarkMatter;
            case ResourceCategory.Silver: return IUMobileApp.User.Silver;
            case ResourceCategory.Alloys: return IUMobileApp.User.Alloys;
            case ResourceCategory.Electr: return IUMobileApp.User.Electronics;
            case ResourceCategory.Helium: return IUMobileApp.User.Helium;
            default: return 0;
        }
    }

    /// <summary>
    /// Rewrites the text of bnDo each second with the time left to arrival and a boost hint, and
    /// goes back to the parent window once arrival has passed. The loop has no exit of its own;
    /// Fill ends it through StopAllCoroutines.
    /// </summary>
    private IEnumerator TimeLeftCoroutine(UserHelp uHelpToShow)
    {
        while (true)
        {
            TimeSpan timeLeft = uHelpToShow.ArrivalDate - SharedTime.Now;
            bnDo.GetComponentInChildren<Text>().text =
                UnityUtils.Localize("Alliances.TimeLeft") + " " +
                UnityUtils.GetTimeLeftString(timeLeft) + "\n" +
                UnityUtils.AddColorToText(UnityUtils.Localize("Alliances.Boost"), UnityConstants.OrangeColor);

            if (timeLeft.TotalSeconds < 0)
            {
                OnGoBackBtnClick();
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Draws the used share of the limit and enables send only when something is chosen.
    /// </summary>
    private void SetProgressValue(double curVal, double maxVal)
    {
        double fillAmount = 0;

        if (curVal > 0 && maxVal > 0)
        {
            // 100 / (max / cur) is cur as a percentage of max: cur 250 and max 1000 give 100 / 4 =
            // 25. The guard above prevents division by zero.
            fillAmount = 100 / (maxVal / curVal);
        }

        UnityUtils.SetProgressBarPercentage(fillAmount, goProgressBar.GetComponent<RectTransform>(), goBar.GetComponentInChildren<LayoutElement>());

        Module module = IUMobileApp.Repo.ModuleRepo.GetUserModulesOfType(IUMobileApp.User.Id, ModuleType.TradeCenter).FirstOrDefault();
        if (module == null)
        {
            // Without the trade building there is no TradeCenter module, so this message
            // replaces the amount text.
            lbProgress.text = UnityUtils.Localize("Alliances.MustBuildTreadBuilding");
        }
        else
        {
            lbProgress.text =
                UnityUtils.NumToShortStr(curVal) + "/" +
                UnityUtils.NumToShortStr(maxVal);
        }

        // Fill sets interactable again after its own calls here: false in create mode, true in
        // view mode.
        bnDo.interactable = curVal > 0;
    }
}
