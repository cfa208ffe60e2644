/*
 * Controller for the main game canvas. Awake attaches a request-error handler and four change
 * listeners, and Update polls those listeners each frame to recolour the chat and mail buttons,
 * refresh resource counters and reset a vanished fleet selection. Update also blocks input while
 * requests or data loads are pending. Windows are switched through OpenWindow: it hides everything
 * via CloseWindows, shows the target, records it in currentWindow with its highlighted menu
 * button, and raises OnOpenWindow. Menu clicks are dispatched by the clicked button's GameObject
 * name, so renaming a button in the scene disconnects it. When no window or only the space station
 * view is shown, Escape asks before exiting the app.
 */
using Chat;
using Entities;
using SharedLib;
using SharedLib.Repositories;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;
using UnityEngine;

public class MainCanvas : MonoBehaviour
{
    #region Text fields
    public UI3DCamera ui3DCamera;
    public Text imperialsTxt;
    public Text darkMatterTxt;
    public Text silverTxt;
    public Text alloysTxt;
    public Text electronicsTxt;
    public Text heliumTxt;
    public EventSystem eventSystem;
    public Image requestInProgressImg;
    public Image requestErrorImg;
    #endregion

    #region UI windows
    public GameObject introduction;
    public GameObject windows;
    public GameObject header;
    public GameObject menu;
    public okNotification okNotificationDialog;
    public ServerErrorScript objectWithErrorText;
    public GameObject modules;
    public GameObject tech;
    public GameObject ships;
    public GameObject alliances;
    public GameObject honours;
    public GameObject mailbox;
    public GameObject settings;
    public GameObject craft;
    public Help help;
    public GameObject mapModalWindow;
    public GameObject battleModalWindow;
    public GameObject spaceStationModalWindow;
    public UserInfo userInfo;
    public CardSelector cardSelector;
    public ObjectInfoScript objectInfo;
    public ObjectDeepInfoScript objectDeepInfo;
    public ModuleSelector moduleSelector;
    public ShipSelector shipSelector;
    public Shop shop;
    public CreateAlliance createAlliance;
    public StarInfo starInfo;
    public BattleResult battleResult;
    public FormFleet formFleet;
    public GameObject chatModalWindow;
    public ShipsTactics shipsTactics;
    public SendMail sendMail;
    public AllianceHelpScript allianceHelpWindow;
    public PackagesWindow packageWindow;
    public PackagesAndCardsShop packagesAndCardsShopWindow;
    public RealtimeBattleScript realtimeBattleScript;
    #endregion

    #region Menu items
    public Button infoBtn;
    public Button mapBtn;
    public Button modulesBtn;
    public Button technologiesBtn;
    public Button craftBtn;
    public Button shipsBtn;
    public Button alliancesBtn;
    public Button honoursBtn;
    public Button cardsBtn;
    public Button mailboxBtn;
    public Button settingsBtn;
    public Button helpBtn;
    public Button chatBtn;
    public Button BuyGoldBtn;
    #endregion

    #region Localization text fields
    public Text loadingTxt;
    public Text introductionTitleTxt;
    public Text introductionParagraph1Txt;
    public Text introductionParagraph2Txt;
    public Text introductionParagraph3Txt;
    #endregion

    #region Change checkers
    /// <summary>
    /// Each checker is registered in Awake with ChangeNotifier for one entity type and read through
    /// IsUpdated in Update to decide which UI parts to refresh.
    /// </summary>
    ChangeChecker chatChecker = new ChangeChecker();
    ChangeChecker mailChecker = new ChangeChecker();
    ChangeChecker fleetChecker = new ChangeChecker();
    ChangeChecker userChecker = new ChangeChecker();
    #endregion

    #region Other members
    /// <summary>
    /// Invoked directly at the end of OpenWindow without a null check, so a subscriber must be
    /// attached before a window is opened past the data-loaded check.
    /// </summary>
    public event Action OnOpenWindow;
    /// <summary>
    /// Menu button currently painted with the active colour. CloseWindows resets its colour and
    /// clears it, and it stays null when the open window has no matching button.
    /// </summary>
    private Button currentMainMenuBtn = null;
    /// <summary>
    /// Awake points this at the space station view, which Update treats like no window for the
    /// Escape prompt. CloseWindows sets it to null.
    /// </summary>
    public GameObject currentWindow { get; private set; } = null;
    #endregion

