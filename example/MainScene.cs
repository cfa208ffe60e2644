using Entities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the main scene file and its prefabs hold besides the root scripts: each window's script on the
/// GameObject MainCanvas holds for it, the components the code takes from the prefabs, the panels the
/// controls sit in, the buttons' click handlers and the label keys set in the editor.
/// The core is here, one Wire method per window (placement, the buttons' handlers); each area finishes its
/// windows in a partial file of its own (MainScene.Fleets.cs, ...) by implementing the partial Finish method of
/// the window (FinishShips(Ships window), ...), which runs at the end of that window's Wire method.
/// </summary>
public partial class MainScene : MonoBehaviour
{
    public MainCanvas canvas;
    public SpaceStation spaceStation;
    public Map map;
    public RealtimeBattleScript realtimeBattle;
    public ChatClient1 chatClient;
    public UI3DCamera ui3DCamera;
    public MusicManager musicManager;
    public SpaceStationCamera stationCamera;
    public MapCameraController mapCamera;
    public RealtimeCameraController battleCamera;

    /// <summary>Holds the prefabs the scene's lists name (models, effects); kept off, so copies of them wake only where they are put.</summary>
    GameObject prefabs;

    void Awake()
    {
        // The canvas' scripts wake only once the scene is wired, as they would with the scene file.
        canvas.gameObject.SetActive(false);
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        prefabs.transform.SetParent(transform, false);
        WireShell();
        WireStation();
        WireMap();
        WireBattle();
        WireModules();
        WireTech();
        WireShips();
        WireAlliances();
        WireHonours();
        WireMailbox();
        WireSettings();
        WireCraft();
        WireCards();
        WireChat();
        WireDialogs();
        WireGuides();
        canvas.gameObject.SetActive(true);
    }

    // ---- shell: header, menu, introduction, what the scripts find by name ----

    void WireShell()
    {
        var c = canvas;
        c.gameObject.AddComponent<Canvas>().worldCamera = ui3DCamera.ui3DCamera;
        Place(c.header, c.imperialsTxt, c.darkMatterTxt, c.silverTxt, c.alloysTxt, c.electronicsTxt, c.heliumTxt);
        Place(c.introduction, c.introductionTitleTxt, c.introductionParagraph1Txt, c.introductionParagraph2Txt, c.introductionParagraph3Txt);
        Place(c.requestInProgressImg.gameObject, c.loadingTxt);
        Key(c.introductionTitleTxt, "Introduction.Title");
        Key(c.introductionParagraph1Txt, "Introduction.Paragraph1");
        Key(c.introductionParagraph2Txt, "Introduction.Paragraph2");
        Key(c.introductionParagraph3Txt, "Introduction.Paragraph3");
        Key(NewButton(c.introduction, "startPlayBtn", c.OnStartPlayBtnClick).GetComponentInChildren<Text>(true), "Introduction.StartPlay");

        MenuButton(c.infoBtn, "InfoBtn");
        MenuButton(c.mapBtn, "MapBtn");
        MenuButton(c.modulesBtn, "ModulesBtn");
        MenuButton(c.technologiesBtn, "TechBtn");
        MenuButton(c.craftBtn, "CraftingBtn");
        MenuButton(c.shipsBtn, "ShipsBtn");
        MenuButton(c.alliancesBtn, "AlliancesBtn");
        MenuButton(c.honoursBtn, "HonoursBtn");
        MenuButton(c.cardsBtn, "CardsBtn");
        MenuButton(c.mailboxBtn, "MailboxBtn");
        MenuButton(c.settingsBtn, "SettingsBtn");
        MenuButton(c.helpBtn, "HelpBtn");
        MenuButton(c.chatBtn, "ChatBtn");
        MenuButton(c.BuyGoldBtn, "BuyGoldBtn");
        Key(c.settingsBtn.GetComponentInChildren<Text>(true), "MainMenu.Settings");
        Key(c.chatBtn.GetComponentInChildren<Text>(true), "MainMenu.Chat");
        Key(c.BuyGoldBtn.GetComponentInChildren<Text>(true), "MainMenu.BuyGold");

        // Row items and windows find it by name to play the opening sound.
        new GameObject(UnityConstants.OpenWinFXAudioSource).AddComponent<AudioSource>().transform.SetParent(c.transform, false);
        musicManager.musics = new[] { new AudioClip { name = "music" } };
        FinishShell();
    }

