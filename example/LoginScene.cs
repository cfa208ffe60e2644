using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the login scene file holds besides its scripts: the panels that group the controls, the
/// buttons' click handlers and the label keys set in the editor. Loading the scene filled the canvas'
/// fields with controls side by side; this puts each under its panel, as the scene lays them out.
/// </summary>
public class LoginScene : MonoBehaviour
{
    public LoginCanvas canvas;

    void Awake()
    {
        var c = canvas;
        // InitUI sets the labels of startNewUserBtn, sendCodeBtn, deleteUserBtn and restoreUserBtn through
        // GetComponentInChildren right after hiding the panels, so those buttons are not inside them.
        Place(c.buttons, c.englishLangBtn, c.deutschLangBtn, c.russianLangBtn, c.startGameBtn, c.accountSettingsBtn, c.creditsBtn, c.quitBtn);
        Place(c.userRegistration, c.userRegistrationTitleTxt, c.userNameTxt, c.userNameInp, c.userEmailTxt, c.userEmailInp,
            c.isAcceptRules, c.closeUserRegistrationBtn, c.userRegistrationErrorTxt);
        Place(c.userSettings, c.userSettingsTitleTxt, c.restoreUserDeviceIdTxt, c.restoreCodeInp, c.restoreUserEmailTxt,
            c.emailForRestoreInp, c.closeUserSettingsBtn, c.userSettingsErrorTxt);
        Place(c.loading, c.loadingTxt);

        c.englishLangBtn.onClick.AddListener(c.OnEnglishLangBtnClick);
        c.deutschLangBtn.onClick.AddListener(c.OnDeutschLangBtnClick);
        c.russianLangBtn.onClick.AddListener(c.OnRussianLangBtnClick);
        c.startGameBtn.onClick.AddListener(c.OnStartGameBtnClick);
        c.accountSettingsBtn.onClick.AddListener(c.OnAccountSettignsBtnClick);
        c.creditsBtn.onClick.AddListener(c.OnCreditsBtnClick);
        c.quitBtn.onClick.AddListener(c.OnQuitBtnClick);
        c.startNewUserBtn.onClick.AddListener(c.OnStartNewAccountBtnClick);
        c.closeUserRegistrationBtn.onClick.AddListener(c.OnCloseAccountRegistrationBtnClick);
        c.restoreUserBtn.onClick.AddListener(c.OnRestoreAccountBtnClick);
        c.sendCodeBtn.onClick.AddListener(c.OnSendCodeBtnClick);
        c.deleteUserBtn.onClick.AddListener(c.OnDeleteAccountBtnClick);
        c.closeUserSettingsBtn.onClick.AddListener(c.OnCloseAccountSettignsBtnClick);

        var back = new GameObject("backBtn");
        back.transform.SetParent(c.credits.transform, false);
        back.AddComponent<Button>().onClick.AddListener(c.OnCreditsGoBackBtnClick);
        c.isAcceptRules.transform.Find("Label").gameObject.AddComponent<LocalizeText>().LocalizationKey = "Login.AcceptRules";

        // Shown only when there is something to show.
        c.credits.SetActive(false);
        c.loginErrorTxt.gameObject.SetActive(false);
        c.requestErrorImg.gameObject.SetActive(false);
    }

    static void Place(GameObject panel, params Component[] controls)
    {
        foreach (var control in controls)
        {
            control.transform.SetParent(panel.transform, false);
        }
    }
}