    #region Public methods
    /// <summary>
    /// Acts only on the eleven buttons from GetAllMenuButtons, so the settings, chat and buy-gold
    /// buttons keep their state.
    /// </summary>
    public void HideAllMenuButtons()
    {
        GetAllMenuButtons().ForEach(x => SetActiveMenuButton(x, false));
    }

    public void ShowAllMenuButtons()
    {
        GetAllMenuButtons().ForEach(x => SetActiveMenuButton(x, true));
    }

    /// <summary>
    /// Hides a button by fading the first CanvasGroup on the button or below it rather than
    /// deactivating the GameObject, so such a CanvasGroup must exist. Convert.ToInt32 gives alpha 1
    /// for true and 0 for false, and interactable follows the same flag.
    /// </summary>
    public void SetActiveMenuButton(Button bn, bool isActive)
    {
        CanvasGroup cg = bn.GetComponentInChildren<CanvasGroup>();
        cg.alpha = Convert.ToInt32(isActive);
        cg.interactable = isActive;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Builds a fresh list on every call; settingsBtn, chatBtn and BuyGoldBtn are deliberately
    /// absent from it.
    /// </summary>
    private List<Button> GetAllMenuButtons()
    {
        return new List<Button>()
        {infoBtn, mapBtn, modulesBtn, technologiesBtn, craftBtn, 
         shipsBtn, alliancesBtn, honoursBtn, cardsBtn, mailboxBtn, helpBtn};
    }

    #region General methods
    /// <summary>
    /// Listeners are registered before anything else so no change is missed. CloseWindows runs
    /// before the introduction and window container are set, so its deactivations do not override
    /// them. The introduction shows only while the IUMobileSettings flag is set, and the flag is
    /// cleared at once so it appears a single time.
    /// </summary>
    void Awake()
    {
        // Plain assignment, so this replaces any handler previously set on the shared PhotonClient
        // instance.
        PhotonClient.Instance.OnRequestError = PhotonClient_OnRequestError;
        ChangeNotifier.AddListener(chatChecker, typeof(ChatMessage));
        ChangeNotifier.AddListener(mailChecker, typeof(Mail));
        ChangeNotifier.AddListener(fleetChecker, typeof(Fleet));
        ChangeNotifier.AddListener(userChecker, typeof(User));
        CloseWindows();
        if (IUMobileSettings.IsShowIntroduction)
        {
            IUMobileSettings.IsShowIntroduction = false;
            introduction.gameObject.SetActive(true);
        }
        else
        {
            introduction.gameObject.SetActive(false);
        }
        windows.gameObject.SetActive(false);
        // CloseWindows has just hidden the space station view; OnEnable, which Unity runs after
        // Awake, makes it visible again.
        currentWindow = spaceStationModalWindow;
        currentMainMenuBtn = null;
        InitUI();
    }

    /// <summary>
    /// Localizes the server message, logs it, shows the error image for three seconds and passes
    /// the localized text to objectWithErrorText.
    /// </summary>
    private void PhotonClient_OnRequestError(String msg)
    {
        String msgLocalized = msg.Localize();
        Debug.LogError(msgLocalized.Localize());
        requestErrorImg.gameObject.SetActive(true);
        // Each error starts its own coroutine, so overlapping errors are hidden by the first
        // timer. For example, errors at 0 s and 2 s hide the image at 3 s, not 5 s.
        StartCoroutine(ClearRequestError(3));
        objectWithErrorText.Show(msgLocalized);
    }

    IEnumerator ClearRequestError(int pause)
    {
        yield return new WaitForSeconds(pause);
        requestErrorImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs after Awake and on every re-enable of the canvas, restoring the space station view as
    /// the base screen.
    /// </summary>
    void OnEnable()
    {
        spaceStationModalWindow.SetActive(true);
    }

    /// <summary>
    /// The checker blocks react only when their entity type changed, while the busy-state and
    /// Escape checks run every frame.
    /// </summary>
    void Update()
    {
        // A chat change turns the chat button orange only when the chat window is not the current
        // one.
        if (chatChecker.IsUpdated)
        {
            if (currentWindow != chatModalWindow)
            {
                chatBtn.SetBtnImageColor(UnityConstants.OrangeColor);
            }
        }
        if (mailChecker.IsUpdated)
        {
            // Mail colour is recomputed from the whole mail repository once data is loaded: orange
            // if any mail has IsViewed false, standard otherwise.
            if (IUMobileApp.IsDataLoaded)
            {
                if (IUMobileApp.Repo.MailRepo.GetAll().ToList().Any(x => !x.IsViewed))
                {
                    mailboxBtn.SetBtnImageColor(UnityConstants.OrangeColor);
                }
                else
                {
                    mailboxBtn.SetBtnImageColor(UnityConstants.StandardBtnColor);
                }
            }
        }
        if (fleetChecker.IsUpdated)
        {
            // If the fleet repository no longer holds the selected fleet id, the selection is
            // reset to 0.
            if (IUMobileApp.Repo.FleetRepo.GetById(IUMobileApp.CurrentFleetId) == null)
            {
                IUMobileApp.CurrentFleetId = 0;
            }
        }

        if (userChecker.IsUpdated)
        {
            // Counters are refreshed only on a user change and only when a user is set; each value
            // is formatted with NumToShortStr.
            if (IUMobileApp.User != null)
            {
                imperialsTxt.text = IUMobileApp.User.Imperials.NumToShortStr();
                darkMatterTxt.text = IUMobileApp.User.DarkMatter.NumToShortStr();
                silverTxt.text = IUMobileApp.User.Silver.NumToShortStr();
                alloysTxt.text = IUMobileApp.User.Alloys.NumToShortStr();
                electronicsTxt.text = IUMobileApp.User.Electronics.NumToShortStr();
                heliumTxt.text = IUMobileApp.User.Helium.NumToShortStr();
            }
        }
        // While a request is in flight or either data set is still loading, the busy image is
        // shown and the EventSystem is disabled, which blocks all UI input. Both are restored once
        // all three conditions clear. The activeSelf and enabled checks avoid writing the same
        // state every frame.
        if (IUMobileApp.IsRequestInProgress || !IUMobileApp.IsFixedEntitiesDataLoaded || !IUMobileApp.IsDataLoaded)
        {
            if (!requestInProgressImg.gameObject.activeSelf)
            {
                requestInProgressImg.gameObject.SetActive(true);
            }
            if (eventSystem.enabled)
            {
                eventSystem.enabled = false;
            }
        }
        else
        {
            if (requestInProgressImg.gameObject.activeSelf)
            {
                requestInProgressImg.gameObject.SetActive(false);
            }
            if (!eventSystem.enabled)
            {
                eventSystem.enabled = true;
            }
        }
        // Escape prompts for exit only from the base view (no window, or the space station); other
        // windows get no Escape handling here.
        if (currentWindow == null || currentWindow == spaceStationModalWindow)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                okNotificationDialog.Show(spaceStationModalWindow, "Common.ExitNotification".Localize(),
                    new Action(UnityUtils.ExitApp));
            }
        }
    }

