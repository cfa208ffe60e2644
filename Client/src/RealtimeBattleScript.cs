/*
 * Renders a realtime battle on the client and turns the player's input into server requests. Show
 * asks the server for a fleet's battle id, clears the old scene and activates this object, and
 * OnEnable and OnDisable subscribe to or drop that battle's data stream. Each Update calls
 * FillNewData, which takes the latest snapshot for mBattleId from IUMobileApp.realTimeUserFleets
 * and creates, relabels or removes ship and module objects. Update then moves ships toward the
 * server's positions and plays a one-off effect for each reported shot. The selection helpers keep
 * boxes, range rings, aim lines and the fleet toggles consistent with the selections dictionary.
 */
using Entities;
using OpenTK;
using SharedLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RealtimeBattleScript : MonoBehaviour
{
    /// <summary>
    /// Parent of every ship root made by AddShip; SelectAllOurShips scans its children for
    /// BattleShip components, and Clean empties it.
    /// </summary>
    public GameObject ShipsPlace;
    /// <summary>
    /// Parent of the module objects made by AddModule.
    /// </summary>
    public GameObject ModulesPlace;
    /// <summary>
    /// Indexed by the ModelIndex of a ship type's components, so it needs an entry for every index
    /// the repository can return.
    /// </summary>
    public List<GameObject> ShipPrefabs;
    /// <summary>
    /// RemoveShip and RemoveModule pick one of these at random with the int overload of
    /// Random.Range, whose upper bound is exclusive, so every entry can be chosen.
    /// </summary>
    public List<GameObject> ExplosionPrefabs;
    public GameObject UIPlace;
    /// <summary>
    /// Parent of the health labels made from HealthPrefab; each label's world position is
    /// recomputed every frame in Update.
    /// </summary>
    public GameObject HPPlace;
    /// <summary>
    /// Its child Text shows owner, count and HP for ships, or total HP for modules.
    /// </summary>
    public GameObject HealthPrefab;
    /// <summary>
    /// Added as a child of a selected ship root and destroyed when that ship is deselected or
    /// removed.
    /// </summary>
    public GameObject SelectionPrefab;
    /// <summary>
    /// Shown from Update once this battle's result shows up in IUMobileApp.battleResults.
    /// </summary>
    public BattleResult BattleResultModal;
    /// <summary>
    /// Used for click raycasts and for projecting ship positions to the screen when placing labels.
    /// </summary>
    public RealtimeCameraController realtimeBattleCamera;

    /// <summary>
    /// Scaled to twice the armament radius and named Radius, Radius1, Radius2 or Radius3 so the
    /// ring helpers can find it by name.
    /// </summary>
    public GameObject damageRadiusPrefab;
    /// <summary>
    /// Scaled to the armour radius itself, not doubled, and named Radius like module damage rings.
    /// </summary>
    public GameObject armourRadiusPrefab;
    public GameObject spaceStationModalWindow;

    /// <summary>
    /// Turns screen points back into UI world positions for labels, and projects labels to the
    /// screen for rectangle selection.
    /// </summary>
    public Camera UICamera;
    /// <summary>
    /// Its buildings3dPrefabs list supplies the module models, indexed by the module components'
    /// ModelIndex.
    /// </summary>
    public SpaceStation spaceStationSciprt;

    public Text lbTimeLeft;
    /// <summary>
    /// linesPlace holds the aim LineRenderers; damagePlace holds the floating damage numbers.
    /// </summary>
    public GameObject linesPlace, damagePlace;
    public DamageScript damagePrefab;
    /// <summary>
    /// Switched on while this view is enabled and off when it is disabled.
    /// </summary>
    public GameObject forge3dGo;

    public RectTransform YouPBar;
    public RectTransform youBar;
    public RectTransform EnemyPBar;
    public RectTransform enemyBar;

    /// <summary>
    /// Screen position at the last press; at release it decides between a click and a drag
    /// selection.
    /// </summary>
    private Vector2 mouseDownPos;
    /// <summary>
    /// Both layout elements are read in Show; PrintProgressBar writes their minWidth.
    /// </summary>
    private LayoutElement youBarLayoutElement;
    private LayoutElement enemyBarLayoutElement;

    /// <summary>
    /// The battle on screen; the key into realTimeUserFleets, battleResults and
    /// realTimeBattleTimeLeftSec, and the id sent with every battle request.
    /// </summary>
    private string mBattleId;
    /// <summary>
    /// Looked up in Show before the object is activated, because OnEnable dereferences it.
    /// </summary>
    private MainCanvas canvas;

    [Header("UIButtons")]
    public Toggle bnChangeAutopilot;
    public Button bnSelDeselectFleets;
    public Toggle bnShowGun1Radius;
    public Toggle bnShowGun2Radius;
    public Toggle bnShowGun3Radius;
    public Toggle bnBattlePrefab;
    public GameObject battleButtons;
    /// <summary>
    /// Maps each battle button label to the local time its battle ends; the label's object name
    /// holds the fixed caption.
    /// </summary>
    public Dictionary<Text, DateTime> battleButtonsTexts = new Dictionary<Text, DateTime>();

    /// <summary>
    /// Toggle i stands for the i-th entry of our user in the current snapshot, as laid out by
    /// UpdateFleetButtons.
    /// </summary>
    public List<Toggle> bnSelectFleets;//user own fleets ui bottom up panel

    /// <summary>
    /// Selected ship root (the object carrying BattleShip) mapped to the selection box added under
    /// it.
    /// </summary>
    private Dictionary<GameObject, GameObject> selections = new Dictionary<GameObject, GameObject>();
    /// <summary>
    /// Server units to scene units: server positions are multiplied by it and clicked points
    /// divided, so a server x of 3.5 sits at local x 35.
    /// </summary>
    private float scale = 10;
    private bool isAutopilot = true;

    /// <summary>
    /// The snapshot list last applied; FillNewData compares it by reference with the stored list to
    /// see whether a new one has arrived.
    /// </summary>
    private List<RealtimeUserFleet> currentUsersFleetsData = new List<RealtimeUserFleet>();
    /// <summary>
    /// The latest list read from the store; AddShip, AddModule and UpdateFleetButtons read our team
    /// and fleets from it.
    /// </summary>
    private List<RealtimeUserFleet> newUsersFleetsData = new List<RealtimeUserFleet>();

    /// <summary>
    /// One aim line per ship, created hidden by AddShip and shown only for selected ships.
    /// </summary>
    private Dictionary<ShipTacticsPosition, UnityEngine.LineRenderer> shipsLines = new Dictionary<ShipTacticsPosition, LineRenderer>();

    /// <summary>
    /// Scene object of each ship keyed by its ShipTacticsPosition; FillNewData, Update and the
    /// selection helpers all look ships up here.
    /// </summary>
    private Dictionary<ShipTacticsPosition, GameObject> createdShips = new Dictionary<ShipTacticsPosition, UnityEngine.GameObject>();
    /// <summary>
    /// Scene object of each module keyed by module id.
    /// </summary>
    private Dictionary<int, GameObject> createdModules = new Dictionary<int, UnityEngine.GameObject>();
    /// <summary>
    /// Label of each ship or module object; the label's object name is reused to store the last
    /// total HP as a string, which FillNewData diffs to show damage.
    /// </summary>
    private Dictionary<GameObject, Text> helths = new Dictionary<GameObject, Text>();

    /// <summary>
    /// Active users by id, reloaded in OnEnable; labels take the owner name from it.
    /// </summary>
    private Dictionary<int, User> dbUsers = new Dictionary<int, User>();

    /// <summary>
    /// Registered for BattleOutputParams changes in Awake; Update polls IsUpdated before showing a
    /// battle result.
    /// </summary>
    private ChangeChecker battleFinishChecker = new ChangeChecker();
    /// <summary>
    /// Also registered for User and Fleet changes, so the battle buttons are rebuilt when the
    /// user's battling fleets may have changed.
    /// </summary>
    private ChangeChecker currentBattlesChacker = new ChangeChecker();

    /// <summary>
    /// Ids the battle buttons were last built from; 0 stands for the user's own base battle.
    /// </summary>
    private List<int> prevFleetsInBattlesIds = new List<int>();

    /// <summary>
    /// Asks the server which battle fleetId belongs to and switches the view to it;
    /// FillBattlesButtons passes 0 for the base. Nothing happens unless the request is dispatched
    /// and the first returned id is non-empty.
    /// </summary>
    public void Show(int? fleetId)
    {
        PhotonClient.Instance.SendRequest<string[]>(SharedLib.RequestCode.GetFleetBattleId,
            delegate (bool isDispatched, string msg, string[] battleIds)
            {
                if (isDispatched)
                {
                    string battleId = battleIds[0];
                    if (!string.IsNullOrEmpty(battleId))
                    {
                        // Switching while already active must unsubscribe from the old battle
                        // here, because SetActive(true) on an active object does not call OnEnable
                        // or OnDisable again.
                        bool wasActive = gameObject.activeInHierarchy;
                        if (wasActive)
                        {
                            PhotonClient.Instance.SendRequest<bool>(SharedLib.RequestCode.IWantBattleData, null, mBattleId, false);
                        }
                        mBattleId = battleId;
                        Debug.Log(battleId);
                        // Removes every ship, module, label, line and selection of the previous
                        // battle before mBattleId is used again.
                        Clean();
                        // A fresh list makes the next reference comparison in FillNewData fail, so
                        // every object of the new battle is built from scratch.
                        currentUsersFleetsData = new List<RealtimeUserFleet>();
                        youBarLayoutElement = youBar.GetComponent<LayoutElement>();
                        enemyBarLayoutElement = enemyBar.GetComponent<LayoutElement>();
                        // The canvas must be found before SetActive below, since activating the
                        // object runs OnEnable, which uses it.
                        canvas = FindObjectOfType<MainCanvas>();
                        canvas.CloseWindows();
                        canvas.spaceStationModalWindow.GetComponentInChildren<SpaceStation>(true).ShowForUser(null, -1);
                        gameObject.SetActive(true);
                        // Emptying the remembered ids makes the next FillBattlesButtons rebuild
                        // the buttons, so their isOn marks follow the new mBattleId.
                        prevFleetsInBattlesIds.Clear();
                    }
                }
            }, fleetId);
    }

    /// <summary>
    /// Registers the two change checkers and wires the UI controls once, before any OnEnable.
    /// </summary>
    void Awake()
    {
        ChangeNotifier.AddListener(battleFinishChecker, typeof(BattleOutputParams));
        ChangeNotifier.AddListener(currentBattlesChacker, typeof(BattleOutputParams), typeof(User), typeof(Fleet));
        // Because the request is tied to pointer clicks and not to onValueChanged, FillNewData can
        // set isOn from server state without sending a request back.
        bnChangeAutopilot.gameObject.SetEvent(EventTriggerType.PointerClick, ChangeAutopilotClick);
        // All three ring toggles share one handler that recomputes every selected ship's rings
        // from all three toggles.
        bnShowGun1Radius.onValueChanged.SetListener(OnRadiusToggleChanged);
        bnShowGun2Radius.onValueChanged.SetListener(OnRadiusToggleChanged);
        bnShowGun3Radius.onValueChanged.SetListener(OnRadiusToggleChanged);
        bnSelDeselectFleets.onClick.SetListener(OnSelectDeselectBtnClick);
    }

    void Start()
    {
        OnEnable();
    }
    void OnEnable()
    {
        // Reloaded on each activation so the labels of newly joined users find a name.
        dbUsers = IUMobileApp.Repo.UserRepo.GetActiveUsers().ToDictionary(x => x.Id);
        UIPlace.SetActive(true);
        forge3dGo.SetActive(true);
        canvas.header.SetActive(false);
        spaceStationModalWindow.gameObject.SetActive(false);
        canvas.HideAllMenuButtons();
        canvas.SetActiveMenuButton(canvas.mapBtn, true);
        canvas.SetActiveMenuButton(canvas.shipsBtn, true);
        // Subscribes to the data stream of mBattleId; OnDisable and Show send the matching false
        // request.
        PhotonClient.Instance.SendRequest<bool>(SharedLib.RequestCode.IWantBattleData, null, mBattleId, true);

        FillBattlesButtons();
    }
    void OnDisable()
    {
        PhotonClient.Instance.SendRequest<bool>(SharedLib.RequestCode.IWantBattleData, null, mBattleId, false);
        // These checks use Unity's object comparison, which is false for destroyed objects, so
        // disabling during scene teardown does not touch objects already gone.
        if (forge3dGo)
        {
            forge3dGo.SetActive(false);
        }
        if (UIPlace)
        {
            UIPlace.SetActive(false);
        }
        if (canvas && canvas.header)
        {
            canvas.header.SetActive(true);
        }
        if (canvas)
        {
            canvas.ShowAllMenuButtons();
        }
    }

    /// <summary>
    /// Per frame: rebuild battle buttons on change, otherwise apply the newest snapshot, animate
    /// ships and shots, reposition labels, then handle touch and mouse input.
    /// </summary>
    void Update()
    {
        if (currentBattlesChacker.IsUpdated)
        {
            FillBattlesButtons();
        }

        // The result modal replaces the rest of the frame only when the finish checker fired and a
        // result exists for this battle; otherwise the normal update runs.
        if (battleFinishChecker.IsUpdated && IUMobileApp.battleResults.ContainsKey(mBattleId))
        {
            BattleResultModal.Show(null, IUMobileApp.battleResults[mBattleId]);
        }
        else
        {
            // Runs first so that ships and modules from a new snapshot exist before the loops
            // below move them and play their shots.
            FillNewData();
            foreach (RealtimeUserFleet rUser in currentUsersFleetsData)
            {
                // Module shots: the server names the ship a module fired at; the effect plays once
                // and the field is cleared so the shot is not replayed next frame.
                foreach (RealtimeModule rModule in rUser.RealtimeModules)
                {
                    if (createdModules.ContainsKey(rModule.ModuleId))
                    {
                        GameObject moduleObj = createdModules[rModule.ModuleId];
                        if (rModule.ShootShip != null && createdShips.ContainsKey(rModule.ShootShip))
                        {
                            GameObject shootShip = createdShips[rModule.ShootShip];
                            var moduleModelComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(rModule.ModuleType);

                            Fire(moduleObj.transform, shootShip.transform, moduleModelComponents.ArmamentType.Value);
                            rModule.ShootShip = null;
                        }
                    }
                }
                foreach (RealtimeShipInFleet rShip in rUser.RealtimeShips)
                {
                    if (createdShips.ContainsKey(rShip.ShipInFleet))
                    {
                        GameObject shipObj = createdShips[rShip.ShipInFleet];

                        Vector3 oldPosition = shipObj.transform.localPosition;
                        // MoveTowards moves by at most FinalSpeed * deltaTime * scale; with
                        // FinalSpeed 2, deltaTime 0.02 and scale 10 that is 0.4 units toward the
                        // scaled server position this frame.
                        shipObj.transform.localPosition = Vector3.MoveTowards(shipObj.transform.localPosition, rShip.Position.ToVector3() * scale, rShip.FinalSpeed * Time.deltaTime * scale);
                        // Particle systems under the ship play while it moved this frame and stop
                        // once it stands still.
                        if (oldPosition == shipObj.transform.localPosition)
                        {
                            shipObj.GetComponentsInChildren<ParticleSystem>().ToList().ForEach(x => x.Stop(true));
                        }
                        else
                        {
                            shipObj.GetComponentsInChildren<ParticleSystem>().ToList().ForEach(x => x.Play(true));
                        }

                        SQuaternion quat = rShip.Rotation;
                        // Eases toward the server rotation; at 60 frames per second the factor is
                        // about 0.083 of the remaining turn each frame.
                        shipObj.transform.localRotation = Quaternion.Lerp(shipObj.transform.localRotation, new Quaternion(quat.X, quat.Y, quat.Z, quat.W), Time.deltaTime * 5);

                        // Six shot slots follow, three weapons times ship or module target; each
                        // plays with that weapon's armament type and is cleared after one use.
                        // Secondary and extra types are read through Value, so a ship reported
                        // firing those slots must have them defined.
                        if (rShip.primaryShootShip != null && createdShips.ContainsKey(rShip.primaryShootShip))
                        {
                            GameObject shootShip = createdShips[rShip.primaryShootShip];

                            var shipModel = IUMobileApp.Repo.ShipRepo.GetById(rShip.ShipInFleet.ShipId);
                            var shipModelComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipModel.Type);

                            Fire(shipObj.transform, shootShip.transform, shipModelComponents.PrimaryArmamentType);
                            rShip.primaryShootShip = null;
                        }
                        if (rShip.secondaryShootShip != null && createdShips.ContainsKey(rShip.secondaryShootShip))
                        {
                            GameObject shootShip = createdShips[rShip.secondaryShootShip];

                            var shipModel = IUMobileApp.Repo.ShipRepo.GetById(rShip.ShipInFleet.ShipId);
                            var shipModelComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipModel.Type);

                            Fire(shipObj.transform, shootShip.transform, shipModelComponents.SecondaryArmamentType.Value);
                            rShip.secondaryShootShip = null;
                        }
                        if (rShip.extraShootShip != null && createdShips.ContainsKey(rShip.extraShootShip))
                        {
                            GameObject shootShip = createdShips[rShip.extraShootShip];

                            var shipModel = IUMobileApp.Repo.ShipRepo.GetById(rShip.ShipInFleet.ShipId);
                            var shipModelComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipModel.Type);

                            Fire(shipObj.transform, shootShip.transform, shipModelComponents.ExtraArmamentType.Value);
                            rShip.extraShootShip = null;
                        }

                        if (rShip.primaryShootModule.HasValue && createdModules.ContainsKey(rShip.primaryShootModule.Value))
                        {
                            GameObject moduleObj = createdModules[rShip.primaryShootModule.Value];

                            var shipModel = IUMobileApp.Repo.ShipRepo.GetById(rShip.ShipInFleet.ShipId);
                            var shipModelComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipModel.Type);

                            Fire(shipObj.transform, moduleObj.transform, shipModelComponents.PrimaryArmamentType);
                            rShip.primaryShootModule = null;
                        }
                        if (rShip.secondaryShootModule.HasValue && createdModules.ContainsKey(rShip.secondaryShootModule.Value))
                        {
                            GameObject moduleObj = createdModules[rShip.secondaryShootModule.Value];

                            var shipModel = IUMobileApp.Repo.ShipRepo.GetById(rShip.ShipInFleet.ShipId);
                            var shipModelComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipModel.Type);

                            Fire(shipObj.transform, moduleObj.transform, shipModelComponents.SecondaryArmamentType.Value);
                            rShip.secondaryShootModule = null;
                        }
                        if (rShip.extraShootModule.HasValue && createdModules.ContainsKey(rShip.extraShootModule.Value))
                        {
                            GameObject moduleObj = createdModules[rShip.extraShootModule.Value];

                            var shipModel = IUMobileApp.Repo.ShipRepo.GetById(rShip.ShipInFleet.ShipId);
                            var shipModelComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipModel.Type);

                            Fire(shipObj.transform, moduleObj.transform, shipModelComponents.ExtraArmamentType.Value);
                            rShip.extraShootModule = null;
                        }
                    }
                }
            }
            // The battle camera can move every frame, so each label is re-projected onto its
            // object every frame.
            foreach (KeyValuePair<GameObject, Text> helth in helths)
            {
                helth.Value.transform.position = GetGameObjectUIWorldPosition(helth.Key);
            }
            // Two fingers select our ships inside the rectangle they span, re-evaluated each frame
            // while both touch.
            if (Input.touchCount == 2)
            {
                var firstTouch = Input.GetTouch(0).position;
                var secondTouch = Input.GetTouch(1).position;
                float xmin = Math.Min(firstTouch.x, secondTouch.x), xmax = Math.Max(firstTouch.x, secondTouch.x),
                    ymin = Math.Min(firstTouch.y, secondTouch.y), ymax = Math.Max(firstTouch.y, secondTouch.y);

                var rect = new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
                Debug.Log(rect.ToString());
                SelectShipsInRect(rect);
            }
            else if (Input.GetMouseButtonUp(0) && !UnityUtils.IsCursorOrTouchUnderUI())
            {
                // A release near the press position counts as a click; otherwise, on desktop, the
                // drag becomes a selection rectangle.
                if (UnityUtils.IsOnPointerDownPosition(mouseDownPos))
                {
                    var hits = Physics.RaycastAll(realtimeBattleCamera.thisCamera.ScreenPointToRay(Input.mousePosition));

                    BattleShip battleShipToShot = null;
                    BattleModule moduleToShot = null;

                    // Ship hits win over module hits. Ships are found through a BattleShip on a
                    // parent, because colliders sit on the model child under the root; modules
                    // carry BattleModule on the hit object itself.
                    var hitBattleShips = hits.Where(x => x.collider.gameObject.GetComponentInParent<BattleShip>() != null);
                    if (hitBattleShips.Count() > 0)
                    {
                        battleShipToShot = hitBattleShips.First().collider.gameObject
                                    .GetComponentInParent<BattleShip>();
                    }
                    else
                    {
                        var hitModules = hits.Where(x => x.collider.gameObject.GetComponent<BattleModule>() != null);
                        if (hitModules.Count() > 0)
                        {
                            moduleToShot = hitModules.First().collider.gameObject
                                        .GetComponent<BattleModule>();
                        }
                    }

                    if (battleShipToShot != null)
                    {
                        var battleShipToShotModel = IUMobileApp.Repo.ShipRepo.GetById(battleShipToShot.RealtimeShip.ShipInFleet.ShipId);
                        var battleShipToShotUserId = battleShipToShotModel.UserId;
                        // Clicking one of our own ships replaces the whole selection with that
                        // ship.
                        if (battleShipToShotUserId == IUMobileApp.User.Id)
                        {
                            DeselectAll();
                            SelectOurShip(battleShipToShot);
                        }
                        else if (selections.Count > 0)
                        {
                            foreach (var selectedBattleShip in selections)
                            {
                                var shipScript = selectedBattleShip.Key.GetComponent<BattleShip>();
                                PhotonClient.Instance.SendRequest<bool>(SharedLib.RequestCode.AttackShipInBattle, null, mBattleId,
                                        shipScript.RealtimeShip.ShipInFleet.ShipId, shipScript.RealtimeShip.ShipInFleet.WaveRowIndex, shipScript.RealtimeShip.ShipInFleet.WaveColumnIndex,
                                        battleShipToShot.RealtimeShip.ShipInFleet.ShipId, battleShipToShot.RealtimeShip.ShipInFleet.WaveRowIndex, battleShipToShot.RealtimeShip.ShipInFleet.WaveColumnIndex);
                            }
                        }
                    }
                    else if (moduleToShot != null)
                    {
                        var moduleToShotModel = IUMobileApp.Repo.ModuleRepo.GetById(moduleToShot.RealtimeModule.ModuleId);
                        var moduleToShotUserId = moduleToShotModel.UserId;

                        // Only enemy modules can be attacked; clicking one of our modules does
                        // nothing.
                        if (moduleToShotUserId != IUMobileApp.User.Id && selections.Count > 0)
                        {
                            foreach (var selectedBattleShip in selections)
                            {
                                var shipScript = selectedBattleShip.Key.GetComponent<BattleShip>();
                                PhotonClient.Instance.SendRequest<bool>(SharedLib.RequestCode.AttackModuleInBattle, null, mBattleId,
                                        shipScript.RealtimeShip.ShipInFleet.ShipId, shipScript.RealtimeShip.ShipInFleet.WaveRowIndex, shipScript.RealtimeShip.ShipInFleet.WaveColumnIndex,
                                        moduleToShotModel.Id);
                            }
                        }
                    }
                    else if (selections.Count > 0)
                    {
                        foreach (var selectedBattleShip in selections)
                        {
                            var shipScript = selectedBattleShip.Key.GetComponent<BattleShip>();
                            shipScript.RealtimeShip.DestinationPoint = new SVector3(hits.First().point.x, 0, hits.First().point.z) / scale;

                            PhotonClient.Instance.SendRequest<bool>(SharedLib.RequestCode.MoveShipInBattleToPoint, null, mBattleId,
                                shipScript.RealtimeShip.ShipInFleet.ShipId, shipScript.RealtimeShip.ShipInFleet.WaveRowIndex, shipScript.RealtimeShip.ShipInFleet.WaveColumnIndex,
                                hits.First().point.x / scale, hits.First().point.z / scale);
                        }
                    }
                }
                else
                {
                    // Drag selection is desktop-only; on mobile the two-finger branch above
                    // selects instead.
                    if (!UnityUtils.IsMobile(Application.platform))
                    {
                        var mouseUp = Input.mousePosition;
                        float xmin = Math.Min(mouseDownPos.x, mouseUp.x), xmax = Math.Max(mouseDownPos.x, mouseUp.x),
                        ymin = Math.Min(mouseDownPos.y, mouseUp.y), ymax = Math.Max(mouseDownPos.y, mouseUp.y);

                        var rect = new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
                        Debug.Log(rect.ToString());
                        SelectShipsInRect(rect);
                    }
                }
            }
            // Recorded after the release check, so a release is always compared with a press
            // stored in an earlier frame.
            if (Input.GetMouseButtonDown(0))
            {
                mouseDownPos = Input.mousePosition;
            }
            // On mobile the stored press position follows the finger on every held frame, so a
            // release is compared with the last held position rather than the first touch.
            if (Input.GetMouseButton(0) && UnityUtils.IsMobile(Application.platform))
            {
                mouseDownPos = Input.mousePosition;
            }
        }
    }

    public bool IsAnybodySelected()
    {
        return selections.Count > 0;
    }

    /// <summary>
    /// Checks the snapshots of every known battle, not only mBattleId, for a ship with an aimed
    /// target.
    /// </summary>
    public bool IsAnybodyAttacked()
    {
        return IUMobileApp.realTimeUserFleets.Values.Any(x => x.Any(y => y.RealtimeShips.Any(z => z.AimedShip != null)));
    }

    /// <summary>
    /// Returns the live dictionary itself, so callers see ships added or removed later.
    /// </summary>
    public Dictionary<ShipTacticsPosition, GameObject> GetCreatedShips()
    {
        return createdShips;
    }

    /// <summary>
    /// Empties the scene and every lookup dictionary; used by Show before switching battles.
    /// </summary>
    private void Clean()
    {
        ShipsPlace.DeleteChildrenOnly();
        ModulesPlace.DeleteChildrenOnly();

        // Destroy on the value removes only the LineRenderer component; the line objects go with
        // linesPlace's children next.
        shipsLines.ToList().ForEach(x => Destroy(x.Value));
        shipsLines.Clear();
        linesPlace.DeleteChildrenOnly();
        damagePlace.DeleteChildrenOnly();
        createdShips.Clear();
        createdModules.Clear();
        currentUsersFleetsData.Clear();
        selections.Clear();
        helths.ToList().ForEach(x => Destroy(x.Value.gameObject));
        helths.Clear();
        bnSelectFleets.ForEach(x => x.gameObject.SetActive(false));
        // Runs when the dictionaries are already empty, so what it still does is switch every
        // fleet toggle off.
        DeselectAll();
    }

    /// <summary>
    /// Applies the stored snapshot for mBattleId when it is a different list object from the one
    /// applied last: creates or relabels living ships and modules, removes dead ones, refreshes
    /// selected ships' data and lines, then the bars and timer.
    /// </summary>
    private void FillNewData()
    {
        if (IUMobileApp.realTimeUserFleets.ContainsKey(mBattleId))
        {
            newUsersFleetsData = IUMobileApp.realTimeUserFleets[mBattleId];
            // Only a new list reference triggers the update; changes inside the same list object
            // are not picked up here.
            if (currentUsersFleetsData != newUsersFleetsData)
            {
                // If our user is missing from the snapshot, the whole update is skipped, removals
                // included, and the reference is not adopted.
                var ourUserFleet = newUsersFleetsData.FirstOrDefault(x => x.UserId == IUMobileApp.User.Id);
                if (ourUserFleet != null)
                {
                    isAutopilot = ourUserFleet.IsAutopilot;
                    bnChangeAutopilot.isOn = isAutopilot;

                    foreach (RealtimeUserFleet rUser in newUsersFleetsData)
                    {
                        foreach (RealtimeShipInFleet rShip in rUser.RealtimeShips)
                        {
                            GameObject shipObj = null;
                            // Entries with Quantity 0 are neither created nor relabelled; the
                            // removal pass below deals with them.
                            if (rShip.Quantity > 0)
                            {

                                if (!createdShips.ContainsKey(rShip.ShipInFleet))
                                {
                                    shipObj = AddShip(rUser, rShip, rShip.Position);
                                }
                                else
                                {
                                    shipObj = createdShips[rShip.ShipInFleet];
                                }
                                // The label's object name holds the total HP written on the
                                // previous update.
                                string hpText = helths[shipObj].name;
                                // Quantity is fractional: its ceiling is the ship count and the
                                // fraction is the HP share of the damaged ship. With Quantity 2.4
                                // and HitPoints 100, the count is 3 and the label shows [40]; at
                                // exactly 3.0 the value is 0 and the full 100 is shown instead.
                                var integerQuantity = (int)Math.Ceiling(rShip.Quantity);

                                long shipHpToShow = (long)((1 - (integerQuantity - rShip.Quantity)) * rShip.HitPoints);
                                if (shipHpToShow == 0)
                                {
                                    shipHpToShow = rShip.HitPoints;
                                }

                                // Total HP rounded up: 2.4 ships of 100 HP give 240.
                                double hp = Math.Ceiling(rShip.Quantity * rShip.HitPoints);
                                string newHP = hp.ToString();

                                helths[shipObj].text = String.Format("{0}\n{1} [{2}]\n{3}\n", dbUsers[rUser.UserId].Name, integerQuantity.ToString(), shipHpToShow,
                                    Utils.GetLName(rShip.ShipType).Localize());

                                if (hpText != newHP)
                                {
                                    double currentHP;
                                    // A damage number appears only when the stored previous value
                                    // parses; dropping from 300 to 240 pushes 60.
                                    if (double.TryParse(hpText, out currentHP))
                                    {
                                        double dmg = currentHP - hp;
                                        PushDamage(helths[shipObj].transform, dmg);
                                    }
                                }
                                helths[shipObj].name = hp.ToString();
                            }
                        }
                        foreach (RealtimeModule rModule in rUser.RealtimeModules)
                        {
                            GameObject moduleObj = null;

                            if (rModule.Quantity > 0)
                            {
                                if (!createdModules.ContainsKey(rModule.ModuleId))
                                {
                                    moduleObj = AddModule(rUser, rModule, rModule.Position);
                                }
                                else
                                {
                                    moduleObj = createdModules[rModule.ModuleId];
                                }

                                // These three module types never show an HP figure.
                                if (rModule.ModuleType == Entities.ModuleType.SilverMinerDrone ||
                                    rModule.ModuleType == Entities.ModuleType.HeliumExtractor ||
                                    rModule.ModuleType == Entities.ModuleType.AlloyWorks)
                                {
                                    helths[moduleObj].text = string.Empty;
                                }
                                else
                                {
                                    string hpText = helths[moduleObj].name;

                                    double hp = Math.Ceiling(rModule.Quantity * rModule.HitPoints);
                                    string newHP = hp.ToString();

                                    helths[moduleObj].text = newHP;

                                    if (hpText != newHP)
                                    {
                                        double currentHP;
                                        if (double.TryParse(hpText, out currentHP))
                                        {
                                            double dmg = currentHP - hp;
                                            PushDamage(helths[moduleObj].transform, dmg);
                                        }
                                    }
                                    helths[moduleObj].name = hp.ToString();
                                }
                            }
                        }
                    }

                    //remove all dead ships and modules
                    foreach (var curData in currentUsersFleetsData)
                    {
                        // Uses the old snapshot: a ship or module goes when its user and fleet
                        // entry is gone, when the new entry no longer lists it, or when its old
                        // Quantity was 0, so one whose new Quantity is 0 is removed on the
                        // following snapshot.
                        var newData = newUsersFleetsData.FirstOrDefault(x => x.UserId == curData.UserId && x.FleetId == curData.FleetId);
                        foreach (var curShip in curData.RealtimeShips)
                        {
                            if (newData == null ||
                                !newData.RealtimeShips.Exists(x => x.ShipInFleet.Equals(curShip.ShipInFleet)) || curShip.Quantity == 0)
                            {
                                RemoveShip(curShip);
                            }
                        }
                        foreach (var curModule in curData.RealtimeModules)
                        {
                            if (newData == null ||
                                !newData.RealtimeModules.Exists(x => x.ModuleId == curModule.ModuleId) || curModule.Quantity == 0)
                            {
                                RemoveModule(curModule);
                            }
                        }
                    }
                    //correct update shipScripts
                    foreach (var selectedBattleShip in selections)
                    {
                        // Selected ships' BattleShip scripts are pointed at the new snapshot's
                        // objects so orders and aim lines use fresh data; only selected ships get
                        // their line redrawn.
                        var shipScript = selectedBattleShip.Key.GetComponent<BattleShip>();
                        foreach (RealtimeUserFleet rUser in newUsersFleetsData)
                        {
                            var rShip = rUser.RealtimeShips.FirstOrDefault(y => y.ShipInFleet.Equals(shipScript.RealtimeShip.ShipInFleet));
                            if (rShip != null)
                            {
                                shipScript.RealtimeShip = rShip;
                                ShowAndUpdateShipLinePos(rShip);
                                break;
                            }
                        }  
                    }

                    // Adopting the reference makes later frames skip this work until the store
                    // holds a new list.
                    currentUsersFleetsData = newUsersFleetsData;

                    // The bars and timer are refreshed only when a new snapshot is applied.
                    PrintProgressBar();
                    PringTimeLeft();
                }
            }
        }
    }

    /// <summary>
    /// Only asks the server to switch autopilot; the toggle shows the new state once a snapshot
    /// carries it.
    /// </summary>
    private void ChangeAutopilotClick(PointerEventData data)
    {
        PhotonClient.Instance.SendRequest<bool>(SharedLib.RequestCode.ChangeAutopilotInBattle, null, mBattleId);
    }

    /// <summary>
    /// The single button clears the selection when anything is selected and otherwise selects all
    /// our ships.
    /// </summary>
    private void OnSelectDeselectBtnClick()
    {
        if (selections.Count > 0)
        {
            DeselectAll();
        }
        else
        {
            SelectAllOurShips();
        }
    }

    /// <summary>
    /// Fills the two bars. Team 0 ships count by Quantity against StartQuantity; team 1 adds its
    /// combat modules' Quantity*HitPoints against HitPoints. With 8 of 10 team 0 ships and our team
    /// 0, our bar is 80%; if our team is 1 the two bars swap.
    /// </summary>
    private void PrintProgressBar()
    {
        // Called only after FillNewData found our user in the list just adopted, so Find returns
        // an entry.
        var ourTeamId = currentUsersFleetsData.Find(x => x.UserId == IUMobileApp.User.Id).TeamId;
        double ourShips = currentUsersFleetsData.Where(x => x.TeamId == 0).SelectMany(x => x.RealtimeShips).Sum(x => x.Quantity);
        double maxOurShips = currentUsersFleetsData.Where(x => x.TeamId == 0).SelectMany(x => x.RealtimeShips).Sum(x => x.StartQuantity);

        double enemyShipsHPs = currentUsersFleetsData.Where(x => x.TeamId == 1).SelectMany(x => x.RealtimeShips).Sum(x => x.Quantity);
        double enemyShipsModulesHPs = currentUsersFleetsData.Where(x => x.TeamId == 1).SelectMany(x => x.RealtimeModules).Where(x =>
            x.ModuleType != ModuleType.SilverMinerDrone && x.ModuleType != ModuleType.HeliumExtractor && x.ModuleType != ModuleType.AlloyWorks).Sum(x => x.Quantity * x.HitPoints);

        double maxEnemyShipsHPs = currentUsersFleetsData.Where(x => x.TeamId == 1).SelectMany(x => x.RealtimeShips).Sum(x => x.StartQuantity);
        double maxEnemyShipsModulesHPs = currentUsersFleetsData.Where(x => x.TeamId == 1).SelectMany(x => x.RealtimeModules).Where(x =>
            x.ModuleType != ModuleType.SilverMinerDrone && x.ModuleType != ModuleType.HeliumExtractor && x.ModuleType != ModuleType.AlloyWorks).Sum(x => 1d * x.HitPoints);

        double enemyShips = enemyShipsHPs + enemyShipsModulesHPs;
        double maxEnemyShips = maxEnemyShipsHPs + maxEnemyShipsModulesHPs;

        double youProgrButPerc = 0;
        double enemyProgrBarPerc = 0;
        if (ourTeamId == 0)
        {
            youProgrButPerc = 100d / maxOurShips * ourShips;
            enemyProgrBarPerc = 100d / maxEnemyShips * enemyShips;
        }
        else
        {
            youProgrButPerc = 100d / maxEnemyShips * enemyShips;
            enemyProgrBarPerc = 100d / maxOurShips * ourShips;
        }

        // minWidth is the bar width times the percentage, capped at the full width: 80% of a
        // 300-wide bar gives 240.
        UnityUtils.SetProgressBarPercentage(youProgrButPerc, YouPBar, youBarLayoutElement);
        var width = YouPBar.rect.width;
        var value = width * (float)youProgrButPerc * 0.01f;
        value = value > width ? width : value;
        youBarLayoutElement.minWidth = value;

        UnityUtils.SetProgressBarPercentage(enemyProgrBarPerc, EnemyPBar, enemyBarLayoutElement);
        width = EnemyPBar.rect.width;
        value = width * (float)enemyProgrBarPerc * 0.01f;
        value = value > width ? width : value;
        enemyBarLayoutElement.minWidth = value;
    }

    /// <summary>
    /// Converts the server's seconds to a TimeSpan for formatting; 125 seconds become 2 minutes 5
    /// seconds.
    /// </summary>
    private void PringTimeLeft()
    {
        var timeLeftSec = IUMobileApp.realTimeBattleTimeLeftSec[mBattleId];
        var time = new TimeSpan(0, 0, 0, timeLeftSec, 0);
        lbTimeLeft.text = UnityUtils.GetTimeLeftString(time);
    }

    /// <summary>
    /// Replaces the selection with our ships whose health label, not model, lies inside the screen
    /// rectangle; module labels are skipped because their objects carry no BattleShip.
    /// </summary>
    private void SelectShipsInRect(Rect touchRect)
    {
        DeselectAll();
        foreach (KeyValuePair<GameObject, Text> helth in helths)
        {
            var screenPos = UICamera.WorldToScreenPoint(helth.Value.transform.position);
            if (touchRect.Contains(screenPos))
            {
                GameObject goShip = helth.Key;
                BattleShip shipScript = goShip.GetComponent<BattleShip>();
                if (shipScript != null)
                {
                    if (shipScript.userId == IUMobileApp.User.Id)
                    {
                        SelectOurShip(shipScript);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Matches the child names AddShip assigns to the three toggles; module rings are named Radius
    /// and never match here.
    /// </summary>
    private void ShowRadius(GameObject goShip)
    {
        foreach (Transform radius in goShip.transform)
        {
            if (radius.gameObject.name == "Radius1")
            {
                radius.gameObject.SetActive(bnShowGun1Radius.isOn);
            }
            if (radius.gameObject.name == "Radius2")
            {
                radius.gameObject.SetActive(bnShowGun2Radius.isOn);
            }
            if (radius.gameObject.name == "Radius3")
            {
                radius.gameObject.SetActive(bnShowGun3Radius.isOn);
            }
        }
    }

    /// <summary>
    /// The passed state is ignored; every ring is hidden and then each selected ship's rings are
    /// shown from all three toggles.
    /// </summary>
    private void OnRadiusToggleChanged(bool isOn)
    {
        HideRadiusForAll();
        foreach (var selected in selections)
        {
            ShowRadius(selected.Key);
        }
    }

    /// <summary>
    /// Selections are cleared before the toggles are switched off, so any fleet toggle listener
    /// that fires finds nothing left to deselect.
    /// </summary>
    private void DeselectAll()
    {
        foreach (var selection in selections)
        {
            Destroy(selection.Value);
        }
        selections.Clear();
        HideRadiusForAll();
        HideAllLines();
        bnSelectFleets.ForEach(x => x.isOn = false);
    }

    /// <summary>
    /// Removes one ship from the selection, hides its rings and line, and rebuilds the fleet
    /// toggles so their isOn reflects the change.
    /// </summary>
    private void Deselect(GameObject selectionKey, ShipTacticsPosition ship)
    {
        Destroy(selections[selectionKey]);
        selections.Remove(selectionKey);
        HideRadius(ship);
        HideShipLine(ship);
        UpdateFleetButtons();
    }

    /// <summary>
    /// Selects the ship only if it is ours. Callers must not pass a ship that is already selected,
    /// since Dictionary.Add throws on a duplicate key. The box is scaled like the model:
    /// DiameterPerc 150 gives 1.5 * 10 = 15.
    /// </summary>
    private void SelectOurShip(BattleShip shipObj)
    {
        if (shipObj != null)
        {
            var userId = shipObj.userId;
            if (userId == IUMobileApp.User.Id)
            {
                GameObject selectionBox = shipObj.gameObject.AddChild(SelectionPrefab);
                selectionBox.transform.localScale = scale * Vector3.one * GetShipDiameter(shipObj.RealtimeShip.ShipType);
                selections.Add(shipObj.gameObject, selectionBox);
                ShowRadius(shipObj.gameObject);
            }
        }
        // Runs even when nothing was selected, so the fleet toggles are always rebuilt.
        UpdateFleetButtons();
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive objects, so ships already despawned and deactivated
    /// are not selected.
    /// </summary>
    private void SelectAllOurShips()
    {
        var battleShips = ShipsPlace.GetComponentsInChildren<BattleShip>();
        foreach (var battleShip in battleShips)
        {
            SelectOurShip(battleShip);
        }

        // A toggle whose state changes runs the listener set in UpdateFleetButtons, which
        // reselects that fleet's ships.
        bnSelectFleets.ForEach(x => x.isOn = true);
    }

    private void HideRadiusForAll()
    {
        foreach (KeyValuePair<ShipTacticsPosition, GameObject> ship in createdShips)
        {
            HideRadius(ship.Key);
        }
    }

    /// <summary>
    /// Spawns a floating number at the label's position that follows the label; the amount is
    /// shortened by NumToShortStr.
    /// </summary>
    private void PushDamage(Transform target, double dmg)
    {
        var damage = damagePlace.AddChild(damagePrefab);
        damage.transform.position = target.transform.position;
        damage.target = target;
        damage.text.text = dmg.NumToShortStr();
    }

    /// <summary>
    /// Hides every child whose name contains Radius; the ship must be in createdShips or the
    /// indexer throws.
    /// </summary>
    private void HideRadius(ShipTacticsPosition ship)
    {
        var shipObj = createdShips[ship];
        foreach (Transform radius in shipObj.transform)
        {
            if (radius.name.Contains("Radius"))
            {
                radius.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The line starts hidden with placeholder endpoints; ShowAndUpdateShipLinePos shows it and
    /// sets real positions.
    /// </summary>
    private void CreateAndHideShipLine(RealtimeShipInFleet rShip)
    {
        if (!shipsLines.ContainsKey(rShip.ShipInFleet))
        {
            var lr = UnityUtils.Create3DLineRendererLine(Vector3.one, Vector3.one, linesPlace.transform);
            shipsLines.Add(rShip.ShipInFleet, lr);
            lr.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Draws the selected ship's line to its target: aimed ship, then aimed module, then the first
    /// filled shot slot in primary, secondary, extra order. A target missing from the lookups
    /// throws, is logged, and the line collapses onto the ship.
    /// </summary>
    private void ShowAndUpdateShipLinePos(RealtimeShipInFleet rShip)
    {
        LineRenderer lr = null;
        if (shipsLines.ContainsKey(rShip.ShipInFleet))
        {
            lr = shipsLines[rShip.ShipInFleet];
            if (!lr.gameObject.activeSelf)
            {
                lr.gameObject.SetActive(true);
            }
        }
        GameObject to = null;  
        try
        {
            if (rShip.AimedShip != null)
            {
                to = createdShips[rShip.AimedShip];
            }
            else if (rShip.AimedModule.HasValue && createdModules.ContainsKey(rShip.AimedModule.Value))
            {
                to = createdModules[rShip.AimedModule.Value];
            }
            else
            {
                if (rShip.primaryShootShip != null)
                {
                    to = createdShips[rShip.primaryShootShip];
                }
                else if (rShip.secondaryShootShip != null)
                {
                    to = createdShips[rShip.secondaryShootShip];
                }
                else if (rShip.extraShootShip != null)
                {
                    to = createdShips[rShip.extraShootShip];
                }
                else if (rShip.primaryShootModule.HasValue)
                {
                    to = createdModules[rShip.primaryShootModule.Value];
                }
                else if (rShip.secondaryShootModule.HasValue)
                {
                    to = createdModules[rShip.secondaryShootModule.Value];
                }
                else if (rShip.extraShootModule.HasValue)
                {
                    to = createdModules[rShip.extraShootModule.Value];
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            to = null;
        }
        finally
        {
            // Runs whether or not a lookup failed; point 0 is always the ship itself.
            if (lr != null)
            {
                lr.SetPosition(0, createdShips[rShip.ShipInFleet].transform.position);
                if (to == null)
                {
                    lr.SetPosition(1, createdShips[rShip.ShipInFleet].transform.position);
                }
                else
                {
                    lr.SetPosition(1, to.transform.position);
                }
            }
        }
    }

    private void HideAllLines()
    {
        foreach (KeyValuePair<ShipTacticsPosition, LineRenderer> ship in shipsLines)
        {
            HideShipLine(ship.Key);
        }
    }

    /// <summary>
    /// Hides only; the line stays in shipsLines for later reuse.
    /// </summary>
    private void HideShipLine(ShipTacticsPosition ship)
    {
        if (shipsLines.ContainsKey(ship))
        {
            var lr = shipsLines[ship];
            if (lr.gameObject.activeSelf)
            {
                lr.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds a module from its building prefab, scaled, positioned and turned by the module's
    /// Rotation around y, tags it with BattleModule for raycasts, and registers its object and
    /// label.
    /// </summary>
    private GameObject AddModule(RealtimeUserFleet rUser, RealtimeModule rModule, SVector3 position)
    {
        var module = IUMobileApp.Repo.ModuleRepo.GetById(rModule.ModuleId);
        var moduleComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(module.Type);

        var go = ModulesPlace.AddChild(spaceStationSciprt.buildings3dPrefabs[moduleComponents.ModelIndex].gameObject);
        go.transform.localScale = Vector3.one * scale;
        go.transform.localPosition = position.ToVector3() * scale;
        go.transform.localRotation = Quaternion.Euler(0, (int)module.Rotation, 0);
        var moduleScript = go.AddComponent<BattleModule>();
        moduleScript.RealtimeModule = rModule;
        go.name = module.Id.ToStrCached();

        createdModules.Add(rModule.ModuleId, go);
        GameObject canvasUI = HPPlace.AddChild(HealthPrefab);
        var resultText = canvasUI.GetComponentInChildren<Text>();
        if (moduleComponents.Type == Entities.ModuleType.SilverMinerDrone ||
            moduleComponents.Type == Entities.ModuleType.HeliumExtractor ||
            moduleComponents.Type == Entities.ModuleType.AlloyWorks)
        {
            resultText.text = string.Empty;
        }
        resultText.text = Math.Ceiling(rModule.Quantity * rModule.HitPoints).ToStrCached();

        // Our team comes from the newest snapshot; labels are green for our own objects, gray for
        // teammates and red for enemies.
        var team = newUsersFleetsData.Find(x => x.UserId == IUMobileApp.User.Id).TeamId;
        if (rUser.UserId == IUMobileApp.User.Id)
        {
            resultText.color = UnityConstants.GreenIconColor;
        }
        else if (rUser.TeamId == team)
        {
            resultText.color = Color.gray;
        }
        else
        {
            resultText.color = UnityConstants.RedIconColor;
        }

        // Rings are children of the module object, which already has localScale scale, so they
        // inherit that factor.
        if (moduleComponents.ArmamentType.HasValue)
        {
            GameObject radius = go.AddChild(damageRadiusPrefab); //damage dealed
            radius.transform.localScale = Vector3.one * (float)Calculator.GetArmamentRadius(moduleComponents.ArmamentType) * 2;
            radius.SetActive(false);
            radius.name = "Radius";
        }
        if (moduleComponents.ArmourType.HasValue)
        {
            GameObject radius = go.AddChild(armourRadiusPrefab);
            radius.transform.localScale = Vector3.one * (float)Calculator.GetArmourRadius(moduleComponents.ArmourType);
            radius.SetActive(false);
            radius.name = "Radius";
        }
        // Placed once here; Update re-projects the label every frame afterwards.
        canvasUI.transform.position = GetGameObjectUIWorldPosition(go.gameObject);
        helths.Add(go.gameObject, resultText);

        return go;
    }

    /// <summary>
    /// Removes the label, plays a random explosion on this object for 5 seconds, hands the module
    /// to the F3D pool manager's GeneratedPool, deactivates it and drops it from createdModules.
    /// </summary>
    private void RemoveModule(RealtimeModule rModule)
    {
        if (createdModules.ContainsKey(rModule.ModuleId))
        {
            var moduleObj = createdModules[rModule.ModuleId];
            if (helths.ContainsKey(moduleObj))
            {
                Text helth = helths[moduleObj];
                Destroy(helth.gameObject);
                helths.Remove(moduleObj);
            }

            var particles = gameObject.AddChild(ExplosionPrefabs[UnityEngine.Random.Range(0, ExplosionPrefabs.Count)]);
            PrepareForge3dParticlesExplosion(particles);
            particles.transform.position = moduleObj.transform.position;
            Destroy(particles, 5f);

            F3DPoolManager.Pools["GeneratedPool"].Despawn(moduleObj.transform);
            moduleObj.SetActive(false);
            createdModules.Remove(rModule.ModuleId);
        }
    }

    /// <summary>
    /// Builds a ship as an empty root holding BattleShip, position and rotation, with the model as
    /// a child scaled by scale and ship diameter; rings and selection box hang off the root, so the
    /// diameter does not scale them twice.
    /// </summary>
    private GameObject AddShip(RealtimeUserFleet rUser, RealtimeShipInFleet rShip, SVector3 position)
    {
        var shipModel = IUMobileApp.Repo.ShipRepo.GetById(rShip.ShipInFleet.ShipId);
        var shipComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipModel.Type);

        GameObject empty = ShipsPlace.AddChild(new GameObject());
        GameObject go = empty.AddChild(ShipPrefabs[shipComponents.ModelIndex]);
        float diameter = GetShipDiameter(shipComponents.Type);
        go.transform.localScale = Vector3.one * scale * diameter;
        empty.transform.localPosition = position.ToVector3() * scale;
        var shipScript = empty.AddComponent<BattleShip>();
        shipScript.userId = rUser.UserId;
        shipScript.fleetId = rUser.FleetId;
        shipScript.RealtimeShip = rShip;
        empty.name = shipModel.Id.ToStrCached();

        createdShips.Add(rShip.ShipInFleet, empty);
        GameObject canvasUI = HPPlace.AddChild(HealthPrefab);
        var resultText = canvasUI.GetComponentInChildren<Text>();

        var integerQuantity = (long)Math.Ceiling(rShip.Quantity);
        long shipHpToShow = (long)((1 - (rShip.Quantity - rShip.Quantity)) * rShip.HitPoints);
        if (shipHpToShow == 0)
        {
            shipHpToShow = rShip.HitPoints;
        }
		// Initial label; FillNewData rewrites it on every new snapshot.
		resultText.text = dbUsers[rUser.UserId].Name + "\n" + 
                    integerQuantity.ToStrCached() + " [" + shipHpToShow + "] " + "\n" + 
                    Utils.GetLName(shipComponents.Type).Localize() + "\n";

        var team = newUsersFleetsData.Find(x => x.UserId == IUMobileApp.User.Id).TeamId;
        if (rUser.UserId == IUMobileApp.User.Id)
        {
            resultText.color = UnityConstants.GreenIconColor;
        }
        else if (rUser.TeamId == team)
        {
            resultText.color = Color.gray;
        }
        else
        {
            resultText.color = UnityConstants.RedIconColor;
        }

        GameObject radius = empty.AddChild(damageRadiusPrefab);
        // Ring size is scale * (2 * radius + diameter / 2): radius 3 and diameter 1.2 give 10 *
        // 6.6 = 66.
        radius.transform.localScale = scale * (Vector3.one * (float)Calculator.GetArmamentRadius(shipComponents.PrimaryArmamentType) * 2 + Vector3.one * diameter / 2);
        radius.SetActive(false);
        radius.name = "Radius1";

        if (shipComponents.SecondaryArmamentType.HasValue)
        {
            radius = empty.AddChild(damageRadiusPrefab);
            radius.transform.localScale = scale * (Vector3.one * (float)Calculator.GetArmamentRadius(shipComponents.SecondaryArmamentType) * 2 + Vector3.one * diameter / 2);
            radius.SetActive(false);
            radius.name = "Radius2";
        }
        if (shipComponents.ExtraArmamentType.HasValue)
        {
            radius = empty.AddChild(damageRadiusPrefab);
            radius.transform.localScale = scale * (Vector3.one * (float)Calculator.GetArmamentRadius(shipComponents.ExtraArmamentType) * 2 + Vector3.one * diameter / 2);
            radius.SetActive(false);
            radius.name = "Radius3";
        }

        canvasUI.transform.position = GetGameObjectUIWorldPosition(empty.gameObject);
        helths.Add(empty.gameObject, resultText);

        // Every ship gets a hidden aim line, shown only while it is selected.
        CreateAndHideShipLine(rShip);

        // Refreshed so a fleet appearing in this battle gets its toggle.
        UpdateFleetButtons();

        return empty;
    }

    /// <summary>
    /// Removes the ship's selection box, label and line, plays a random explosion for 5 seconds,
    /// despawns and deactivates the root, drops it from createdShips and refreshes the fleet
    /// toggles.
    /// </summary>
    private void RemoveShip(RealtimeShipInFleet rShip)
    {
        if (createdShips.ContainsKey(rShip.ShipInFleet))
        {
            var shipObj = createdShips[rShip.ShipInFleet];
            if (selections.ContainsKey(shipObj))
            {
                var selection = selections[shipObj];
                Destroy(selection);
                selections.Remove(shipObj);
            }

            if (helths.ContainsKey(shipObj))
            {
                Text helth = helths[shipObj];
                Destroy(helth.gameObject);
                helths.Remove(shipObj);
            }

            if (shipsLines.ContainsKey(rShip.ShipInFleet))
            {
                var line = shipsLines[rShip.ShipInFleet];
                Destroy(line);
                shipsLines.Remove(rShip.ShipInFleet);
            }

            var particles = gameObject.AddChild(ExplosionPrefabs[UnityEngine.Random.Range(0, ExplosionPrefabs.Count)]);
            PrepareForge3dParticlesExplosion(particles);
            particles.transform.position = shipObj.transform.position;
            Destroy(particles, 5f);

            F3DPoolManager.Pools["GeneratedPool"].Despawn(shipObj.transform);
            shipObj.SetActive(false);
            createdShips.Remove(rShip.ShipInFleet);
            UpdateFleetButtons();
        }
    }

    /// <summary>
    /// Rebuilds the battle switch buttons when the set of the user's battles changes, then restarts
    /// the countdown coroutine.
    /// </summary>
    private void FillBattlesButtons()
    {
        // Stops the countdown started at the end of the previous call, so only one copy ticks.
        StopAllCoroutines();
        var fleetsInBattles = IUMobileApp.Repo.FleetRepo.GetUserFleets(IUMobileApp.User.Id).Where(x => x.IsInBattle).ToList();
        
        var newFleetsInBattlesIds = new List<int>();
        // Id 0 stands for the user's own base when the user is in a battle.
        if (IUMobileApp.User.IsInBattle)
        {
            newFleetsInBattlesIds.Add(0);
        }
        newFleetsInBattlesIds.AddRange(fleetsInBattles.Select(x => x.Id));

        List<string> battles = new List<string>();

        // Set comparison by count plus containment: previous [0, 5] and new [5, 0] count as the
        // same, so nothing is redrawn.
        bool isSame = prevFleetsInBattlesIds.Count == newFleetsInBattlesIds.Count;
        if (isSame)
        {
            foreach (var fleetInBattlePrevId in prevFleetsInBattlesIds)
            {
                if (!newFleetsInBattlesIds.Contains(fleetInBattlePrevId))
                {
                    isSame = false;
                    break;
                }
            }
        }

        if (!isSame)
        {
            //draw/redraw buttons
            battleButtons.DeleteChildrenOnly();
            prevFleetsInBattlesIds.Clear();
            battleButtonsTexts.Clear();
            prevFleetsInBattlesIds.AddRange(newFleetsInBattlesIds);

            // Buttons are drawn only with more than one battle; a single battle leaves the bar
            // empty.
            if (newFleetsInBattlesIds.Count > 1)
            {
                foreach (var fleetOrUserInBattle in newFleetsInBattlesIds)
                {
                    // One request per id; replies are handled as they arrive, and the battles list
                    // keeps fleets that share a battle from getting a second button.
                    PhotonClient.Instance.SendRequest<string[]>(SharedLib.RequestCode.GetFleetBattleId,
                        delegate (bool isDispatched, string msg, string[] battleIds)
                        {
                            if (isDispatched)
                            {
                                string battleId = battleIds[0];
                                // The second returned value is the seconds left, turned into a
                                // local end time for the countdown.
                                DateTime time = DateTime.Now.AddSeconds(int.Parse(battleIds[1]));
                                if (!string.IsNullOrEmpty(battleId) && !battles.Contains(battleId))
                                {
                                    battles.Add(battleId);
                                    var btn = battleButtons.AddChild<Toggle>(bnBattlePrefab);
                                    var txt = btn.GetComponentInChildren<Text>();
                                    if (fleetOrUserInBattle == 0)
                                    {
                                        // The caption is stored in the label's object name;
                                        // UpdateBattleButtonTimes combines it with the countdown.
                                        txt.name = "Battle.Battle".Localize() + ": " + "Common.Base".Localize();
                                    }
                                    else
                                    {
                                        // Numbering uses how many distinct battles have arrived so
                                        // far, so it follows reply order.
                                        txt.name = "Battle.Battle".Localize() + ": " + battles.Count.ToStrCached();
                                    }
                                    txt.text = string.Empty;
                                    battleButtonsTexts.Add(txt, time);
                                    btn.isOn = mBattleId == battleId;

                                    // Each button keeps its own fleet id, and a click goes through
                                    // Show, which asks the server again for that fleet's battle.
                                    var tempFleetId = fleetOrUserInBattle;
                                    btn.gameObject.SetEvent(EventTriggerType.PointerClick, data =>
                                    {
                                        var tempFleetIdCopy = tempFleetId;
                                        Show(tempFleetIdCopy);
                                    });
                                }
                            }
                        }, fleetOrUserInBattle);
                }
            }
        }
        // Restarted even when nothing was redrawn, so the labels keep ticking.
        StartCoroutine(UpdateBattleButtonTimes());

    }
    
    /// <summary>
    /// Rewrites every button label once a second until StopAllCoroutines is called or the object is
    /// deactivated, which in Unity also stops its coroutines.
    /// </summary>
    private IEnumerator UpdateBattleButtonTimes()
    {
        while (true)
        {
            foreach (var kvp in battleButtonsTexts)
            {
                kvp.Key.text = kvp.Key.name + "\n" + UnityUtils.GetTimeLeftString((kvp.Value - System.DateTime.Now).TotalSeconds);
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Shows toggle i for our user's i-th fleet entry. isOn is true when every living ship of that
    /// fleet is selected, and also when the fleet has none. Entries without a fleet id leave their
    /// toggle hidden.
    /// </summary>
    private void UpdateFleetButtons()
    {
        bnSelectFleets.ForEach(x => x.gameObject.SetActive(false));
        var usersFleets = newUsersFleetsData.Where(x => x.UserId == IUMobileApp.User.Id).ToList();
        for (int i = 0; i < usersFleets.ToList().Count; i++)
        {
            var ourUserFleetData = usersFleets[i];
            if (ourUserFleetData.FleetId != null)
            {
                var fleetId = ourUserFleetData.FleetId.Value;

                bool isAnyoneSelelctedFromFleet = true;
                var anySelected = selections.Keys.Select(x => x.GetComponent<BattleShip>()).Where(x => x.fleetId == ourUserFleetData.FleetId)
                    .Select(x => x.RealtimeShip.ShipInFleet);
                foreach (var fleetShip in newUsersFleetsData.FirstOrDefault(x => x.FleetId == ourUserFleetData.FleetId).RealtimeShips)
                {
                    if (fleetShip.Quantity > 0)
                    {
                        if (!anySelected.Contains(fleetShip.ShipInFleet))
                        {
                            isAnyoneSelelctedFromFleet = false;
                            break;
                        }
                    }
                }
                bnSelectFleets[i].interactable = ourUserFleetData.RealtimeShips.Sum(s => s.Quantity) > 0;
                // Old listeners go before isOn is set, so this change fires nothing; the new
                // listener is added afterwards.
                bnSelectFleets[i].onValueChanged.RemoveAllListeners();
                bnSelectFleets[i].isOn = isAnyoneSelelctedFromFleet;
                bnSelectFleets[i].name = fleetId.ToStrCached();
                bnSelectFleets[i].gameObject.SetActive(true);
                
                bnSelectFleets[i].GetComponentInChildren<Text>().text = IUMobileApp.Repo.FleetRepo.GetById(fleetId).Name;
                // Deselects every selected ship of this fleet and, when switched on, selects each
                // of its ships that still has a scene object.
                bnSelectFleets[i].onValueChanged.SetListener(isOn =>
                {
                    var fleetIdCopy = fleetId;
                    var battleShipsInFleet = IUMobileApp.Repo.ShipTacticsPositionRepo.GetShipsTacticsByFleet(IUMobileApp.User.Id, fleetIdCopy)
                        .ToList();
                    foreach (var selected in selections.ToArray())
                    {
                        var ship = selected.Key.GetComponent<BattleShip>().RealtimeShip.ShipInFleet;
                        if (battleShipsInFleet.Contains(ship))
                        {
                            Deselect(selected.Key, ship);
                        }
                    }
                    if (isOn)
                    {
                        foreach (var createdAndOnPlaceShip in createdShips)
                        {
                            if (battleShipsInFleet.Contains(createdAndOnPlaceShip.Key))
                            {
                                var battleShip = createdAndOnPlaceShip.Value.GetComponent<BattleShip>();
                                SelectOurShip(battleShip);
                            }
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// DiameterPerc is a percentage with 0 read as 100: 150 gives 1.5 and 0 gives 1.
    /// </summary>
    private float GetShipDiameter(ShipType shipType)
    {
        var diameterPerc = IUMobileApp.Repo.ShipComponentsRepo.GetByType(shipType).DiameterPerc;
        if (diameterPerc == 0)
        {
            diameterPerc = 100;
        }
        return diameterPerc / 100f;
    }

    private Vector3 GetGameObjectUIWorldPosition(GameObject go)
    {
        return GetGameObjectUIWorldPosition(go.transform.position);
    }

    /// <summary>
    /// Projects a world point through the battle camera to the screen and back through the UI
    /// camera; the screen z, the distance from the battle camera, is reused as the depth for the UI
    /// camera.
    /// </summary>
    public Vector3 GetGameObjectUIWorldPosition(Vector3 goWorldPosition)
    {
        var screenPos = realtimeBattleCamera.thisCamera.WorldToScreenPoint(goWorldPosition);
        return UICamera.ScreenToWorldPoint(screenPos);
    }

    /// <summary>
    /// Plays one shot: reuses or adds an F3DGun child aimed at the target, puts it in all four
    /// turret sockets of the shared F3DFXController, picks the effect for the armament, then Fire
    /// and Stop. An unmapped armament throws out of Update.
    /// </summary>
    private void Fire(Transform from, Transform to, Entities.ArmamentType weaponType)
    {
        Transform gun = null;
        gun = from.Find("F3DGun");
        if (gun == null)
        {
            gun = from.gameObject.AddChild(new GameObject("F3DGun")).transform;
            gun.localScale = Vector3.one;
            gun.name = "F3DGun";
        }
        var toPosition = to.position;
        gun.LookAt(toPosition);
        F3DFXController.instance.TurretSocket = new Transform[] { gun, gun, gun, gun };

        switch (weaponType)
        {
            //using forge3dBasic
            case Entities.ArmamentType.HeavyGun:
                F3DFXController.instance.SetWeapon(F3DFXType.RailGun);
                break;
            case Entities.ArmamentType.Laser:
                F3DFXController.instance.SetWeapon(F3DFXType.LaserImpulse);
                break;
            case Entities.ArmamentType.Blaster:
                F3DFXController.instance.SetWeapon(F3DFXType.PlasmaGun);
                break;
            case Entities.ArmamentType.Missile:
                F3DFXController.instance.SetWeapon(F3DFXType.Seeker);
                break;
            default:
                throw new ArgumentOutOfRangeException("weaponType");
        }
        F3DFXController.instance.Fire();
        F3DFXController.instance.Stop();
    }

    /// <summary>
    /// Explosions play once instead of looping and use hierarchy scaling, so the half scale set
    /// here also shrinks the particles.
    /// </summary>
    private void PrepareForge3dParticlesExplosion(GameObject particles)
    {
        particles.GetComponentsInChildren<ParticleSystem>().ToList().ForEach(x =>
        {
            x.loop = false;
            x.scalingMode = ParticleSystemScalingMode.Hierarchy;
        });
        particles.transform.localScale = Vector3.one * 0.5f;
    }
}