    // ---- the space views: station (the default view), map, real-time battle ----

    void WireStation()
    {
        Replace(ref canvas.spaceStationModalWindow, spaceStation.gameObject);
        var s = spaceStation;
        stationCamera.gameObject.AddComponent<Camera>();
        Replace(ref s.spaceStationModal, s.gameObject);
        s.Selection.gameObject.AddComponent<MeshRenderer>();
        // The module icons and the level label are prefabs, copied onto the station.
        Keep(s.NoEnougthResourcesIcon, s.WorkingIcon, s.damageRadiusPrefab, s.armamentRadiusPrefab);
        Keep(s.moduleLvlPrefab, s.ProgressBarPrefab);
        Child(s.moduleLvlPrefab, "Level").AddComponent<TextMesh>();
        s.ProgressBarPrefab.AddComponent<RectTransform>();
        Child(s.ProgressBarPrefab, "Text").AddComponent<Text>();
        Child(s.ProgressBarPrefab, "Bar").AddComponent<LayoutElement>();
        // The buildings' icons sit on the station's UI canvas, which draws through the UI camera.
        s.SpaceStationUI.AddComponent<Canvas>().worldCamera = ui3DCamera.ui3DCamera;
        s.BuildingsUIPlace.transform.SetParent(s.SpaceStationUI.transform, false);
        // One model per module type: ModuleComponents.ModelIndex is the type's number.
        foreach (ModuleType type in System.Enum.GetValues(typeof(ModuleType)))
        {
            while (s.buildings3dPrefabs.Count <= (int)type)
            {
                s.buildings3dPrefabs.Add(null);
            }
            var model = Prefab("Module" + type);
            // The model's shield mesh, shown while the station is protected.
            Child(model, "Shield").SetActive(false);
            s.buildings3dPrefabs[(int)type] = model.AddComponent<SelectableToCameraObject>();
        }
        FinishStation();
    }

    void WireMap()
    {
        Replace(ref canvas.mapModalWindow, map.gameObject);
        // The map draws through the map camera's object, its UI on a canvas of its own.
        Drop(map.mapCamera.gameObject);
        map.mapCamera = mapCamera.gameObject.AddComponent<Camera>();
        map.mapUIPlace.AddComponent<Canvas>().worldCamera = ui3DCamera.ui3DCamera;
        // A galaxy's region shows the galaxy's name.
        Child(map.regionPrefab.gameObject, "Name").AddComponent<TextMesh>();
        Replace(ref map.mapModalWindow, map.gameObject);
        Replace(ref map.spaceStationModalWindow, spaceStation.gameObject);
        Replace(ref map.battleModalWindow, canvas.battleModalWindow);
        FinishMap();
    }

    void WireBattle()
    {
        // The old battle window: the scene keeps it closed (the station redraws only while it is).
        canvas.battleModalWindow.name = "BattleModalWindow";
        canvas.battleModalWindow.SetActive(false);
        var b = realtimeBattle;
        battleCamera.gameObject.AddComponent<Camera>();
        Replace(ref b.spaceStationModalWindow, spaceStation.gameObject);
        // One model per ship type: ShipComponents.ModelIndex is the type's number.
        foreach (ShipType type in System.Enum.GetValues(typeof(ShipType)))
        {
            while (b.ShipPrefabs.Count <= (int)type)
            {
                b.ShipPrefabs.Add(null);
            }
            b.ShipPrefabs[(int)type] = Prefab("Ship" + type);
        }
        b.ExplosionPrefabs.Add(Prefab("Explosion"));
        FinishBattle();
    }