    /// <summary>
    /// Disconnects the shared PhotonClient when the application quits.
    /// </summary>
    void OnApplicationQuit()
    {
        PhotonClient.Instance.Disconnect();
    }
    #endregion

    /// <summary>
    /// Sets localized labels for the loading text and the eleven buttons from GetAllMenuButtons
    /// through the first Text in each button. The map label is switched again later by OpenWindow.
    /// </summary>
    private void InitUI()
    {
        loadingTxt.text = "Common.Loading".Localize();
        infoBtn.GetComponentInChildren<Text>().text = "MainMenu.Info".Localize();
        mapBtn.GetComponentInChildren<Text>().text = "MainMenu.Map".Localize();
        modulesBtn.GetComponentInChildren<Text>().text = "MainMenu.Modules".Localize();
        technologiesBtn.GetComponentInChildren<Text>().text = "MainMenu.Technologies".Localize();
        craftBtn.GetComponentInChildren<Text>().text = "MainMenu.Craft".Localize();
        shipsBtn.GetComponentInChildren<Text>().text = "MainMenu.Ships".Localize();
        alliancesBtn.GetComponentInChildren<Text>().text = "MainMenu.Alliances".Localize();
        honoursBtn.GetComponentInChildren<Text>().text = "MainMenu.Honours".Localize();
        mailboxBtn.GetComponentInChildren<Text>().text = "MainMenu.Mailbox".Localize();
        cardsBtn.GetComponentInChildren<Text>().text = "MainMenu.Cards".Localize();
        helpBtn.GetComponentInChildren<Text>().text = "MainMenu.Help".Localize();
    }

