/*
 * Drives the alliance-creation window. Show resets the errors, language and dropdown, saves the
 * window to return to and opens this one; Update enables the create button only while the name has
 * text. After confirmation the chosen language name, typed name and dropdown index are sent as a
 * request. The callback then either stores the new alliance id on the user and returns to the
 * parent, or shows the localized message.
 */
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

public class CreateAlliance : MonoBehaviour
{
    public Text titleTxt;
    public Text languageHeaderTxt;
    public Text allianceNameHeaderTxt;
    public Text typeHeaderTxt;
    public Text createAllianceBtnTxt;
    public Text createAllianceBtnImperialsTxt;
    public Text allianceCreationErrorTxt;
    public Button englishLangBtn;
    public Button deutschLangBtn;
    public Button russianLangBtn;
    public Button createAllianceBtn;
    public Dropdown typeDropdown;
    public InputField allianceNameInp;
    public GameObject requestErrorImg;

    private GameObject parentWin;
    private SystemLanguage allianceLanguage;

    void Update()
    {
        if (allianceNameInp.text.Length > 0)
            createAllianceBtn.interactable = true;
        else
            createAllianceBtn.interactable = false;
    }

    /// <summary>
    /// parentWin is set only here, and both closing and a successful creation reopen it, so Show
    /// must run first.
    /// </summary>
    public void Show(GameObject parentWindow)
    {
        requestErrorImg.gameObject.SetActive(false);

        allianceCreationErrorTxt.gameObject.SetActive(false);

        // Each opening resets the language and the dropdown selection, but the typed name
        // carries over from the last opening.
        allianceLanguage = SystemLanguage.English;
        parentWin = parentWindow;

        InitUI();
        SetActiveLanguageFlag();

        // Starts with the Anarchy cost, formatted by NumToShortStr, while the dropdown sits at
        // index 0; OnTypeDropdownValueChanged later writes plain ToString digits instead.
        createAllianceBtnImperialsTxt.text = UnityUtils.NumToShortStr(SharedConstants.AnarchyAllianceCostImp);

        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, false);
    }

    private void InitUI()
    {
        titleTxt.text = UnityUtils.Localize("CreateAlliance.Title");
        languageHeaderTxt.text = UnityUtils.Localize("CreateAlliance.Language");
        allianceNameHeaderTxt.text = UnityUtils.Localize("CreateAlliance.Name");
        typeHeaderTxt.text = UnityUtils.Localize("CreateAlliance.PoliticalSystem");
        createAllianceBtnTxt.text = UnityUtils.Localize("Alliances.CreateAlliance");

        // Options are labeled by position, so option i gets the i-th AllianceType in GetValues
        // order; more options than enum values would make GetValue throw.
        var values = System.Enum.GetValues(typeof(AllianceType));
        var i = 0;
        foreach (var option in typeDropdown.options)
        {
            option.text = UnityUtils.Localize(((AllianceType) values.GetValue(i++)).GetLName());
        }

        // The caption is written directly because assigning an unchanged value does not refresh
        // it, and the option texts were just relocalized.
        typeDropdown.value = 0;
        typeDropdown.captionText.text = UnityUtils.Localize(((AllianceType) values.GetValue(0)).GetLName());
    }

    private void SetActiveLanguageFlag()
    {
        // Every button is reset first, then only the chosen language turns white.
        englishLangBtn.GetComponent<Image>().color = UnityConstants.StandardBtnColor;
        deutschLangBtn.GetComponent<Image>().color = UnityConstants.StandardBtnColor;
        russianLangBtn.GetComponent<Image>().color = UnityConstants.StandardBtnColor;

        switch (allianceLanguage)
        {
            case SystemLanguage.English:
                englishLangBtn.GetComponent<Image>().color = Color.white;
                break;
            case SystemLanguage.German:
                deutschLangBtn.GetComponent<Image>().color = Color.white;
                break;
            case SystemLanguage.Russian:
                russianLangBtn.GetComponent<Image>().color = Color.white;
                break;
        }
    }

    public void OnTypeDropdownValueChanged()
    {
        // The index is compared with the AllianceType values themselves, so the label is right
        // only where a member's value equals its dropdown position; an unmatched index keeps the
        // old price.
        switch (typeDropdown.value)
        {
            case (int)AllianceType.Anarchy:
                createAllianceBtnImperialsTxt.text = SharedConstants.AnarchyAllianceCostImp.ToString();
                break;

            case (int)AllianceType.Democratic:
                createAllianceBtnImperialsTxt.text = SharedConstants.DemocraticAllianceCostImp.ToString();
                break;

            case (int)AllianceType.Socialism:
                createAllianceBtnImperialsTxt.text = SharedConstants.SocialismAllianceCostImp.ToString();
                break;

            case (int)AllianceType.Dictatorship:
                createAllianceBtnImperialsTxt.text = SharedConstants.DictatorshipAllianceCostImp.ToString();
                break;
        }
    }

    /// <summary>
    /// Nothing is sent until the dialog's confirm callback runs, so language, name and type are
    /// read then, not at the click.
    /// </summary>
    public void OnCreateAllianceBtnClick()
    {
        // confirm imperials spending
        FindObjectOfType<MainCanvas>().okNotificationDialog.Show(null, UnityUtils.Localize("Common.DoYouWantToSpendIMP"),
            () =>
            {
                // The language is sent as its enum name, e.g. "German", and the type as the
                // dropdown index cast to AllianceType; the int reply is the alliance id.
                PhotonClient.Instance.SendRequest<int>(RequestCode.CreateAlliance, CreateAllianceCallback, allianceLanguage.ToString(), allianceNameInp.text, (AllianceType)typeDropdown.value);
            });
    }

    /// <summary>
    /// On failure msg serves as a localization key, and the error label stays visible until Show
    /// hides it again.
    /// </summary>
    private void CreateAllianceCallback(bool isDispatched, string msg, int allianceId)
    {
        if (isDispatched)
        {
            IUMobileApp.User.AllianceId = allianceId;
            OnCloseBtnClick();
        }
        else
        {
            allianceCreationErrorTxt.text = UnityUtils.Localize(msg);
            allianceCreationErrorTxt.gameObject.SetActive(true);
        }
    }

    public void OnEnglishLangBtnClick()
    {
        allianceLanguage = SystemLanguage.English;
        SetActiveLanguageFlag();
    }

    public void OnDeutschLangBtnClick()
    {
        allianceLanguage = SystemLanguage.German;
        SetActiveLanguageFlag();
    }

    public void OnRussianLangBtnClick()
    {
        allianceLanguage = SystemLanguage.Russian;
        SetActiveLanguageFlag();
    }

    public void OnCloseBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false);
    }
}