    // ---- the windows the menu opens ----

    void WireModules()
    {
        var w = Window<Modules>(canvas.modules, "Modules");
        w.constructNewModuleBtn.onClick.AddListener(w.OnConstructNewModuleBtnClick);
        w.showOnMapBtn.onClick.AddListener(w.OnShowOnMapButtonClick);
        // The selector's rows are in the scene, one per module type.
        foreach (ModuleType type in System.Enum.GetValues(typeof(ModuleType)))
        {
            Row<ModuleItem>(canvas.moduleSelector.moduleTypesContent, "ModuleItem");
        }
        FinishModules(w);
    }

    void WireTech()
    {
        // TechTree finds the window by the name "Tech".
        var w = Window<Tech>(canvas.tech, "Tech");
        FinishTech(w);
    }

    void WireShips()
    {
        // Map holds the same Ships window the canvas opens.
        Drop(map.ships.gameObject);
        var w = map.ships = Window<Ships>(canvas.ships, "Ships");
        w.constructShipBtn.onClick.AddListener(w.OnConstructShipBtnClick);
        w.changeFleetTacticsBtn.onClick.AddListener(w.OnChangeFleetTacticsBtnClick);
        w.formFleetBtn.onClick.AddListener(w.OnFormFleetBtnClick);
        w.showFleetOnMapBtn.onClick.AddListener(w.OnShowFleetOnTheMapClick);
        w.disbandFleedBtn.onClick.AddListener(w.OnDisbandFleetBtnClick);
        // One row per ship type in the fleet's list.
        foreach (ShipType type in System.Enum.GetValues(typeof(ShipType)))
        {
            Row<ShipInFleetItem>(w.fleetShipsContent, "ShipInFleetItem");
        }
        // DragShip and DragTactic find these by name.
        var tactics = canvas.shipsTactics;
        tactics.waveRows.name = "WavesRows";
        new GameObject("DragArea").AddComponent<RectTransform>().SetParent(tactics.transform, false);
        FinishShips(w);
    }

    void WireAlliances()
    {
        var w = Window<Alliances>(canvas.alliances, "Alliances");
        // The join requirements' two rows, then the create requirements' two.
        Place(w.allianceRequirements, w.joinRequirements.transform, w.createRequirements.transform);
        Row<AllianceRequirementItem>(w.joinRequirements, "Requirement1");
        Row<AllianceRequirementItem>(w.joinRequirements, "Requirement2");
        Row<AllianceRequirementItem>(w.createRequirements, "Requirement3");
        Row<AllianceRequirementItem>(w.createRequirements, "Requirement4");
        // These buttons show their label and the price in imperials.
        foreach (var button in new[] { w.createAllianceBtn, w.joinAllianceBtn, w.leaveAllianceBtn })
        {
            Child(button.gameObject, "ImpTxt").AddComponent<Text>();
        }
        w.createAllianceBtn.onClick.AddListener(w.OnCreateAllianceBtnClick);
        w.joinAllianceBtn.onClick.AddListener(w.OnJoinAllianceBtnClick);
        w.leaveAllianceBtn.onClick.AddListener(w.OnLeaveAllianceBtnClick);
        w.applicantCommanderNameBtn.onClick.AddListener(w.OnApplicationCommanderBtnClick);
        w.yesBtn.onClick.AddListener(w.OnYesBtnClick);
        w.noBtn.onClick.AddListener(w.OnNoBtnClick);
        FinishAlliances(w);
    }

    void WireHonours()
    {
        var w = Window<Honours>(canvas.honours, "Honours");
        w.alliancesOverallBtn.onClick.AddListener(w.OnAlliancesOverallBtnClick);
        w.commandersOverallBtn.onClick.AddListener(w.OnCommandersOverallBtnClick);
        FinishHonours(w);
    }

    void WireMailbox()
    {
        var w = Window<Mailbox>(canvas.mailbox, "Mailbox");
        w.yesBtn.onClick.AddListener(w.OnYesBtnClick);
        w.noBtn.onClick.AddListener(w.OnNoBtnClick);
        w.replyBtn.onClick.AddListener(w.OnReplyBtnClick);
        FinishMailbox(w);
    }