    /// <summary>
    /// Matches a window to its menu button by reference, testing in this fixed order. It returns
    /// null for windows without a button, such as the space station or battle views, and OpenWindow
    /// then highlights nothing.
    /// </summary>
    private Button GetButtonByWindow(GameObject window)
    {
        if (window == userInfo.gameObject)
        {
            return infoBtn;
        }
        if (window == mapModalWindow)
        {
            return mapBtn;
        }
        if (window == modules)
        {
            return modulesBtn;
        }
        if (window == tech)
        {
            return technologiesBtn;
        }
        if (window == craft)
        {
            return craftBtn;
        }
        if (window == ships)
        {
            return shipsBtn;
        }
        if (window == alliances)
        {
            return alliancesBtn;
        }
        if (window == honours)
        {
            return honoursBtn;
        }
        if (window == packagesAndCardsShopWindow.gameObject)
        {
            return cardsBtn;
        }
        if (window == mailbox)
        {
            return mailboxBtn;
        }
        if (window == settings)
        {
            return settingsBtn;
        }
        if (window == help.gameObject)
        {
            return helpBtn;
        }
        if (window == chatModalWindow)
        {
            return chatBtn;
        }
        if (window == shop.gameObject)
        {
            return BuyGoldBtn;
        }
        return null;
    }
    #endregion

