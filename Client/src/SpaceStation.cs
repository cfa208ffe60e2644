/*
 * Shows a user's space station as a grid of 3D module objects and lets the player place a new
 * module or move an existing one, then sends the result to the server. Fill reads the
 * repositories, fetches star info over PhotonClient when the user has a star, and FillModules
 * rebuilds every object from scratch after Clean. While ModuleForBuild is set the component is in
 * placement mode: taps snap the chosen object to a whole-number cell, the Selection tint shows
 * whether the spot passes verification, and Build or Cancel ends the mode. Outside that mode, taps
 * open module info, long presses start a move, and icons and progress bars follow their modules on
 * screen through moduleUI and UpdateUIPlaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

public class SpaceStation : MonoBehaviour
{
    public GameObject spaceStationModal;
    public GameObject modulesPlace;
    public SpaceStationCamera spaceCamera;
    public List<SelectableToCameraObject> buildings3dPrefabs;
    public Button RotateButtonPrefab;
    public Vector3 rotateButtonOffset = new Vector3(0, -0.5f, 0);
    public GameObject BuildingsUIPlace;
    public GameObject ProgressBarPrefab;
    public GameObject damageRadiusPrefab;
    public GameObject armamentRadiusPrefab;
    public GameObject moduleLvlPrefab;
    public GameObject NoEnougthResourcesIcon;
    public GameObject WorkingIcon;
    public GameObject guideItem;
    public Button BuildButton;
    public Button CancelButton;
    public Transform Selection;
    public GameObject SpaceStationUI;

    /// <summary>
    /// Maps each screen-space UI element (icon, progress bar, rotate button) to the world transform
    /// it must track; UpdateUIPlaces walks this map.
    /// </summary>
    Dictionary<GameObject, Transform> moduleUI = new Dictionary<GameObject, Transform>();
    SelectableToCameraObject selectedModule;
    /// <summary>
    /// Lets a raycast hit be turned back into its Module; keys are the spawned objects' transforms.
    /// </summary>
    Dictionary<Transform, Module> createdModules = new Dictionary<Transform, Module>();
    /// <summary>
    /// Progress bars refreshed every frame, keyed by the module whose timer they show.
    /// </summary>
    Dictionary<Module, GameObject> createdProgressBars = new Dictionary<Module, GameObject>();
    /// <summary>
    /// The shown user's modules minus the one being placed, so verification doesn't treat the
    /// moving module as an obstacle to itself.
    /// </summary>
    List<Module> modules;

    Ship shipUnderConstruction;

    Vector3 prevCamPos = Vector3.zero;
    float prevCamSize = 0.222340f;
    Vector3 pointerDownPosition = Vector3.zero;
    DateTime pointerDownTime = DateTime.Now;
    ChangeChecker checker = new ChangeChecker();

    /// <summary>
    /// Passed to the server with ConstructModule; set by ShowForConstruct and kept until the next
    /// call to it.
    /// </summary>
    bool IsBuyCompleted = false;
    /// <summary>
    /// Non-null means placement mode. Id 0 marks a module still to be built, and any other Id marks
    /// a move of an existing one.
    /// </summary>
    Module ModuleForBuild;
    Action<bool, string, int> BuildCallback = null;
    /// <summary>
    /// Saved when a move starts so Cancel or OnDisable can put the module's coordinates and
    /// rotation back.
    /// </summary>
    int beginingModulePositionX, beginingModulePositionY;
    ModuleRotation beginingModuleRotation;

    /// <summary>
    /// Holds the running rotation so the rotate button can't start a second one until it finishes.
    /// </summary>
    Coroutine rotCoroutine;
    Camera uiCamera = null;
    /// <summary>
    /// Whose station is shown; Fill treats 0 as the logged-in user.
    /// </summary>
    int userId;

    void Awake()
    {
        BuildingsUIPlace.SetActive(true);
        uiCamera = BuildingsUIPlace.GetComponentInParent<Canvas>().worldCamera;

        if (IUMobileApp.User != null)
        {
            userId = IUMobileApp.User.Id;
        }

        ChangeNotifier.AddListener(checker, typeof(Module), typeof(User));

        // Build sends a construct request for Id 0 and a relocate request otherwise, using the
        // coordinates and rotation the placement steps wrote into ModuleForBuild.
        BuildButton.onClick.SetListener(() =>
        {
            if (ModuleForBuild != null)
            {
                if (ModuleForBuild.Id == 0)
                {
                    PhotonClient.Instance.SendRequest<int>(RequestCode.ConstructModule, (bool isDispatched, string msg, int dummy) =>
                    {
                        // Only on success is placement mode left and the station redrawn;
                        // otherwise the module stays selected so the player can retry or cancel.
                        if (isDispatched)
                        {
                            ModuleForBuild = null;
                            Fill();

                            // The caller's callback runs only after a successful request, and
                            // after the redraw.
                            if (BuildCallback != null)
                            {
                                BuildCallback(isDispatched, msg, dummy);
                            }
                        }
                    },
                    new object[] { ModuleForBuild.Type, IsBuyCompleted, ModuleForBuild.CoordX, ModuleForBuild.CoordY, ModuleForBuild.Rotation });
                }
                else
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.RelocateModule, (bool isDispatched, string msg, bool dummy) =>
                    {
                        if (isDispatched)
                        {
                            ModuleForBuild = null;
                            Fill();

                            if (BuildCallback != null)
                            {
                                BuildCallback(isDispatched, msg, 0);
                            }
                        }
                    },
                    new object[] { ModuleForBuild.Id, ModuleForBuild.CoordX, ModuleForBuild.CoordY, ModuleForBuild.Rotation });
                }
            }
        });
        // Only a move has saved coordinates to restore; a new module (Id 0) exists only on the
        // client and is simply dropped by the redraw.
        CancelButton.onClick.SetListener(() =>
        {
            if (ModuleForBuild != null && ModuleForBuild.Id != 0)
            {
                ModuleForBuild.CoordX = beginingModulePositionX;
                ModuleForBuild.CoordY = beginingModulePositionY;
                ModuleForBuild.Rotation = beginingModuleRotation;
            }
            ModuleForBuild = null;
            Fill();
        });

        Fill();
    }

    void OnEnable()
    {
        SpaceStationUI.SetActive(true);
        BuildingsUIPlace.SetActive(true);
        // Selection stays hidden until FillModules turns it on for placement mode.
        Selection.gameObject.SetActive(false);
        ModuleForBuild = null;
        UpdateUIPlaces();
    }

    void OnDisable()
    {
        // Leaving the station cancels a move: the module goes back to where the server has it.
        if (ModuleForBuild != null && ModuleForBuild.Id != 0)
        {
            ModuleForBuild.CoordX = beginingModulePositionX;
            ModuleForBuild.CoordY = beginingModulePositionY;
            ModuleForBuild.Rotation = beginingModuleRotation;
        }
        ModuleForBuild = null;

        // Resets to the logged-in user so a later opening shows their own station unless
        // ShowForUser picks another.
        if (IUMobileApp.User != null)
        {
            userId = IUMobileApp.User.Id;
        }
        if (BuildingsUIPlace)
        {
            BuildingsUIPlace.SetActive(false);
        }
        if (SpaceStationUI)
        {
            SpaceStationUI.SetActive(false);
        }

        // Redraws in normal mode so the restored or dropped module is shown correctly next time.
        Fill();
    }

    void Update()
    {
        RefreshProgressBars();

        // Repository changes trigger a redraw only outside placement mode and while the battle
        // window is closed, so an in-progress placement isn't rebuilt under the player.
        if (checker.IsUpdated && ModuleForBuild == null && !FindObjectOfType<MainCanvas>().battleModalWindow.activeInHierarchy)
        {
            Fill();
        }

        if (!UnityUtils.IsCursorOrTouchUnderUI())
        {
            bool longPressHandled = false;

            // Records where and when the press began; both the long-press and the tap checks need
            // the pointer to still be near this point.
            if (Input.GetMouseButtonDown(0))
            {
                pointerDownPosition = Input.mousePosition;
                pointerDownTime = DateTime.Now;
            }

            if (Input.GetMouseButton(0))
            {
                // A press held for half a second counts as a long press and starts moving the
                // module under the pointer.
                if ((DateTime.Now - pointerDownTime).TotalSeconds >= 0.5)
                {
                    if (UnityUtils.IsOnPointerDownPosition(pointerDownPosition))
                    {
                        RaycastHit hit;
                        if (Physics.Raycast(spaceCamera.thisCamera.ScreenPointToRay(Input.mousePosition), out hit))
                        {
                            // The collider may sit above or below the SelectableToCameraObject in
                            // the hierarchy, so both directions are searched.
                            SelectableToCameraObject selectableObj = hit.collider.GetComponentInChildren<SelectableToCameraObject>();
                            if (selectableObj == null)
                            {
                                selectableObj = hit.collider.GetComponentInParent<SelectableToCameraObject>();
                            }
                            if (selectableObj != null)
                            {
                                if (createdModules.ContainsKey(selectableObj.transform))
                                {
                                    Module module = createdModules[selectableObj.transform];
                                    OnModuleLongClick(module);
                                }
                            }
                        }
                    }
                    // Restarting the timer makes a held press fire again only after another half
                    // second, and the flag keeps this frame from also being read as a tap.
                    pointerDownTime = DateTime.Now;
                    longPressHandled = true;
                }
            }

            if (!longPressHandled && Input.GetMouseButtonUp(0))
            {
                if (UnityUtils.IsOnPointerDownPosition(pointerDownPosition))
                {
                    RaycastHit hit;
                    if (Physics.Raycast(spaceCamera.thisCamera.ScreenPointToRay(Input.mousePosition), out hit))
                    {
                        // In placement mode a tap moves the selected object instead of selecting,
                        // snapping to whole cells, e.g. a hit at (3.6, 0.2, -1.4) becomes (4, 0,
                        // -1).
                        if (ModuleForBuild != null)
                        {
                            selectedModule.transform.position = new Vector3(Mathf.RoundToInt(hit.point.x), 0, Mathf.RoundToInt(hit.point.z));

                            Selection.transform.position = new Vector3(Mathf.RoundToInt(hit.point.x), 0, Mathf.RoundToInt(hit.point.z));
                            
                            // This is the same Module instance as ModuleForBuild, so the
                            // coordinates written here are the ones Build sends; world x becomes
                            // CoordX and world z becomes CoordY.
                            Module selModule = createdModules[selectedModule.transform];
                            selModule.CoordX = (int)selectedModule.transform.position.x;
                            selModule.CoordY = (int)selectedModule.transform.position.z;
                            VerifySelectedModule(selModule);
                        }
                        else
                        {
                            SelectableToCameraObject selectableObj = hit.collider.GetComponentInChildren<SelectableToCameraObject>();
                            if (selectableObj == null)
                            {
                                selectableObj = hit.collider.GetComponentInParent<SelectableToCameraObject>();
                            }
                            if (selectableObj != null)
                            {
                                if (createdModules.ContainsKey(selectableObj.transform))
                                {
                                    Module module = createdModules[selectableObj.transform];
                                    OnModuleClick(module);
                                }
                            }

                        }
                    }
                }
            }
        }

        // Any touch or click may have panned the camera, so the screen UI is repositioned.
        if (Input.touchCount > 0 || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            UpdateUIPlaces();
        }
    }

    void LateUpdate()
    {
        // Repositions UI only when the camera has moved or zoomed since the last frame, then
        // remembers the new state.
        if (prevCamPos != spaceCamera.transform.position || prevCamSize != spaceCamera.thisCamera.orthographicSize)
        {
            UpdateUIPlaces();
            prevCamPos = spaceCamera.transform.position;
            prevCamSize = spaceCamera.thisCamera.orthographicSize;
        }
    }

    /// <summary>
    /// Pins each UI element to its module by projecting the module position, shifted by
    /// rotateButtonOffset, into screen space through the station camera.
    /// </summary>
    void UpdateUIPlaces()
    {
        foreach (var pair in moduleUI)
        {
            if (uiCamera == null)
            {
                // With no UI camera the canvas works in screen pixels, so the screen point is used
                // as is.
                pair.Key.transform.position = RectTransformUtility.WorldToScreenPoint(spaceCamera.thisCamera, pair.Value.position + rotateButtonOffset);
            }
            else
            {
                if (pair.Value)
                {
                    // With a UI camera the screen point, which has no depth, is turned into a
                    // world point on that camera and then pushed 10 units along world forward;
                    // destroyed targets are skipped.
                    var screenPos = RectTransformUtility.WorldToScreenPoint(spaceCamera.thisCamera, pair.Value.position + rotateButtonOffset);
                    var newPos = uiCamera.ScreenToWorldPoint(screenPos);
                    newPos = Vector3.forward * 10 + newPos;
                    
                    pair.Key.transform.position = newPos;
                }
            }
        }
    }

    /// <summary>
    /// Destroys every spawned object and clears all three maps so FillModules can rebuild without
    /// stale entries; also returns the buttons and guide to their normal-mode state.
    /// </summary>
    void Clean()
    {
        modulesPlace.DeleteChildrenOnly();
        BuildingsUIPlace.DeleteChildrenOnly();
        moduleUI.Clear();
        createdModules.Clear();
        createdProgressBars.Clear();
        BuildButton.gameObject.SetActive(false);
        CancelButton.gameObject.SetActive(false);
        guideItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Enters placement mode for a new module of the given type, starting at the first free cell
    /// with rotation 0 and Id 0.
    /// </summary>
    public void ShowForConstruct(GameObject parentWindow, ModuleType modType, bool isBuyCompleted = false, Action<bool, string, int> callback = null)
    {
        IsBuyCompleted = isBuyCompleted;
        BuildCallback = callback;

        var mainCanvas = FindObjectOfType<MainCanvas>();
        mainCanvas.OpenWindow(spaceStationModal);

        Vector2 freePlace = GetFreePlace();
        Fill(new Module()
        {
            CoordX = (int)freePlace.x,
            CoordY = (int)freePlace.y,
            Id = 0,
            Rotation = ModuleRotation.Deg0,
            Type = modType,
            UserId = IUMobileApp.User.Id,
            Level = 0
        });
    }

    /// <summary>
    /// Enters placement mode for an existing module loaded from the repository; the callback is
    /// called after a successful relocate.
    /// </summary>
    public void ShowForReplace(GameObject parentWindow, int _moduleId, Action<bool, string, int> callback)
    {
        BuildCallback = callback;
        var mainCanvas = FindObjectOfType<MainCanvas>();
        mainCanvas.OpenWindow(spaceStationModal);
        Module module = IUMobileApp.Repo.ModuleRepo.GetById(_moduleId);

        // Kept so Cancel, or leaving the station, can restore the module, which FillModules draws
        // from this same instance while it is being moved.
        beginingModulePositionX = module.CoordX;
        beginingModulePositionY = module.CoordY;
        beginingModuleRotation = module.Rotation;
        Fill(module);
    }

    /// <summary>
    /// Scans rows y = 0..99 and, within each, x = 0..99, returning the first cell that no module
    /// has as its own coordinates, e.g. modules at (0,0) and (1,0) give (2,0). Only the anchor cell
    /// is compared, not size or rotation, and (0,0) is returned if all 10,000 cells are taken.
    /// </summary>
    Vector2 GetFreePlace()
    {
        var modules = IUMobileApp.Repo.ModuleRepo.GetUserModules(IUMobileApp.User.Id).ToList();

        for (int y = 0; y < 100; y++)
        {
            for (int x = 0; x < 100; x++)
            {
                var isOccupied = modules.Exists(m => m.CoordX == x && m.CoordY == y);
                if (!isOccupied)
                {
                    return new Vector2(x, y);
                }
            }
        }

        return Vector2.zero;
    }

    /// <summary>
    /// Shows another user's station by changing userId before the redraw.
    /// </summary>
    public void ShowForUser(GameObject parentWindow, int _userId)
    {
        userId = _userId;
        var mainCanvas = FindObjectOfType<MainCanvas>();
        mainCanvas.OpenWindow(spaceStationModal);
        Fill();
    }

    /// <summary>
    /// Does nothing except reposition UI until a user is logged in and data is loaded. The
    /// moduleForBuild argument, when given, starts placement mode inside FillModules.
    /// </summary>
    void Fill(Module moduleForBuild = null)
    {
        if (IUMobileApp.User != null && IUMobileApp.IsDataLoaded)
        {
            if (userId == 0)
            {
                userId = IUMobileApp.User.Id;
            }

            // The ship timer always belongs to the logged-in user, whichever station is shown.
            shipUnderConstruction = IUMobileApp.Repo.ShipRepo.GetUserShipUnderConstruction(IUMobileApp.User.Id);

            User user = IUMobileApp.Repo.UserRepo.GetById(userId);
            if (user != null)
            {
                if (user.StarId.HasValue)
                {
                    // With a star the rebuild waits for the server's star info, so the objects
                    // appear only when the reply arrives, and UI placement is scheduled again for
                    // them.
                    PhotonClient.Instance.SendRequest<Star>(RequestCode.GetStarInfo, (isDispatched, msg, star) =>
                    {
                        FillModules(user, star, moduleForBuild);
                        this.DoAfterUpdate(UpdateUIPlaces);
                    }, new object[]{
                        user.StarId.Value
                    });
                }
                else
                {
                    FillModules(user, null, moduleForBuild);
                }
            }
            else
            {
                // An unknown user gets an empty station.
                Clean();
            }
        }
        this.DoAfterUpdate(UpdateUIPlaces);
    }

    private void FillModules(User user, Star star, Module moduleForBuild = null)
    {
        // Reloads the shown user's modules; the module being placed is removed by Id so it is
        // drawn once, from the ModuleForBuild instance, and not counted by verification.
        modules = IUMobileApp.Repo.ModuleRepo.GetUserModules(userId).ToList();
        if (moduleForBuild != null)
        {
            ModuleForBuild = moduleForBuild;
            modules.RemoveAll(x => x.Id == moduleForBuild.Id);
        }
        Clean();

        IEnumerable<Module> iter = modules;
        if (ModuleForBuild != null)
        {
            // The module being placed is drawn together with the stored ones.
            iter = modules.Union(new List<Module>() { ModuleForBuild });
        }

        var mcs = IUMobileApp.Repo.ModuleComponentsRepo.GetAll().ToList();
        foreach (var module in iter)
        {
            // Each module's type picks its components entry, whose ModelIndex selects the prefab.
            var mc = mcs.Find(x => x.Type == module.Type);
            var moduleObject = modulesPlace.AddChild(buildings3dPrefabs[mc.ModelIndex]);

            if (!Calculator.IsConnectionChamber(mc.Type))
            {
                // Connection chambers get no level label; others get one offset half a cell back
                // on both axes.
                var mLvl = modulesPlace.AddChild(moduleLvlPrefab);
                mLvl.GetComponentInChildren<TextMesh>(true).text = Calculator.GetModuleTrueLevel(module).ToString();
                mLvl.transform.localPosition = new Vector3(module.CoordX - 0.5f, 0, module.CoordY - 0.5f);
            }

            moduleObject.transform.localPosition = new Vector3(module.CoordX, 0, module.CoordY);
            moduleObject.name = module.Id.ToString();
            // The rotation enum's integer value is used directly as degrees about the vertical
            // axis.
            moduleObject.transform.Rotate(0, (int)module.Rotation, 0);

            // During placement every module with armament or armour shows its range; the scale is
            // the diameter, e.g. radius 3 gives scale 6.
            if (ModuleForBuild != null)
            {

                if (mc.ArmamentType.HasValue)
                {
                    var damageRad = moduleObject.gameObject.AddChild(damageRadiusPrefab);
                    damageRad.transform.localScale = 1f * (Vector3.one * Calculator.GetArmamentRadius(mc.ArmamentType) * 2);
                    damageRad.SetActive(true);
                    damageRad.name = "Radius";
                }

                if (mc.ArmourType.HasValue)
                {
                    var armamentRad = moduleObject.gameObject.AddChild(armamentRadiusPrefab);
                    armamentRad.transform.localScale = 1f * (Vector3.one * Calculator.GetArmourRadius(mc.ArmourType) * 2);
                    armamentRad.SetActive(true);
                    armamentRad.name = "Radius";
                }
            }

            if (module.Type == ModuleType.SpaceStation && user.ProtectionEndDate > SharedTime.Now)
            {
                // Shows the station's shield while protection lasts; the model must have a child
                // named "Shield", because First throws if none matches.
                moduleObject.gameObject.GetComponentsInChildren<Transform>(true).First(x => x.name == "Shield").gameObject.SetActive(true);
            }

            createdModules.Add(moduleObject.transform, module);

            // Marks the object of the module being placed and moves the selection marker onto it.
            if (ModuleForBuild != null && module.Id == ModuleForBuild.Id)
            {
                selectedModule = moduleObject;
                Selection.gameObject.transform.position = selectedModule.transform.position;
            }

            // Status icons and progress bars appear only outside placement mode.
            if (ModuleForBuild == null)
            {
                //UI place
                GameObject uiObject = null;
                // Each resource producer shows the no-resources icon when there is no star info or
                // the star has none of its resource left, otherwise the working icon.
                if (module.Type == ModuleType.SilverMinerDrone)
                {
                    if (star == null || star.Silver <= 0)
                    {
                        uiObject = BuildingsUIPlace.AddChild(NoEnougthResourcesIcon);
                    }
                    else
                    {
                        uiObject = BuildingsUIPlace.AddChild(WorkingIcon);
                    }

                    moduleUI.Add(uiObject, moduleObject.transform);
                }
                else if (module.Type == ModuleType.HeliumExtractor)
                {
                    if (star == null || star.Helium <= 0)
                    {
                        uiObject = BuildingsUIPlace.AddChild(NoEnougthResourcesIcon);
                    }
                    else
                    {
                        uiObject = BuildingsUIPlace.AddChild(WorkingIcon);
                    }

                    moduleUI.Add(uiObject, moduleObject.transform);
                }
                else if (module.Type == ModuleType.ElectronicsFactory)
                {
                    if (star == null || star.Electronics <= 0)
                    {
                        uiObject = BuildingsUIPlace.AddChild(NoEnougthResourcesIcon);
                    }
                    else
                    {
                        uiObject = BuildingsUIPlace.AddChild(WorkingIcon);
                    }

                    moduleUI.Add(uiObject, moduleObject.transform);
                }
                else if (module.Type == ModuleType.AlloyWorks)
                {
                    if (star == null || star.Alloys <= 0)
                    {
                        uiObject = BuildingsUIPlace.AddChild(NoEnougthResourcesIcon);
                    }
                    else
                    {
                        uiObject = BuildingsUIPlace.AddChild(WorkingIcon);
                    }

                    moduleUI.Add(uiObject, moduleObject.transform);
                }
                else if (module.Type == ModuleType.Spaceshipyard && !module.IsUnderConstruction && IUMobileApp.Repo.ShipRepo.GetUserShipUnderConstruction(user.Id) != null)
                {
                    var progressBar = BuildingsUIPlace.AddChild(ProgressBarPrefab);
                    moduleUI.Add(progressBar, moduleObject.transform);
                    createdProgressBars.Add(module, progressBar);
                }
                if (module.IsUnderConstruction)
                {
                    var progressBar = BuildingsUIPlace.AddChild(ProgressBarPrefab);
                    moduleUI.Add(progressBar, moduleObject.transform);
                    createdProgressBars.Add(module, progressBar);
                }
            }
        }

        // Selection, Build, Cancel and the guide switch with the mode, and the Build label tells
        // construct from relocate by Id.
        Selection.gameObject.SetActive(ModuleForBuild != null);

        BuildButton.gameObject.SetActive(ModuleForBuild != null);
        guideItem.gameObject.SetActive(ModuleForBuild == null);
        if (ModuleForBuild != null)
        {
            if (ModuleForBuild.Id == 0)
            {
                BuildButton.GetComponentInChildren<Text>().text = UnityUtils.Localize("Modules.ConstructNewModule");
            }
            else
            {
                BuildButton.GetComponentInChildren<Text>().text = UnityUtils.Localize("Modules.RelocateModule");
            }
        }
        CancelButton.gameObject.SetActive(ModuleForBuild != null);

        if (ModuleForBuild != null)
        {
            // The rotate button follows the selected object and starts a quarter turn only when no
            // rotation is running.
            Button rotateB = BuildingsUIPlace.AddChild(RotateButtonPrefab);
            rotateB.onClick.SetListener(() =>
            {
                if (rotCoroutine == null)
                {
                    rotCoroutine = StartCoroutine(RotateModule(ModuleForBuild, selectedModule.transform, 90));
                }
            });
            moduleUI.Add(rotateB.gameObject, selectedModule.transform);
        }

        if (ModuleForBuild != null)
        {
            // Colours the selection for the starting position before the player moves anything.
            VerifySelectedModule(ModuleForBuild);
        }
    }

    /// <summary>
    /// Each bar shows time left and elapsed percentage; a bar matching neither case gets start and
    /// end of now, so zero time left.
    /// </summary>
    void RefreshProgressBars()
    {
        foreach (var pair in createdProgressBars)
        {
            DateTime start = SharedTime.Now;
            DateTime end = SharedTime.Now;

            if (pair.Key.IsUnderConstruction)
            {
                start = pair.Key.ConstructionStartDate;
                end = pair.Key.ConstructionEndDate;
            }
            else if (pair.Key.Type == ModuleType.Spaceshipyard && shipUnderConstruction != null)
            {
                start = shipUnderConstruction.ConstructionStartDate;
                end = shipUnderConstruction.ConstructionEndDate;
            }

            TimeSpan leftTime = end - SharedTime.Now;

            pair.Value.GetComponentInChildren<Text>().text = UnityUtils.GetTimeLeftString(leftTime);

            var progressPercent = Calculator.CalcElapsedTimePercentage(start, end);
            UnityUtils.SetProgressBarPercentage(progressPercent, pair.Value.GetComponent<RectTransform>(), pair.Value.GetComponentInChildren<LayoutElement>());
        }
    }

    /// <summary>
    /// Tints the selection marker green (hue 0.3) when the module fits and red (hue 0) when it
    /// doesn't, at 40% opacity.
    /// </summary>
    void VerifySelectedModule(Module selModule)
    {
        var rend = Selection.GetComponent<MeshRenderer>();

        var verification = new Verification(IUMobileApp.Repo);
        // Placement is checked against the list without the moving module; if it fits,
        // CanDemolishModule is also checked against the user's full module list, and its message
        // is ignored.
        bool canInPlace = verification.CanBuildModuleInPlace(selModule.CoordX, selModule.CoordY, selModule.Rotation, selModule.Type, modules);
        if (canInPlace)
        {
            string errMsg = string.Empty;
            var mc = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(selModule.Type);
            canInPlace = verification.CanDemolishModule(IUMobileApp.User, mc, selModule, IUMobileApp.Repo.ModuleRepo.GetUserModules(userId).ToList(), false, out errMsg);
        }

        Color col;
        if (canInPlace)
        {
            col = Color.HSVToRGB(0.3f, 1f, 1f);
        }
        else
        {
            col = Color.HSVToRGB(0, 1f, 1f);
        }

        // Reading material gives this renderer its own material instance, so the tint affects only
        // the marker.
        rend.material.color = new Color(col.r, col.g, col.b, 0.4f);
    }

    /// <summary>
    /// Turns the object by the given angle about world Y at 1000 degrees per second, one step per
    /// frame, so a 90 degree turn takes about 0.09 s, then stores the snapped rotation in the
    /// module.
    /// </summary>
    IEnumerator RotateModule(Module module, Transform moduleTransform, int angle)
    {
        var fromRot = moduleTransform.rotation;
        var newRot = Quaternion.Euler(0, angle, 0) * fromRot;

        while (moduleTransform)
        {
            if (moduleTransform.rotation != newRot)
            {
                moduleTransform.rotation = Quaternion.RotateTowards(moduleTransform.rotation, newRot, Time.deltaTime * 1000f);
                yield return null;
            }
            else
            {
                break;
            }
        }

        // A redraw can destroy the object mid-turn; the guard is cleared so the rotate button
        // works again, and the module keeps its old rotation.
        if (!moduleTransform)
        {
            rotCoroutine = null;
            yield break;
        }

        // eulerAngles.y lies in 0..360, truncated to an integer; anything outside 0..359 falls
        // back to 0.
        ModuleRotation rot = (ModuleRotation)(int)moduleTransform.eulerAngles.y;
        if ((int)rot < 0 || (int)rot >= 360)
        {
            rot = ModuleRotation.Deg0;
        }

        // Rounds to the nearest quarter turn to remove float drift, e.g. 269.99 truncates to 269,
        // 269 / 90 rounds to 3, giving 270. 359 rounds to 4, a full turn, which is 0.
        var rotNum = (int)Math.Round(((int)rot / 90f), 0);
        rot = (ModuleRotation)(rotNum % 4 * 90);

        // Writing into the module, which is ModuleForBuild, is what makes Build send the new
        // rotation; the tint is then rechecked.
        module.Rotation = rot;

        VerifySelectedModule(module);

        rotCoroutine = null;
    }

    /// <summary>
    /// A tap outside placement mode opens the shared object info panel for the module.
    /// </summary>
    private void OnModuleClick(Module module)
    {
        Debug.Log("On module click:" + module.Id);

        FindObjectOfType<MainCanvas>().objectInfo.Show(null, module);
    }

    /// <summary>
    /// A long press starts moving the module with no callback, going through the same path as an
    /// external move request.
    /// </summary>
    private void OnModuleLongClick(Module module)
    {
        Debug.Log("On module long click:" + module.Id);

        ShowForReplace(this.gameObject, module.Id, null);
    }
}