    void WireSettings()
    {
        var w = Window<Settings>(canvas.settings, "Settings");
        // The pages and the buttons that switch to them.
        Place(SettingsPage(w, "General"), w.lbEmail, w.inEmail, w.bnEmail, w.bnWriteQuestion, w.isTutorial);
        Place(SettingsPage(w, "Graphics"), w.lbCameraInertia, w.isAF, w.isVSync, w.lbAA, w.isSP, w.lbTQ, w.lbLQ, w.lbShadows,
            w.lbShadowsResolution, w.isShadowProjection, w.lbShadowDistance, w.lbShadowCascades);
        Place(SettingsPage(w, "Sound"), w.slCommonVol, w.slMusicVol, w.slEffectsVol, w.slUIVol);
        // Each slider sits in a row with its label, its value and its maximum.
        foreach (var slider in w.pagesContainer.GetComponentsInChildren<Slider>(true))
        {
            var row = Child(slider.transform.parent.gameObject, slider.name + "Row");
            foreach (var part in new[] { "Label", "Value", "Max" })
            {
                Child(row, part).AddComponent<Text>();
            }
            slider.transform.SetParent(row.transform, false);
        }
        // The ranges of the sliders whose value IUMobileSettings stores as an int (the volumes keep 0..1): camera
        // inertia 0..2 (the map camera's three modes), anti-aliasing's power of two 0..3 (1x..8x), texture quality
        // 0..3 (3 - masterTextureLimit), pixel lights 0..4, ShadowQuality's and ShadowResolution's members, the
        // shadow distance 0..150 and 0..4 cascades.
        var maxima = new[] { (w.lbCameraInertia, 2), (w.lbAA, 3), (w.lbTQ, 3), (w.lbLQ, 4), (w.lbShadows, (int)ShadowQuality.All),
            (w.lbShadowsResolution, (int)ShadowResolution.VeryHigh), (w.lbShadowDistance, 150), (w.lbShadowCascades, 4) };
        foreach (var (slider, max) in maxima)
        {
            slider.maxValue = max;
            slider.wholeNumbers = true;
        }
        Place(SettingsPage(w, "Notifications"), w.isPushNotification, w.isNewsEmail, w.isUpdatesEmail);
        // CloseWindows leaves the settings window as it is: the scene keeps it closed.
        canvas.settings.SetActive(false);
        FinishSettings(w);
    }

    void WireCraft()
    {
        var w = Window<CraftWindowScript>(canvas.craft, "Craft");
        // The select button shows the chosen item's picture in its second Image.
        Child(w.bnSelectCraftItem.gameObject, "ItemImg").AddComponent<Image>();
        // The craft button's second text tells the time or why crafting is impossible.
        Child(w.bnCraft.gameObject, "TimeTxt").AddComponent<Text>();
        FinishCraft(w);
    }

    void WireCards()
    {
        FinishCards();
    }

    void WireChat()
    {
        // The chat window is the chat client's object: the queued chat events are dispatched while it is open.
        Replace(ref canvas.chatModalWindow, chatClient.gameObject);
        FinishChat();
    }

    // ---- windows other windows open: profile, object info, selectors, dialogs ----

    void WireDialogs()
    {
        // The object info's make and buy buttons show their label, then the time or the price with its icon.
        var info = canvas.objectInfo;
        Place(info.bnMake.gameObject, info.makeBtnTime, info.makeBtnClocksImage);
        Place(info.bnBuyCompleted.gameObject, info.instantMakeImp, info.instantMakeBtnImpImage);
        Child(info.bnUpgrade.gameObject, "TimeTxt").AddComponent<Text>();

        // The older single-purpose info windows; each finds itself by its name.
        Window<ModuleInfo>(NewWindow("ModuleInfo"), "ModuleInfo");
        Window<ShipInfo>(NewWindow("ShipInfo"), "ShipInfo");
        Window<TechInfo>(NewWindow("TechInfo"), "TechInfo");
        FinishDialogs();
    }

