/*
 * Runs the login screen of a Unity client. It keeps connecting to the Photon server, localizes and
 * switches between the main buttons, the registration panel and the account-settings panel, and
 * sends login, registration and account-restore requests. Start reads the stored user name and
 * language and applies the language, which re-runs InitUI, then starts the connect loop. After
 * that, Update works out every button's interactivity each frame from that name, the inputs, the
 * connection state and whether a request is pending. A successful registration goes straight into
 * a login request, and a successful login loads the "Main" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using SharedLib;
using Entities;
using Entities.RequestResults;
using System.Collections.Generic;
using System.Linq;
using System;

public class LoginCanvas : MonoBehaviour {

    public GameObject buttons;

    public Button englishLangBtn;
    public Button deutschLangBtn;
    public Button russianLangBtn;

    public Button startGameBtn;
    public Button accountSettingsBtn;
    public Button creditsBtn;
    public Button quitBtn;

    public GameObject userRegistration;

    public Text userRegistrationTitleTxt;

    public Text userNameTxt;
    public InputField userNameInp;

    public Text userEmailTxt;
    public InputField userEmailInp;

    public Text userRegistrationErrorTxt;

    public Button startNewUserBtn;
    public Button closeUserRegistrationBtn;

    public Toggle isAcceptRules;

    public GameObject userSettings;

    public Text userSettingsTitleTxt;

    public Text restoreUserDeviceIdTxt;

    public Text restoreUserEmailTxt;

    public InputField emailForRestoreInp;

    public InputField restoreCodeInp;

    public Button sendCodeBtn;

    public Button deleteUserBtn;

    public Text userSettingsErrorTxt;

    public Button restoreUserBtn;
    public Button closeUserSettingsBtn;

    public GameObject loading;
    public Text loadingTxt;

    public ServerErrorScript objectWithErrorText;

    public GameObject credits;

    public EventSystem eventSystem;
    public Image requestInProgressImg;
    public Image requestErrorImg;

    public Text loginErrorTxt;

    public static Color  connectionMsgTxtColor  = Color.red;
    public Text connectionStatusTxt;
    /// <summary>
    /// Read every frame by UpdateConnectionStatus together with connectionMsgTxtColor; while it is
    /// null, the status text falls back to the localized "Login.Disconnected" key.
    /// </summary>
    public static string connectionMsg;

    /// <summary>
    /// Cached account name, always written together with IUMobileSettings.IUUserName; null or empty
    /// means this device has no account, which decides both the Start button's path and which
    /// account-settings controls Update enables.
    /// </summary>
    private string iuUserName;

    public List<AudioSource> uiAudios;
    public AudioSource loginMusic;

    void Awake() {
        // Registered in Awake so the handler is in place before Start begins sending connection
        // attempts.
        PhotonClient.Instance.OnRequestError = new System.Action<string>(PhotonClient_OnRequestError);

        AudioListener.volume = IUMobileSettings.CommonVolume;
        uiAudios.ForEach(x => x.volume = IUMobileSettings.UIVolume);
        loginMusic.volume = IUMobileSettings.MusicVolume;
    }

    void Start() {
        IUMobileApp.Init();

        // Keeps the device screen from dimming or sleeping while this scene is shown.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        iuUserName = IUMobileSettings.IUUserName;

        
        // Each branch calls a language button handler, which saves the preference again and runs
        // SetActiveLanguageFlag and InitUI, so the texts are already localized before the calls
        // below.
        SetIUMobileAppLanguage();
        SetActiveLanguageFlag();

        InitUI();

        // Started last so the language and UI are ready before any connection state or error is
        // shown.
        StartCoroutine(CheckConnectionCoroutine());
    }
	
	void Update() {
        UpdateConnectionStatus();
        // Registration needs a non-empty name and the accepted-rules toggle; the email field is
        // not checked here.
        if (userNameInp.text.Length > 0 && isAcceptRules.isOn) {
            startNewUserBtn.interactable = true;
        }
        else {
            startNewUserBtn.interactable = false;
        }
        // With a stored account only deletion is offered; the restore controls are usable only
        // when there is no account, so a restore cannot overwrite an existing name.
        if (string.IsNullOrEmpty(iuUserName)) {
            deleteUserBtn.interactable = false;
            restoreCodeInp.interactable = true;
            restoreUserBtn.interactable = true;
            emailForRestoreInp.interactable = true;
            sendCodeBtn.interactable = true;
        }
        else {
            deleteUserBtn.interactable = true;
            restoreCodeInp.interactable = false;
            restoreUserBtn.interactable = false;
            emailForRestoreInp.interactable = false;
            sendCodeBtn.interactable = false;
        }

        if (!string.IsNullOrEmpty(emailForRestoreInp.text) && emailForRestoreInp.text.Contains("@")) {
            sendCodeBtn.interactable = true;
        }
        else {
            sendCodeBtn.interactable = false;
        }

        if (PhotonClient.Instance.IsConnectedToServer) {
            startGameBtn.interactable = true;
        }
        else {
            startGameBtn.interactable = false;
        }

        // Disabling the EventSystem blocks all UI input while a request is pending, so a second
        // request can't be fired from any button; input returns once the flag clears.
        if (IUMobileApp.IsRequestInProgress) {
            requestInProgressImg.gameObject.SetActive(true);
            eventSystem.enabled = false;
        }
        else {
            requestInProgressImg.gameObject.SetActive(false);
            if (!eventSystem.enabled) {
                eventSystem.enabled = true;
            }
        }
    }

    /// <summary>
    /// Localizes the server message, logs it, shows it in the error popup and shows the error icon
    /// for 3 seconds.
    /// </summary>
    void PhotonClient_OnRequestError(string msg) {
        var errorMsg = msg.Localize();
        Debug.LogError(errorMsg);
        requestErrorImg.gameObject.SetActive(true);
        StartCoroutine(ClearRequestError(3));
        objectWithErrorText.Show(errorMsg);
    }

    IEnumerator ClearRequestError(int pause) {
        yield return new WaitForSeconds(pause);
        requestErrorImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called from Update, so the label follows any change to the static message or color without
    /// an event; the color is applied in both branches.
    /// </summary>
    void UpdateConnectionStatus() {
        if (connectionMsg != null) {
            connectionStatusTxt.text = connectionMsg.Localize();
            connectionStatusTxt.color = connectionMsgTxtColor;
        }
        else {
            connectionStatusTxt.text = "Login.Disconnected".Localize();
            connectionStatusTxt.color = connectionMsgTxtColor;
        }
    }

    /// <summary>
    /// Calls Connect every 2 seconds and ends the coroutine at the first check that finds the
    /// client connected.
    /// </summary>
    IEnumerator CheckConnectionCoroutine() {
        while (!PhotonClient.Instance.IsConnectedToServer) {
            PhotonClient.Instance.Connect();
            yield return new WaitForSeconds(2f);
        }
    }

    void OnApplicationQuit() {
        PhotonClient.Instance.Disconnect();
    }

    /// <summary>
    /// Hides all three panels, then writes localized captions; the last step re-localizes every
    /// LocalizeText in the scene, so this must run again after each language change, which
    /// SetActiveLanguageFlag does.
    /// </summary>
    void InitUI() {
        loading.gameObject.SetActive(false);
        userSettings.gameObject.SetActive(false);
        userRegistration.gameObject.SetActive(false);

        startGameBtn.GetComponentInChildren<Text>().text = "Login.Start".Localize();
        accountSettingsBtn.GetComponentInChildren<Text>().text = "Login.AccountSettings".Localize();
        creditsBtn.GetComponentInChildren<Text>().text = "Login.Credits".Localize();
        quitBtn.GetComponentInChildren<Text>().text = "Login.Quit".Localize();

        userRegistrationTitleTxt.text = "Login.AccountRegistrationTitle".Localize();
        userNameTxt.text = "Login.UserName".Localize();
        userEmailTxt.text = "Login.UserEmail".Localize();
        startNewUserBtn.GetComponentInChildren<Text>().text = "Login.Start".Localize();

        userSettingsTitleTxt.text = "Login.AccountSettingsTitle".Localize();
        
        restoreUserDeviceIdTxt.text = "Login.RestoreUserDeviceId".Localize();
        restoreUserEmailTxt.text = "Login.RestoreUserEmail".Localize();
        sendCodeBtn.GetComponentInChildren<Text>().text = "Login.SendCode".Localize();

        deleteUserBtn.GetComponentInChildren<Text>().text = "Login.DeleteAccount".Localize();
        restoreCodeInp.placeholder.GetComponent<Text>().text = "Login.RestoreCode".Localize();
        restoreUserBtn.GetComponentInChildren<Text>().text = "Login.RestoreAccount".Localize();

        loadingTxt.text = "Common.Loading".Localize();

        FindObjectsOfType<LocalizeText>().ToList().ForEach(x => x.Localize());
    }

    /// <summary>
    /// Any stored value other than Russian or German, including English, falls to English.
    /// </summary>
    void SetIUMobileAppLanguage() {
        switch (IUMobileSettings.PreferedLanguage) {
            case Langs.Russian:
                OnRussianLangBtnClick();
                break;
            case Langs.German:
                OnDeutschLangBtnClick();
                break;
            default:
                OnEnglishLangBtnClick();
                break;
        }
    }

    /// <summary>
    /// Resets all three flags to the standard color and then highlights only the current language
    /// in white; a language with no case leaves every flag unhighlighted.
    /// </summary>
    void SetActiveLanguageFlag() {
        InitUI();

        englishLangBtn.GetComponent<Image>().color = UnityConstants.StandardBtnColor;
        deutschLangBtn.GetComponent<Image>().color = UnityConstants.StandardBtnColor;
        russianLangBtn.GetComponent<Image>().color = UnityConstants.StandardBtnColor;

        switch (IUMobileApp.language) {
            case Langs.English:
                englishLangBtn.GetComponent<Image>().color = Color.white;
                break;
            case Langs.German:
                deutschLangBtn.GetComponent<Image>().color = Color.white;
                break;
            case Langs.Russian:
                russianLangBtn.GetComponent<Image>().color = Color.white;
                break;
        }
    }

    IEnumerator LoadMainScence() {
        // Waits until the current frame has finished rendering before replacing the scene.
        yield return new WaitForEndOfFrame();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Hides all three message texts after the delay and turns the two settings and registration
    /// texts back to red, because success paths switch them to HeaderTxtColor; without the reset, a
    /// later error would appear in the success color.
    /// </summary>
    IEnumerator ClearErrors(int seconds) {
        yield return new WaitForSeconds(seconds);

        loginErrorTxt.gameObject.SetActive(false);
        userRegistrationErrorTxt.gameObject.SetActive(false);
        userSettingsErrorTxt.gameObject.SetActive(false);
        userRegistrationErrorTxt.color = Color.red;
        userSettingsErrorTxt.color = Color.red;
    }

    #region buttons events

    /// <summary>
    /// Each language handler sets the app language, currency code, thread culture and saved
    /// preference, then refreshes the flags and all texts.
    /// </summary>
    public void OnEnglishLangBtnClick() {
        IUMobileApp.language = Langs.English;
        IUMobileApp.currency = "USD";

        // The thread culture controls how numbers and dates are formatted and parsed on this
        // thread.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(1033);
        
        IUMobileSettings.PreferedLanguage = Langs.English;
        SetActiveLanguageFlag();
    }

    public void OnDeutschLangBtnClick() {
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(1031);

        IUMobileApp.language = Langs.German;
        IUMobileApp.currency = "EUR";
        IUMobileSettings.PreferedLanguage = Langs.German;
        SetActiveLanguageFlag();
    }

    public void OnRussianLangBtnClick() {
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(1049);

        IUMobileApp.language = Langs.Russian;
        IUMobileApp.currency = "RUB";
        IUMobileSettings.PreferedLanguage = Langs.Russian;
        SetActiveLanguageFlag();
    }

    public void OnStartGameBtnClick() {
        // Without a stored name the button opens registration instead of sending a login.
        if (string.IsNullOrEmpty(iuUserName)) {
            OnAccountRegistration();
        }
        else {
            loading.gameObject.SetActive(true);
            // Login arguments in order: user name, device id, shared version, platform, and
            // language enum name; LoginCallback handles the reply.
            PhotonClient.Instance.SendRequest<ConnectAndGetSessionResult>(RequestCode.Login, LoginCallback,
                                                                          iuUserName, GetDeviceId(), SharedSettings.Version, GetPlatform(), IUMobileSettings.PreferedLanguage.ToString());
        }
    }

    public static string GetDeviceId() {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public void OnCreditsBtnClick() {
        credits.gameObject.SetActive(true);
    }

    public void OnCreditsGoBackBtnClick() {
        credits.gameObject.SetActive(false);
    }

    public void OnQuitBtnClick() {
        PhotonClient.Instance.Disconnect();
        UnityUtils.ExitApp();
    }

    public void OnAccountRegistration() {
        buttons.gameObject.SetActive(false);

        userRegistrationErrorTxt.gameObject.SetActive(false);

        userRegistration.gameObject.SetActive(true);
    }

    public void OnCloseAccountRegistrationBtnClick() {
        buttons.gameObject.SetActive(true);
        userRegistration.gameObject.SetActive(false);
    }

    public void OnStartNewAccountBtnClick() {
        StartCoroutine(StartNewAccount());
    }

    IEnumerator StartNewAccount() {
        // Disables both registration buttons after a short pause so the form can't be submitted
        // twice. RegisterUserCallback re-enables them on failure, and LoginCallback re-enables
        // them on any reply.
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);

        startNewUserBtn.interactable = false;
        closeUserRegistrationBtn.interactable = false;

        PhotonClient.Instance.SendRequest<int>(RequestCode.RegisterUser, RegisterUserCallback,
                                                userNameInp.text, userEmailInp.text, GetPlatform(), GetDeviceId(), IUMobileSettings.PreferedLanguage.ToString());
    }

    public static Platform GetPlatform() {
        Platform platform = Platform.Other;
        platform = Platform.Android;
        return platform;
    }

    /// <summary>
    /// On success the name is cached and saved, the introduction is flagged to show, and a login
    /// with the same arguments as OnStartGameBtnClick follows at once.
    /// </summary>
    void RegisterUserCallback(bool isDispatched,string msg, int result) {
        if (isDispatched) {
            iuUserName = userNameInp.text;

            IUMobileSettings.IsShowIntroduction = true;
            IUMobileSettings.IUUserName = userNameInp.text;

            PhotonClient.Instance.SendRequest<ConnectAndGetSessionResult>(RequestCode.Login, LoginCallback, iuUserName, GetDeviceId(), SharedSettings.Version, GetPlatform(), IUMobileSettings.PreferedLanguage.ToString());
        }
        else {
            startNewUserBtn.interactable = true;
            closeUserRegistrationBtn.interactable = true;
            userRegistrationErrorTxt.gameObject.SetActive(true);
            userRegistrationErrorTxt.text = msg.Localize();
            StartCoroutine(ClearErrors(5));
        }
            
    }

    void LoginCallback(bool isDispatched, string msg, ConnectAndGetSessionResult result) {
        startNewUserBtn.interactable = true;
        closeUserRegistrationBtn.interactable = true;
        if (isDispatched) {
            StartCoroutine(LoadMainScence());
        }
        else {
            loading.gameObject.SetActive(false);
            // These three known keys are shown on the main login error text.
            if (msg.Equals("Login.ApplicationOutOfDate") || msg.Equals("Login.UserNotFound") || msg.Equals("Login.UserIsOnline")) {
                loginErrorTxt.text = msg.Localize();
                loginErrorTxt.gameObject.SetActive(true);
            }
            else if (msg.Contains("Ban.")) {
                string banMessage = msg.Replace("Ban.", string.Empty);
                int ruleIndex = banMessage.IndexOf('=');
                // long.Parse throws if the text after '=' is not a whole number, so the message
                // must keep this exact layout.
                var banedTill = DateTime.FromBinary(long.Parse(banMessage.Substring(ruleIndex + 1, banMessage.Length - ruleIndex - 1)));
                banMessage = banMessage.Substring(0, ruleIndex);

                // A leading 'L' selects the EULA wording, anything else the rules-of-conduct
                // wording; the "L_"/"P_" prefix is replaced by a space and the remaining
                // underscores by dots, so "L_3_2" reads as " 3.2".
                if (banMessage[0] == 'L') {
                    banMessage = "Ban.YouAreBanned".Localize() + banMessage + " EULA (mobile.game.example/eula)\n";
                    banMessage = banMessage.Replace("L_", " ").Replace("_", ".");
                }
                else {
                    banMessage = banMessage.Replace("P_", " ").Replace("_", ".");
                    banMessage = "Ban.YouAreBanned".Localize() + ": " + banMessage +" "+ "Ban.RulesOfConduct".Localize() + " (mobile.game.example/police)\n";
                }
                // Both times are converted to UTC before subtracting; the cast truncates the
                // minutes, so 90.7 minutes left shows as 90.
                var dif = banedTill.ToUniversalTime() - SharedTime.Now.ToUniversalTime();
                banMessage += "Ban.TimeLeft".Localize() + " " + UnityUtils.GetUnitsPrefix(UnitsType.sMinutes, (long)dif.TotalMinutes);

                loginErrorTxt.text = banMessage;
                loginErrorTxt.gameObject.SetActive(true);
            }
            else {
                // Any other failure is shown on the registration panel's error text.
                userRegistrationErrorTxt.text = msg.Localize();
                userRegistrationErrorTxt.gameObject.SetActive(true);
            }
            // Every failure path hides its message again after 5 seconds.
            StartCoroutine(ClearErrors(5));
        }
    }

    public void OnAccountSettignsBtnClick() {
        buttons.gameObject.SetActive(false);
        userSettingsErrorTxt.gameObject.SetActive(false);
        userSettings.gameObject.SetActive(true);
    }

    public void OnCloseAccountSettignsBtnClick() {
        buttons.gameObject.SetActive(true);
        userSettings.gameObject.SetActive(false);
    }

    public void OnRestoreAccountBtnClick() {
        SetInteractableUserSettingsButtons(false);
        // Restore by code sends the device id and the typed code, with the email left empty.
        PhotonClient.Instance.SendRequest<string>(RequestCode.RestoreUser, RestoreAccountCallback, GetDeviceId(), string.Empty, restoreCodeInp.text);
    }

    void RestoreAccountCallback(bool isDispatched, string msg, string userName) {
        SetInteractableUserSettingsButtons(true);
        // Success needs both a dispatched reply and a non-empty returned name; only then is the
        // account cached and saved.
        if (isDispatched && !string.IsNullOrEmpty(userName)) {
            iuUserName = userName;
            IUMobileSettings.IUUserName = userName;
            userSettingsErrorTxt.color = UnityConstants.HeaderTxtColor;
        }

        // The server message is shown for both outcomes, in the header color on success and in red
        // otherwise.
        userSettingsErrorTxt.gameObject.SetActive(true);
        userSettingsErrorTxt.text = msg.Localize();
        StartCoroutine(ClearErrors(5));
    }

    /// <summary>
    /// Used to lock the settings panel while a restore request is in flight; each callback unlocks
    /// it first.
    /// </summary>
    void SetInteractableUserSettingsButtons(bool isInteractable) {
        restoreUserBtn.interactable = isInteractable;
        deleteUserBtn.interactable = isInteractable;
        sendCodeBtn.interactable = isInteractable;
        closeUserSettingsBtn.interactable = isInteractable;
    }

    public void OnSendCodeBtnClick() {
        SetInteractableUserSettingsButtons(false);
        // Requesting a code sends only the email, with the device id and code left empty, and
        // shares the RestoreUser request code with the code-based restore.
        PhotonClient.Instance.SendRequest<string>(RequestCode.RestoreUser, RestoreAccountEmailCallback, string.Empty, emailForRestoreInp.text, string.Empty);
    }

    void RestoreAccountEmailCallback(bool isDispatched, string msg, string userName) {
        SetInteractableUserSettingsButtons(true);
        // On success the inputs are cleared and the introduction is turned off, but no account
        // name is stored here.
        if (isDispatched && !string.IsNullOrEmpty(userName)) {
            IUMobileSettings.IsShowIntroduction = false;
            emailForRestoreInp.text = string.Empty;
            restoreCodeInp.text = string.Empty;
            userSettingsErrorTxt.color = UnityConstants.HeaderTxtColor;
        }
        userSettingsErrorTxt.gameObject.SetActive(true);
        userSettingsErrorTxt.text = msg.Localize();
        StartCoroutine(ClearErrors(5));
    }

    public void OnDeleteAccountBtnClick() {
        // Only local state is cleared; with the name gone, Update unlocks the restore controls and
        // the Start button leads to registration.
        iuUserName = null;
        IUMobileSettings.IUUserName = string.Empty;
        IUMobileSettings.IsShowIntroduction = true;
    }

    #endregion
    /// <summary>
    /// On a dispatched reply it clears the cached and saved name and marks the introduction to
    /// show; the message is shown with the returned name appended after " : ".
    /// </summary>
    void DeleteAccountCallback(bool isDispatched, string msg, string userName) {
        SetInteractableUserSettingsButtons(true);
        
        if (isDispatched) {
            iuUserName = null;
            IUMobileSettings.IUUserName = string.Empty;
            IUMobileSettings.IsShowIntroduction = true;
            userSettingsErrorTxt.color = UnityConstants.HeaderTxtColor;
        }

        userSettingsErrorTxt.gameObject.SetActive(true);
        userSettingsErrorTxt.text = msg.Localize() + " : " + userName;
        StartCoroutine(ClearErrors(5));

    }
}