    #region Button event handlers
    /// <summary>
    /// Dispatch uses the clicked button's GameObject name, and a name not listed here is ignored.
    /// Info, crafting, cards and buy-gold go through their window's own Show method. The other
    /// cases call OpenWindow with toggle true, so clicking the button of the already open window
    /// returns to the space station view.
    /// </summary>
    public void OnMainMenuBtnClick(Button clickedBtn)
    {
        switch (clickedBtn.name)
        {
            case "InfoBtn":
                // Requires IUMobileApp.User to be set; shows that user's own info with no parent
                // window.
                userInfo.Show(null, IUMobileApp.User.Id, true);
                break;
            case "MapBtn":
                OpenWindow(mapModalWindow, true);
                break;
            case "ModulesBtn":
                OpenWindow(modules, true);
                break;
            case "TechBtn":
                OpenWindow(tech, true);
                break;
            case "ShipsBtn":
                OpenWindow(ships, true);
                break;
            case "AlliancesBtn":
                OpenWindow(alliances, true);
                break;
            case "HonoursBtn":
                OpenWindow(honours, true);
                break;
            case "CraftingBtn":
                craft.GetComponent<CraftWindowScript>().Show(null, null);
                break;
            case "CardsBtn":
                packagesAndCardsShopWindow.Show(null, true);
                break;
            case "MailboxBtn":
                OpenWindow(mailbox, true);
                break;
            case "SettingsBtn":
                OpenWindow(settings, true);
                break;
            case "ChatBtn":
                OpenWindow(chatModalWindow, true);
                break;
            case "BuyGoldBtn":
                OpenShopWindow(null);
                break;
            // With a current window that carries a ShowHelp component, help opens on that
            // component's category with the window as parent. Without a current window, the
            // general Help category is shown. Otherwise help.OnGoBackBtnClick is called.
            case "HelpBtn":
                if (currentWindow != null)
                {
                    ShowHelp sh = currentWindow.GetComponent<ShowHelp>();
                    if (sh != null)
                    {
                        help.Show(currentWindow, sh.helpCategory, true);
                    }
                    else
                    {
                        help.OnGoBackBtnClick();
                    }
                }
                else
                {
                    help.Show(null, HelpCategory.Help, true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// parentWindow is passed straight to shop.Show; the buy-gold button passes null.
    /// </summary>
    public void OpenShopWindow(GameObject parentWindow)
    {
        shop.Show(parentWindow);
    }

    /// <summary>
    /// A null window closes everything and shows the space station view, even before data has
    /// loaded. Otherwise, if data is not loaded yet, the call returns after clearing 3D objects and
    /// leaves the current window as it is. Map, space station, battle and realtime battle are
    /// full-screen spaces, so the shared windows container is hidden for them and shown for every
    /// other window.
    /// </summary>
    public void OpenWindow(GameObject window, Boolean toggle = false)
    {
        if (window == null)
        {
            CloseWindows();
            spaceStationModalWindow.SetActive(true);
            return;
        }
        Boolean isModalSpace = window == mapModalWindow ||
            window == spaceStationModalWindow || window == battleModalWindow ||
            window == realtimeBattleScript.gameObject;
        Button btn = GetButtonByWindow(window);

        // Runs before the data-loaded check, so 3D objects are cleared even when the call returns
        // early.
        ui3DCamera.Clear3DObjects();

        if (!IUMobileApp.IsDataLoaded)
        {
            return;
        }

        introduction.gameObject.SetActive(false);

        // The old window and button are reset here, but currentWindow still holds the old value
        // for the toggle test below.
        if (currentWindow != null)
        {
            currentWindow.gameObject.SetActive(false);
        }
        if (currentMainMenuBtn != null)
        {
            currentMainMenuBtn.SetBtnImageColor(UnityConstants.StandardBtnColor);
        }
        // Example: with the map open and toggle true, opening the map again matches currentWindow,
        // so it closes to the space station view and currentWindow becomes null.
        if (toggle && currentWindow == window)
        {
            CloseWindows();
            spaceStationModalWindow.SetActive(true);
        }
        else
        {
            CloseWindows();
            window.gameObject.SetActive(true);
            currentWindow = window;
            currentMainMenuBtn = btn;
            if (btn != null)
            {
                btn.SetBtnImageColor(UnityConstants.ActiveMenuBtnColor);
            }
            windows.gameObject.SetActive(!isModalSpace);
        }

        // Raised for both branches, after the new window state is in place.
        OnOpenWindow();

        // While the map is the current window, the map button's label uses the Common.Base key
        // instead of MainMenu.Map.
        if (currentWindow == mapModalWindow)
        {
            mapBtn.GetComponentInChildren<Text>().text = "Common.Base".Localize();
        }
        else
        {
            mapBtn.GetComponentInChildren<Text>().text = "MainMenu.Map".Localize();
        }
    }

    /// <summary>
    /// Deactivates every listed window and the error image, restores the highlighted button's
    /// colour and clears both tracking fields. It also hides the space station view, so callers
    /// that want the base view must reactivate it, as OpenWindow and OnEnable do. The introduction
    /// and the menu are left untouched.
    /// </summary>
    public void CloseWindows()
    {
        requestErrorImg.gameObject.SetActive(false);
        userInfo.gameObject.SetActive(false);
        cardSelector.gameObject.SetActive(false);
        packagesAndCardsShopWindow.gameObject.SetActive(false);
        packageWindow.gameObject.SetActive(false);
        objectDeepInfo.gameObject.SetActive(false);
        objectInfo.gameObject.SetActive(false);
        moduleSelector.gameObject.SetActive(false);
        shipSelector.gameObject.SetActive(false);
        chatModalWindow.gameObject.SetActive(false);
        shop.gameObject.SetActive(false);
        createAlliance.gameObject.SetActive(false);
        formFleet.gameObject.SetActive(false);
        shipsTactics.gameObject.SetActive(false);
        allianceHelpWindow.gameObject.SetActive(false);
        chatModalWindow.gameObject.SetActive(false);
        battleResult.gameObject.SetActive(false);
        mapModalWindow.gameObject.SetActive(false);
        modules.gameObject.SetActive(false);
        tech.gameObject.SetActive(false);
        alliances.gameObject.SetActive(false);
        honours.gameObject.SetActive(false);
        ships.gameObject.SetActive(false);
        mailbox.gameObject.SetActive(false);
        sendMail.gameObject.SetActive(false);
        help.gameObject.SetActive(false);
        starInfo.gameObject.SetActive(false);
        craft.gameObject.SetActive(false);
        realtimeBattleScript.gameObject.SetActive(false);
        settings.gameObject.SetActive(false);
        battleModalWindow.gameObject.SetActive(false);

        if (currentMainMenuBtn != null)
        {
            currentMainMenuBtn.SetBtnImageColor(UnityConstants.StandardBtnColor);
        }
        currentWindow = null;
        currentMainMenuBtn = null;
        windows.gameObject.SetActive(false);
        spaceStationModalWindow.SetActive(false);
    }

    /// <summary>
    /// Only hides the introduction; the current window is unchanged.
    /// </summary>
    public void OnStartPlayBtnClick()
    {
        introduction.gameObject.SetActive(false);
    }

    /// <summary>
    /// Routes through the HelpBtn case, which works only while helpBtn's GameObject is named
    /// HelpBtn.
    /// </summary>
    public void OnViewHelpBtnClick()
    {
        OnMainMenuBtnClick(helpBtn);
    }
    #endregion
}