    void WireGuides()
    {
        FinishGuides();
    }

    partial void FinishShell();
    partial void FinishStation();
    partial void FinishMap();
    partial void FinishBattle();
    partial void FinishModules(Modules window);
    partial void FinishTech(Tech window);
    partial void FinishShips(Ships window);
    partial void FinishAlliances(Alliances window);
    partial void FinishHonours(Honours window);
    partial void FinishMailbox(Mailbox window);
    partial void FinishSettings(Settings window);
    partial void FinishCraft(CraftWindowScript window);
    partial void FinishCards();
    partial void FinishChat();
    partial void FinishDialogs();
    partial void FinishGuides();

    // ---- helpers ----

    /// <summary>Names the window's GameObject and puts the script on it, with its fields filled as the scene would.</summary>
    protected static T Window<T>(GameObject window, string name) where T : Component
    {
        window.name = name;
        T script = window.AddComponent<T>();
        SceneManager.Fill(script);
        return script;
    }

    /// <summary>A prefab of the scene's lists, kept out of the scene.</summary>
    protected GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.transform.SetParent(prefabs.transform, false);
        return prefab;
    }

    /// <summary>Moves objects loading put in the scene among the prefabs, where the scene file holds them.</summary>
    protected void Keep(params GameObject[] objects)
    {
        foreach (var go in objects)
        {
            go.transform.SetParent(prefabs.transform, false);
        }
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>A row the scene holds in a list: the script on a new child, its fields filled.</summary>
    protected static T Row<T>(GameObject list, string name) where T : Component
    {
        return Window<T>(Child(list, name), name);
    }

    static GameObject SettingsPage(Settings settings, string name)
    {
        var page = Child(settings.pagesContainer, name + "Page");
        var button = NewButton(settings.buttonsContainer, name + "Btn", () => { });
        Key(button.GetComponentInChildren<Text>(true), "Settings." + name);
        settings.buttonsWithPages.Add(new ButtonToPage { button = button, page = page });
        return page;
    }

    /// <summary>A closed window of the canvas, for the windows the canvas holds no field for.</summary>
    protected GameObject NewWindow(string name)
    {
        var window = new GameObject(name);
        window.SetActive(false);
        window.transform.SetParent(canvas.transform, false);
        return window;
    }

    /// <summary>Points the field at the scene's own object and drops the placeholder that loading made for it.</summary>
    protected static void Replace(ref GameObject field, GameObject actual)
    {
        Drop(field);
        field = actual;
    }

    /// <summary>Destroys a placeholder loading made; off at once, so that its scripts never wake.</summary>
    protected static void Drop(GameObject placeholder)
    {
        placeholder.SetActive(false);
        Object.Destroy(placeholder);
    }

    void MenuButton(Button button, string name)
    {
        // OnMainMenuBtnClick switches on the button's name; the highlight hides through the button's CanvasGroup.
        button.name = name;
        button.gameObject.AddComponent<CanvasGroup>();
        button.transform.SetParent(canvas.menu.transform, false);
        button.onClick.AddListener(() => canvas.OnMainMenuBtnClick(button));
    }

    protected static Button NewButton(GameObject panel, string name, UnityAction onClick)
    {
        var go = new GameObject(name);
        go.transform.SetParent(panel.transform, false);
        var button = go.AddComponent<Button>();
        button.targetGraphic = go.AddComponent<Image>();
        new GameObject("Text").AddComponent<Text>().transform.SetParent(go.transform, false);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>The label key set in the editor on a text the code does not set.</summary>
    protected static void Key(Text text, string key)
    {
        text.gameObject.AddComponent<LocalizeText>().LocalizationKey = key;
    }

    protected static void Place(GameObject panel, params Component[] controls)
    {
        foreach (var control in controls)
        {
            control.transform.SetParent(panel.transform, false);
        }
    }
}
