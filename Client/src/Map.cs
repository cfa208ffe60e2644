/*
 * Draws an interactive star map and keeps it current. Stars are particles, galaxies are tinted
 * sprites, and fleets, user stations, their travel paths and star names are pooled UI overlays.
 * Game coordinates are divided by starsDistanceShrinkCoef to get map world coordinates, which
 * WorldToUIWorldCoord then projects onto the map canvas. Awake loads stars once. PrintMap reloads
 * fleets, users and overview buttons whenever the change checker reports Fleet or User changes.
 * LateUpdate (on input or camera movement) and the MapSlowUpdate coroutine (every 0.05 s, after
 * moving objects locally) both rebuild the overlays through UpdateVisualPositionOfObjects, which
 * needs PrintMap to have filled fleets, users and their lookups first.
 */
using Entities;
using SharedLib;
using SharedLib.Repositories;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Map window controller: owns the camera, the star particles, every map overlay and the buttons
/// that steer the selected fleet or station.
/// </summary>
public class Map : Singleton<Map>
{
    public MainCanvas mainCanvas;
    public UserInfo userInfo;
    public GameObject mapModalWindow;
    public GameObject spaceStationModalWindow;
    public GameObject battleModalWindow;
    public StarInfo starInfo;
    public Ships ships;
    /// <summary>
    /// Played on each click that opens a window or sends a request from the map.
    /// </summary>
    public AudioSource openWinndowAudioSource;
    /// <summary>
    /// Parent of the galaxy region sprites; PrintStars deletes its children before adding new ones.
    /// </summary>
    public GameObject regionsPlace;
    public SpriteRenderer regionPrefab;
    /// <summary>
    /// Shown while PrintStars fills the star particles, hidden once they are set.
    /// </summary>
    public GameObject loading;
    /// <summary>
    /// Passed to UnityUtils.DrawUILine for every path line created by DrawPathUI.
    /// </summary>
    public Material pathMaterial;

    [Header("Tracks")]
    public float lineAnimSpeed = 1;
    public int lineTilingByDistance = 70;
    public int lineWidthByDistance = 5;

    [Header("Scale")]
    public float starsDistanceShrinkCoef = 10f; // each distance between the stars will be divided by this value (makes the map compact)
    public Vector3 starTextOffset = new Vector3(0f, 0.5f, 0f);
    /// <summary>
    /// Added to a station icon's canvas position after projection, so it is in UI units, not map
    /// units.
    /// </summary>
    public Vector3 userTextOffset = new Vector3(0f, 0.5f, 0f);
    /// <summary>
    /// Multiplier applied by GetStarRadius, so it scales particle size, the click hit radius and
    /// the orbit ring fleets sit on.
    /// </summary>
    public float starSize = 2;

    #region General
    private MapCameraController mapCameraCtrl;
    private Canvas mapCanvas;
    /// <summary>
    /// LateUpdate compares the camera against this to detect panning even when there is no input
    /// this frame.
    /// </summary>
    private Vector3 mapCameraPrevPosition;
    /// <summary>
    /// Icon the selection marker follows: the selected fleet's icon, or the user's own station icon
    /// when no fleet is selected.
    /// </summary>
    private GameObject sectionGameObject;
    /// <summary>
    /// Each cache below is used in a StartChanging, CreateOrGetItem, EndChanging bracket so UI
    /// objects are reused between rebuilds.
    /// </summary>
    private ItemsCache<FleetIconScript> createdFleetsIconsCache;
    private ItemsCache<Text> createdStarsIconsCache;
    private ItemsCache<RectTransform> createdPathsCache;
    private ItemsCache<UserIconScript> createdUsersCache;
    private ItemsCache<Button> buttonsOnOverviewCache;
    private Dictionary<int, Star> starsByIdLookup;
    /// <summary>
    /// Keyed by Calculator.GetHashOfIntegers of a star's integer coordinates; GetStarByCoord
    /// truncates float coordinates to int before hashing into it.
    /// </summary>
    private Dictionary<int, Star> starByCoordLookup;
    private Dictionary<int, User> userByIdLookup;
    private Dictionary<int, Fleet> fleetByIdLookup;
    private ILookup<int, Fleet> fleetsByUserLookup;
    /// <summary>
    /// Each path line mapped to its start and end in map world coordinates, so every rebuild can
    /// re-project the line after the camera moves.
    /// </summary>
    private Dictionary<RectTransform, Vector3[]> createdPaths = new Dictionary<RectTransform, Vector3[]>();
    /// <summary>
    /// Fleet id to its path line, refilled on each UpdateVisualPositionOfObjects; MapSlowUpdate
    /// uses it to find lines whose endpoints must follow moving targets.
    /// </summary>
    public Dictionary<int, RectTransform> fleetPaths = new Dictionary<int, RectTransform>();
    public Dictionary<int, RectTransform> usersPaths = new Dictionary<int, RectTransform>();
    /// <summary>
    /// Registered in Awake for Fleet and User changes; Update calls PrintMap while IsUpdated is
    /// true.
    /// </summary>
    private ChangeChecker checker = new ChangeChecker();
    /// <summary>
    /// Star id to user id for each active user whose StarId is set; rebuilt by PrintMap and used to
    /// tell station stars from empty ones.
    /// </summary>
    private Dictionary<int, int> starsWithUsers = new Dictionary<int, int>();
    /// <summary>
    /// Loaded once in Awake; its index order matches the particle order written in PrintStars.
    /// </summary>
    private List<Star> stars;
    private IEnumerable<Fleet> fleets;
    private IEnumerable<User> users;
    private List<TextMesh> galaxyNames = new List<TextMesh>();
    /// <summary>
    /// User id to that user's space station module, read for the level shown in fleet and station
    /// labels.
    /// </summary>
    private Dictionary<int, Module> usersSpaceStationLookup = new Dictionary<int, Module>();
    private Button baseButtonOnOverview;
    private Coroutine mapSlowUpdate;
    /// <summary>
    /// Screen position of the last press outside the UI; a release counts as a map click only near
    /// this point.
    /// </summary>
    private Vector3 pointerDownPosition = Vector3.zero;
    /// <summary>
    /// Overview button for each of the current user's own fleets; other users' fleets get none.
    /// </summary>
    private Dictionary<int, Button> fleetButtonsOnOverview = new Dictionary<int, Button>();
    /// <summary>
    /// One sprite per FleetType, loaded in Awake and shown as the type badge on fleet icons.
    /// </summary>
    private Dictionary<FleetType, Sprite> fleetTypeSprite = new Dictionary<FleetType, Sprite>();
    /// <summary>
    /// Empty until PrintStars fills it, so OnEnable can push it to the particle system before the
    /// stars exist.
    /// </summary>
    private ParticleSystem.Particle[] myParticleArray = new ParticleSystem.Particle[0];

    //UI
    [Header("Prefabs")]
    public Text starTextPrefab;
    public UserIconScript userTextPrefab;
    public FleetIconScript fleetPrefab;

    [Header("Places")]
    public GameObject mapUIPlace;
    public RectTransform uiPlaceForStarNames;
    public RectTransform uiPlaceForFleetItem;
    public RectTransform uiPlaceForPaths;
    public RectTransform uiPlaceForUserItem;

    [Header("Elements")]
    public Sprite userMiningImage;
    /// <summary>
    /// Put on a station icon when the station's coordinates equal its destination.
    /// </summary>
    public Sprite userOnTheBaseImage;

    #endregion

    #region Starmap

    /// <summary>
    /// Renders each star as one particle; particle i belongs to stars[i].
    /// </summary>
    public ParticleSystem mPrSystem;
    /// <summary>
    /// Orthographic camera; an orthographicSize of 60 is the threshold between the zoomed-in and
    /// zoomed-out views throughout this class.
    /// </summary>
    public Camera mapCamera;

    public Button spaceObjectItemPrefab;

    /// <summary>
    /// Parent of the overview buttons; SelectUser and SelectFleet recolour only its direct Button
    /// children.
    /// </summary>
    public GameObject spaceObjects;
    public InputField searchObjectInputField;
    /// <summary>
    /// Selection marker moved onto sectionGameObject at the end of every overlay rebuild.
    /// </summary>
    public RectTransform selection;
    public Button bnReturn;
    public Button bnStop;
    public Button bnBoost;
    #endregion

    /// <summary>
    /// Runs once: wires the control buttons, creates the UI caches, places the camera on the user's
    /// station, builds star and station lookups and starts the star particle coroutine.
    /// </summary>
    private void Awake()
    {
        bnReturn.onClick.SetListener(OnReturnClick);
        bnStop.onClick.SetListener(OnStopClick);
        bnBoost.onClick.SetListener(OnBoostFlyingClick);

        // No prefab here: path items are built by the DrawPathUI factory passed to
        // CreateOrGetItem.
        createdPathsCache = new ItemsCache<RectTransform>(null, uiPlaceForPaths.gameObject);
        createdFleetsIconsCache = new ItemsCache<FleetIconScript>(fleetPrefab, uiPlaceForFleetItem.gameObject);
        createdStarsIconsCache = new ItemsCache<Text>(starTextPrefab, uiPlaceForStarNames.gameObject);
        createdUsersCache = new ItemsCache<UserIconScript>(userTextPrefab, uiPlaceForUserItem.gameObject);
        buttonsOnOverviewCache = new ItemsCache<Button>(spaceObjectItemPrefab, spaceObjects);
        mapCanvas = mapUIPlace.GetComponentInParent<Canvas>();
        // Without this registration the checker never reports changes and PrintMap would run only
        // on enable.
        ChangeNotifier.AddListener(checker, new Type[] { typeof(Fleet), typeof(User) });

        mapCameraCtrl = mapCamera.gameObject.GetComponent<MapCameraController>();

        var loc = GetUserWorldCoordsForMap(IUMobileApp.User);
        // z of -100 keeps the camera in front of the map plane at z 0.
        mapCamera.transform.position = new Vector3(loc.x, loc.y, -100);

        searchObjectInputField.onValueChanged.SetListener(FindByName);
        // Star list snapshot; nothing in this class reloads it later.
        stars = IUMobileApp.Repo.StarRepo.GetAll().ToList();
        starsByIdLookup = stars.ToDictionary(x => x.Id, x => x);
        // ToDictionary throws on duplicate keys, so no two stars may share the same integer
        // coordinates.
        starByCoordLookup = stars.ToDictionary(x => Calculator.GetHashOfIntegers(new[] { x.CoordX, x.CoordY }), x => x);
        // ToDictionary throws if a user has two space station modules; PrintMap rebuilds this same
        // lookup.
        usersSpaceStationLookup = IUMobileApp.Repo.ModuleRepo.GetAll().Where(x => x.Type == ModuleType.SpaceStation).ToDictionary(x => x.UserId, x => x);
        StartCoroutine(PrintStars());

        // Fills fleetTypeSprite for every FleetType value; the sprite path is built from
        // value.GetLName().
        foreach (FleetType value in Enum.GetValues(typeof(FleetType)).Cast<FleetType>())
        {
            {
                fleetTypeSprite.Add(value, Resources.Load<Sprite>("FleetTypeImages/" + value.GetLName()));
            }
        }
    }

    /// <summary>
    /// Rebuilds fleet icons, station icons and path lines for the current fleets and users, then
    /// re-projects every path and moves the selection marker. Objects outside screenWorldPos, or
    /// everything when zoomed out past 60, are skipped, except the user's own and allied objects,
    /// which always stay visible. PrintMap must have run first, since this reads fleets, users and
    /// their lookups.
    /// </summary>
    private void UpdateVisualPositionOfObjects(Rect screenWorldPos)
    {
        // Cleared because the loops below record every live path again; DrawPathUI adds entries
        // only for newly created lines.
        createdPaths.Clear();
        fleetPaths.Clear();
        usersPaths.Clear();

        #region Флоты

        // The path cache stays open across both the fleet and station loops and is closed at the
        // end, so both kinds share one pool.
        createdPathsCache.StartChanging();
        createdFleetsIconsCache.StartChanging();

        foreach (Fleet fleet in fleets)
        {
            var pos = GetWorldFleetCoordsForMap(fleet);
            bool isInScreen = screenWorldPos.Contains(pos);

            var fleetUser = userByIdLookup[fleet.UserId];

            // Zoomed out past 60, other users' fleets are hidden even when on screen.
            if (isInScreen && mapCamera.orthographicSize > 60f)
            {
                isInScreen = false;
            }

            if (isInScreen == false)
            {
                if (fleet.UserId == IUMobileApp.User.Id || fleetUser.IsUserFromOneAlliance(IUMobileApp.User))
                {
                    isInScreen = true;
                }
            }

            if (isInScreen) // если объект входит в область видимости, то выводим его
            {
                FleetIconScript fleetIcon = createdFleetsIconsCache.CreateOrGetItem(true);
                var icoImage = fleetIcon.img;
                var icoText = fleetIcon.text;

                icoText.text = GetFleetLableTextAndSetInOverview(fleet, fleetUser);

                // A null owner StarId compares as 0, so a fleet at any star shows the mining
                // sprite when its owner has no star.
                if (fleet.StarId.HasValue && fleet.StarId.Value != (fleetUser.StarId ?? 0))
                {
                    icoImage.sprite = userMiningImage;
                }
                else
                {
                    icoImage.sprite = fleetPrefab.img.sprite;
                }

                if (fleet.IsInBattle)
                {
                    icoImage.color = Color.red;
                }
                else
                {
                    icoImage.color = Color.white;
                }

                if (fleetUser.IsUserFromOneAlliance(IUMobileApp.User))
                {
                    icoText.color = Color.green;
                }
                else
                    icoText.color = Color.white;

                // The click handler parses the fleet id back from this name, so the name must be
                // refreshed each rebuild.
                fleetIcon.name = fleet.Id.ToString();

                fleetIcon.fleetType.sprite = fleetTypeSprite[fleet.FleetType];
                fleetIcon.Id = fleet.Id;

                icoImage.name = fleetIcon.name;

                var et = icoImage.GetComponent<EventTrigger>();

                // Handlers are attached once per pooled icon; a reused icon keeps its handler,
                // which reads the current name.
                if (et == null || et.triggers.Count == 0)
                {
                    icoImage.gameObject.SetEvent(EventTriggerType.PointerClick, (PointerEventData e) =>
                    {
                        openWinndowAudioSource.Play();
                        this.OnFleetClick(int.Parse(e.pointerPress.name));
                    });
                }

                icoImage.transform.rotation = GetFleetRotationAngle(fleet);

                // Places the icon on a ring around a star or battle, and refreshes its label and
                // rotation.
                SetFleetPosOnScreen(fleet, pos, fleetIcon, true);

                if (IUMobileApp.CurrentFleetId == fleet.Id)
                {
                    sectionGameObject = fleetIcon.gameObject;
                }
            }

            // Paths are handled whether or not the icon was drawn, so off-screen fleets can still
            // show their route.
            if (fleet.DestCoordX != null)
            {
                Vector3 destinationCoord = GetWorldCoordsForMap(fleet.DestCoordX.Value, fleet.DestCoordY.Value);
                Vector3 startPosWorldCoords = GetWorldCoordsForMap(fleet.InitCoordX ?? 0, fleet.InitCoordY ?? 0);

                bool isDestCoordRight = false;
                // A pursuing fleet's line starts at its current position rather than where it set
                // off.
                if(fleet.FollowFleetId.HasValue)
                {
                    startPosWorldCoords = GetWorldCoordsForMap(fleet.CoordX, fleet.CoordY);
                    destinationCoord = GetWorldCoordsForMap(fleet.DestCoordX.Value, fleet.DestCoordY.Value);
                }
                else
                    isDestCoordRight = IsStarInPlaceWithUser(fleet.DestCoordX.Value, fleet.DestCoordY.Value);

                // Other users' non-allied routes are shown only when they pursue a fleet or head
                // for a star holding a station; otherwise the rest of this iteration is skipped.
                if (!isDestCoordRight)
                {
                    if (fleet.FollowFleetId == null && !fleetUser.IsUserFromOneAlliance(IUMobileApp.User) && fleetUser.Id != IUMobileApp.User.Id)
                        continue;
                }

                var pathLineCreator = createdPathsCache.CreateOrGetItem(() => DrawPathUI(startPosWorldCoords, destinationCoord, new Color(1, 0, 0, .5f)), true);
                pathLineCreator.SetLinePos(WorldToUIWorldCoord(startPosWorldCoords), WorldToUIWorldCoord(destinationCoord));

                // Red marks pursuit or station-star targets and light blue marks other moves; own
                // lines use alpha 0.5 and everyone else's 0.25, for example an allied plain move
                // gets (0.5, 0.8, 1, 0.25).
                if(fleet.FollowFleetId != null || isDestCoordRight)
                {
                    if(fleet.UserId == IUMobileApp.User.Id)
                    {
                        pathLineCreator.SetLineColor(new Color(1, 0, 0, .5f));
                    }
                    else
                    {
                        pathLineCreator.SetLineColor(new Color(1, 0, 0, 0.25f));
                    }
                }
                else if (fleet.UserId == IUMobileApp.User.Id)
                {
                    pathLineCreator.SetLineColor(new Color(0.5f, .8f, 1, .5f));
                }
                else
                {
                    pathLineCreator.SetLineColor(new Color(0.5f, .8f, 1, 0.25f));
                }

                pathLineCreator.name = fleet.Id.ToString();

                createdPaths[pathLineCreator] = new Vector3[2] { startPosWorldCoords, destinationCoord };
                fleetPaths.Add(fleet.Id, pathLineCreator);
            }
        }

        // Only the fleet icon cache is closed here; paths continue in the station loop.
        createdFleetsIconsCache.EndChanging();

        #endregion

        #region Базы

        createdUsersCache.StartChanging();

        foreach (User user in users)
        {
            var pos = GetUserWorldCoordsForMap(user);
            bool isInScreen = screenWorldPos.Contains(pos);

            if (isInScreen && mapCamera.orthographicSize > 60f)
            {
                isInScreen = false;
            }

            if(isInScreen == false)
            {
                if (user.Id == IUMobileApp.User.Id || user.IsUserFromOneAlliance(IUMobileApp.User))
                {
                    isInScreen = true;
                }
            }

            if (isInScreen) // если объект входит в область видимости, то выводим его
            {
                Vector3 userStarCoord = GetWorldCoordsForMap(user.CoordX, user.CoordY);
                // A station sitting exactly on its star is raised by twice the star radius in game
                // units, so its icon clears the star.
                if (user.StarId.HasValue)
                {
                    var star = starsByIdLookup[user.StarId.Value];
                    if(user.CoordX == star.CoordX && user.CoordY == star.CoordY)
                    {
                        float objectScale = GetStarRadius(star.Type);
                        userStarCoord = GetWorldCoordsForMap(user.CoordX, user.CoordY + (objectScale * 2));
                    }
                }
                // Pirates get no station icon, and continue also skips their path section below.
                if (user.Role == UserRole.Pirate)
                {
                    continue;
                }
                else
                {
                    var userBaseIcon = createdUsersCache.CreateOrGetItem(true);
                    userBaseIcon.name = user.Id.ToString();
                    userBaseIcon.Id = user.Id;
                    userBaseIcon.text.text = GetUserBaseLableTextAndSetInOverview(user);

                    var ico = userBaseIcon.image;
                    var shield = userBaseIcon.shield;

                    // The shield is visible while ProtectionEndDate is still in the future;
                    // SetActive is called only when the state changes.
                    if (user.ProtectionEndDate < SharedTime.Now)
                    {
                        if (shield.gameObject.activeSelf)
                        {
                            shield.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (!shield.gameObject.activeSelf)
                        {
                            shield.gameObject.SetActive(true);
                        }
                    }

                    // Attached once per pooled icon; the handler parses the user id from the icon
                    // name set above.
                    var et = userBaseIcon.GetComponent<EventTrigger>();
                    if (et == null || et.triggers.Count == 0)
                    {
                        userBaseIcon.gameObject.SetEvent(EventTriggerType.PointerClick, (PointerEventData e) =>
                        {
                            openWinndowAudioSource.Play();
                            OnUserClick(int.Parse(e.pointerPress.name));
                        });
                    }

                    if (user.CoordX == user.DestCoordX && user.CoordY == user.DestCoordY)
                    {
                        ico.sprite = userOnTheBaseImage;
                    }

                    ico.color = Color.white;
                    if(user.IsInBattle)
                    {
                        ico.color = Color.red;
                    }

                    // userTextOffset is added after projection, so it shifts in canvas units.
                    userBaseIcon.transform.position = WorldToUIWorldCoord(userStarCoord) + userTextOffset;

                    // The own station is the selection target only while no fleet is selected
                    // (CurrentFleetId 0).
                    if(IUMobileApp.CurrentFleetId == 0 && user.Id == IUMobileApp.User.Id)
                    {
                        sectionGameObject = userBaseIcon.gameObject;
                    }
                }
            }

            // Station routes are drawn only for the user and allies, always in green.
            if (user.DestCoordX != null)
            {
                if (user.IsUserFromOneAlliance(IUMobileApp.User) || user.Id == IUMobileApp.User.Id)
                {
                    Vector3 destinationCoord = GetWorldCoordsForMap(user.DestCoordX.Value, user.DestCoordY.Value);
                    var startPosCoords = GetWorldCoordsForMap(user.InitCoordX ?? 0, user.InitCoordY ?? 0);

                    var pathLineCreator = createdPathsCache.CreateOrGetItem(() => DrawPathUI(startPosCoords, destinationCoord, new Color(0, 1, 0, 0.5f)), true);
                    pathLineCreator.SetLinePos(WorldToUIWorldCoord(startPosCoords), WorldToUIWorldCoord(destinationCoord));
                    if (user.Id == IUMobileApp.User.Id)
                    {
                        pathLineCreator.SetLineColor(new Color(0, 1, 0, .5f));
                    }
                    else
                    {
                        pathLineCreator.SetLineColor(new Color(0, 1, 0, 0.25f));
                    }

                    pathLineCreator.name = user.Id.ToString();

                    createdPaths[pathLineCreator] = new Vector3[2] { startPosCoords, destinationCoord };

                    usersPaths.Add(user.Id, pathLineCreator);
                }
            }
        }

        createdUsersCache.EndChanging();

        // Closed after both loops so the path pool covers fleet and station lines together.
        createdPathsCache.EndChanging();

        #endregion

        #region delete <> visible

        //Set Path Positions for existed or all pathes
        foreach (var createdPath in createdPaths)
        {
            // Re-projects each stored line from its map world endpoints, which also picks up
            // endpoint updates made by MapSlowUpdate.
            createdPath.Key.SetLinePos(WorldToUIWorldCoord(createdPath.Value[0]), WorldToUIWorldCoord(createdPath.Value[1]));
            
            // True when this line is the path of one of the user's own fleets; an ILookup returns
            // an empty sequence for a user with no fleets.
            var isMyPath = fleetsByUserLookup[IUMobileApp.User.Id].Any(x => fleetPaths.ContainsKey(x.Id) ? createdPath.Key == fleetPaths[x.Id] : false);
            var isMyUserPath = false;
            if (!isMyPath)
            {
                isMyUserPath = usersPaths.ContainsKey(IUMobileApp.User.Id) ? createdPath.Key == usersPaths[IUMobileApp.User.Id] : false;
            }

            // Zoomed out past 60, only the user's own fleet and station paths stay visible.
            if (!isMyPath && !isMyUserPath && mapCamera.orthographicSize > 60f)
            {
                if (createdPath.Key.gameObject.activeSelf)
                {
                    createdPath.Key.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!createdPath.Key.gameObject.activeSelf)
                {
                    createdPath.Key.gameObject.SetActive(true);
                }
            }
        }
        #endregion

        // The marker copies both the active state and the position of sectionGameObject.
        bool isActive = selection.gameObject.activeSelf;
        if (isActive != sectionGameObject.activeInHierarchy)
        {
            selection.gameObject.SetActive(sectionGameObject.activeInHierarchy);
        }
        selection.transform.position = sectionGameObject.transform.position;
    }

    /// <summary>
    /// Positions a fleet icon: a fleet at a star sits on a ring one star diameter out, and a fleet
    /// in battle away from a star sits on a ring of radius 1. Moving fleets not in battle get a
    /// fresh label. With InstantlyTeleport false the icon slides toward the target by fleet.Speed *
    /// Time.deltaTime canvas units per call.
    /// </summary>
    private void SetFleetPosOnScreen(Fleet fleet, Vector3 fleetWorldCoords, FleetIconScript fleetIcon, bool InstantlyTeleport)
    {
        var star = GetStarByCoord(fleet.CoordX, fleet.CoordY);
        if (star != null)
        {
            float objectScale = GetStarRadius(star.Type) * 2;
            fleetWorldCoords = GetFleetWorldRadiusPos(fleet, objectScale);
        }
        else if (fleet.IsInBattle)
        {
            fleetWorldCoords = GetFleetWorldRadiusPos(fleet, 1);
        }

        if(fleet.DestCoordX != null && !fleet.IsInBattle)
        {
            var fleetUser = userByIdLookup[fleet.UserId];
            var icoText = fleetIcon.text;
            icoText.text = GetFleetLableTextAndSetInOverview(fleet, fleetUser);
        }

        fleetIcon.img.transform.rotation = GetFleetRotationAngle(fleet);

        if (InstantlyTeleport)
        {
            fleetIcon.transform.position = WorldToUIWorldCoord(fleetWorldCoords);
        }
        else
        {
            fleetIcon.transform.position = Vector3.MoveTowards(fleetIcon.transform.position, WorldToUIWorldCoord(fleetWorldCoords), fleet.Speed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Offsets a point objectScale above the fleet and rotates it by fleet.Id * 10 degrees around
    /// the fleet's position, so fleets at one spot spread around a ring. For example, id 5 sits at
    /// 50 degrees; ids 0 and 36 both land at 0 and overlap.
    /// </summary>
    private Vector3 GetFleetWorldRadiusPos(Fleet fleet, float objectScale)
    {
        var angle = fleet.Id * 10;
        var onRadiusPos = new Vector3(fleet.CoordX, fleet.CoordY + objectScale);
        onRadiusPos = RotateAround(onRadiusPos, new Vector3(fleet.CoordX, fleet.CoordY, 0), new Vector3(0, 0, angle));
        return GetWorldCoordsForMap(onRadiusPos.x, onRadiusPos.y);
    }

    /// <summary>
    /// Refreshes star names and galaxy labels and rebuilds the overlays, but only on a frame with
    /// touch, key, scroll or camera movement.
    /// </summary>
    void LateUpdate()
    {
        if (Input.touchCount > 0 || Input.anyKey || Input.mouseScrollDelta != Vector2.zero || mapCameraPrevPosition != mapCamera.transform.position)
        {
            // Below 60 star names show and galaxy names hide; at exactly 60 neither star names nor
            // the zoom-out hiding in UpdateVisualPositionOfObjects (which tests > 60) apply.
            var isInfoVisible = mapCamera.orthographicSize < 60f;
            var screenWorldPos = ScreenToWorldRectCoord();

            galaxyNames.ForEach(x =>
            {
                if (x.gameObject.activeSelf == isInfoVisible)
                {
                    x.gameObject.SetActive(!isInfoVisible);
                }
            });

            mapCameraPrevPosition = mapCamera.transform.position;

            createdStarsIconsCache.StartChanging();

            Vector3 textPos;
            textPos = new Vector3();
            foreach (var star in stars)
            {
                if (isInfoVisible)
                {
                    // The name sits half a star radius below the star's centre, in map units.
                    textPos = GetStarWorldCoordsForMap(star) + (Vector3.down * GetStarRadius(star.Type) / 2);
                    var isInScreen = screenWorldPos.Contains(textPos);
                    if (isInScreen)
                    {
                        Text txt = createdStarsIconsCache.CreateOrGetItem(true);
                        txt.name = star.Id.ToString();
                        txt.text = star.Name;
                        txt.transform.position = WorldToUIWorldCoord(textPos);

                        // The handler parses the star id from the text object's name, set just
                        // above.
                        txt.gameObject.SetEvent(EventTriggerType.PointerClick, (PointerEventData e) =>
                        {
                            openWinndowAudioSource.Play();
                            this.OnStarClick(int.Parse(e.pointerPress.name));
                        });
                    }
                }
            }

            createdStarsIconsCache.EndChanging();

            UpdateVisualPositionOfObjects(screenWorldPos);
        }
    }

    /// <summary>
    /// Moves fleets and stations locally between server updates and redraws them, about every 0.05
    /// s of scaled time. The elapsed time comes from DateTime.Now, so it covers the real gap
    /// between ticks, including the wait itself.
    /// </summary>
    IEnumerator MapSlowUpdate()
    {
        const float waitTime = 0.05f;
        var prevTime = DateTime.Now;
        float deltaTime;
        while (true)
        {
            deltaTime = (float)(DateTime.Now - prevTime).TotalSeconds;
            prevTime = DateTime.Now;
            var screenWorldPos = ScreenToWorldRectCoord();

            foreach (var fleet in fleets)
            {
                var isDestCoordRight = false;
                if (fleet.DestCoordX != null && fleet.DestCoordY != null)
                {
                    isDestCoordRight = IsStarInPlaceWithUser(fleet.DestCoordX.Value, fleet.DestCoordY.Value);
                }

                // Pursuing fleets, and fleets heading for a station star, get their path redrawn
                // from the current position each tick.
                if (fleet.FollowFleetId != null || isDestCoordRight)
                {
                    // A pursuer's destination is overwritten with its target's current
                    // coordinates; fleetByIdLookup must contain the target fleet.
                    if (fleet.FollowFleetId != null)
                    {
                        var followFleet = fleetByIdLookup[fleet.FollowFleetId.Value];
                        fleet.DestCoordX = followFleet.CoordX;
                        fleet.DestCoordY = followFleet.CoordY;
                    }

                    Vector3 startPosWorldCoords = GetWorldCoordsForMap(fleet.CoordX, fleet.CoordY);
                    Vector3 destinationCoord = GetWorldCoordsForMap(fleet.DestCoordX.Value, fleet.DestCoordY.Value);

                    // Only lines already drawn are updated; new ones appear on the next overlay
                    // rebuild.
                    if (fleetPaths.ContainsKey(fleet.Id))
                    {
                        createdPaths[fleetPaths[fleet.Id]] = new[] { startPosWorldCoords, destinationCoord };
                    }
                }

                var newX = fleet.CoordX;
                var newY = fleet.CoordY;
                // Advances the copy toward the destination by deltaTime at fleet.Speed and writes
                // it back; the destination may be null here.
                SharedLib.Calculator.CalcSpaceObjectNewCoords(deltaTime, fleet.Speed, ref newX, ref newY, fleet.DestCoordX, fleet.DestCoordY);
                fleet.CoordX = newX;
                fleet.CoordY = newY;
            }

            foreach (var user in users)
            {
                if (user.DestCoordX != null)
                {
                    var newX = user.CoordX;
                    var newY = user.CoordY;
                    // Stations move at the SpaceStationSpeed constant cast to long.
                    SharedLib.Calculator.CalcSpaceObjectNewCoords(deltaTime, (long)SharedLib.SharedConstants.SpaceStationSpeed, ref newX, ref newY, user.DestCoordX.Value, user.DestCoordY.Value);
                    user.CoordX = newX;
                    user.CoordY = newY;
                }
            }

            UpdateVisualPositionOfObjects(screenWorldPos);

            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// Reloads the map when watched data changes, then turns a press and release on the map
    /// background into a star click or a move order.
    /// </summary>
    void Update()
    {
        if (checker.IsUpdated)
        {
            PrintMap();
        }

        RaycastHit hit;
        // A click counts only when the release is outside UI, near the press position, and the ray
        // hits the collider named "HitPanel".
        var isPointerUpOnSelf = Input.GetMouseButtonUp(0) && !UnityUtils.IsCursorOrTouchUnderUI();

        if (Input.GetMouseButtonDown(0) && !UnityUtils.IsCursorOrTouchUnderUI())
        {
            pointerDownPosition = Input.mousePosition;
        }

        if (isPointerUpOnSelf && !UnityUtils.IsCursorOrTouchUnderUI() && UnityUtils.IsOnPointerDownPosition(pointerDownPosition) && Physics.Raycast(mapCamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.name == "HitPanel")
        {
            // Converts the hit back to game units, for example map (3, 4) with a coefficient of 10
            // gives (30, 40).
            var hitCoord = GetWorldCoordsFromMap(hit.point.x, hit.point.y);
            var star = stars.FirstOrDefault(x =>
            {
                // The star is drawn GetStarRadius wide in map units, so its radius in game units is
                // half that times starsDistanceShrinkCoef.
                var osize = GetStarRadius(x.Type) * starsDistanceShrinkCoef / 2;
                // A star is hit when the point lies within its drawn disc, in game units. The first
                // match in list order wins when stars overlap.
                return Vector3.Distance(new Vector3(x.CoordX, x.CoordY, 0), hitCoord) < osize;
            });

            // Star hit opens star info; otherwise the selected fleet is offered the point, or the
            // station when no fleet is selected.
            if (star != null)
            {
                OnStarClick(star.Id);
            }
            else if (IUMobileApp.CurrentFleetId != 0)
            {
                var ships = IUMobileApp.Repo.ShipRepo.GetUserShipsInFleet(IUMobileApp.User.Id, IUMobileApp.CurrentFleetId).ToList();
                // A selected fleet with no ships of the user gets no dialog, so the click does
                // nothing.
                if (ships.Count != 0)
                {
                    mainCanvas.okNotificationDialog.Show(mapModalWindow, UnityUtils.Localize("Map.DoYouWantSetDestination"), () =>
                    {
                        PhotonClient.Instance.SendRequest<bool>(RequestCode.SetDestinationToFleet, null, IUMobileApp.CurrentFleetId, hitCoord.x, hitCoord.y, 0);
                    });
                }
            }
            else
            {
                mainCanvas.okNotificationDialog.Show(mapModalWindow, UnityUtils.Localize("Map.DoYouWantSetDestination"), () =>
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.SetDestinationToSpaceStation, null, hitCoord.x, hitCoord.y);
                });
            }
        }
    }

    /// <summary>
    /// Returns an empty string once protection has ended (also when it ends exactly now); otherwise
    /// a new line with the localized remaining time in brackets.
    /// </summary>
    public static string GetUserProtectionTimeLeftLine(User user)
    {
        TimeSpan protectionLeft = user.ProtectionEndDate - SharedTime.Now;

        if (user.ProtectionEndDate <= SharedTime.Now)
            return string.Empty;

        return string.Format("\n [{0}: {1}]", UnityUtils.Localize("Map.SpaceStationProtectionTimeLeft"), UnityUtils.GetTimeLeftString(protectionLeft));
    }

    /// <summary>
    /// Same format as the station protection line, driven by PirateProtectionEndDate.
    /// </summary>
    public static string GetUserPirateProtectionTimeLeftLine(User user)
    {
        TimeSpan protectionLeft = user.PirateProtectionEndDate - SharedTime.Now;

        if (user.PirateProtectionEndDate <= SharedTime.Now)
            return string.Empty;

        return string.Format("\n [{0}: {1}]", UnityUtils.Localize("Map.PirateProtection"), UnityUtils.GetTimeLeftString(protectionLeft));
    }

    /// <summary>
    /// Builds a fleet's map label and, for the user's own fleets, rewrites the matching overview
    /// button text. The label is the owner name (pirates also get speed), the owner's station
    /// level, an ETA and speed when the viewer may see them, and "Mining" at a star with no
    /// station. Needs the owner in usersSpaceStationLookup and, for own fleets, a button from
    /// PrintMap.
    /// </summary>
    private string GetFleetLableTextAndSetInOverview(Fleet fleet, User fleetUser)
    {
        var lableText = new StringBuilder();
        if (fleetUser.Role == UserRole.Pirate)
        {
            lableText.Append(fleetUser.Name);
            lableText.Append("[speed: ");
            lableText.Append(fleet.Speed);
            lableText.Append("]");
        }
        else
        {
            lableText.Append(fleetUser.Name);
        }
        lableText.Append(" [");
        // Throws KeyNotFoundException if the fleet's owner has no space station module.
        lableText.Append(Calculator.GetModuleTrueLevel(usersSpaceStationLookup[fleet.UserId]));
        lableText.Append("]");

        TimeSpan timeToDestination = new TimeSpan();

        if (fleet.DestCoordX != null)
        {
            if (fleetUser.Role != UserRole.Pirate)
            {
                // ETA is shown for pursuing, own or allied fleets, never for pirates.
                if (fleet.FollowFleetId != null || fleet.UserId == IUMobileApp.User.Id || fleetUser.IsUserFromOneAlliance(IUMobileApp.User))
                {
                    timeToDestination = Calculator.GetDestinationTimeSec(fleet.CoordX, fleet.CoordY, fleet.DestCoordX.Value, fleet.DestCoordY.Value, fleet.Speed);
                    lableText.Append(" (");
                    lableText.Append(UnityUtils.GetTimeLeftString(timeToDestination));
                    lableText.Append(") [speed: ");
                    lableText.Append(fleet.Speed);
                    lableText.Append("]");
                }
            }
        }

        if (fleet.UserId == IUMobileApp.User.Id)
        {
            var fleetBtnOnOverview = fleetButtonsOnOverview[fleet.Id].GetComponentInChildren<Text>();

            fleetBtnOnOverview.text = UnityUtils.Localize("ShipInfo.Fleet") + ": " + fleet.Name;
            if (fleet.DestCoordX != null)
            {
                // Appends the TimeSpan's default string; it stays zero when no ETA was computed
                // above.
                fleetBtnOnOverview.text += "\n" + timeToDestination;
            }

            if (fleet.IsInBattle)
            {
                fleetBtnOnOverview.color = Color.white;
                fleetBtnOnOverview.text += "\n(" + UnityUtils.Localize("Map.EnterToBattle") + ")";
            }
            else
            {
                fleetBtnOnOverview.color = Color.white;
            }
        }

        // Mining is assumed at a star no active user's station occupies.
        if (fleet.StarId.HasValue)
        {
            if (!starsWithUsers.ContainsKey(fleet.StarId.Value))
            {
                lableText.Append("\n(");
                lableText.Append(UnityUtils.Localize("Map.Mining"));
                lableText.Append(")");
            }
        }

        return lableText.ToString();
    }

    /// <summary>
    /// Builds a station label from name, station level, and then only for the user's own moving
    /// station out of battle, an ETA. It adds protection timers for the own station and the
    /// alliance name, coloured green for allies. When it adds an ETA it also writes it on the
    /// station overview button.
    /// </summary>
    private string GetUserBaseLableTextAndSetInOverview(User userBase)
    {
        var lableText = new StringBuilder();
        lableText.Append(userBase.Name);
        lableText.Append(" [");
        lableText.Append(Calculator.GetModuleTrueLevel(usersSpaceStationLookup[userBase.Id]));
        lableText.Append("]");

        if (userBase.DestCoordX != null && userBase.IsInBattle == false && userBase.Id == IUMobileApp.User.Id)
        {
            // With no helium left the ETA uses the slower out-of-helium speed constant.
            var speed = userBase.Helium <= 0 ? SharedConstants.SpaceStationSpeedWhenOutOfHelium : SharedConstants.SpaceStationSpeed;
            var timeLeft = Calculator.GetDestinationTimeSec(userBase.CoordX, userBase.CoordY, userBase.DestCoordX.Value, userBase.DestCoordY.Value, speed);
            lableText.Append(" (");
            lableText.Append(UnityUtils.GetTimeLeftString(timeLeft));
            lableText.Append(")");

            baseButtonOnOverview.GetComponentInChildren<Text>().text = UnityUtils.Localize("Common.Station") + ": " + IUMobileApp.User.Name + "\n" + timeLeft;
        }

        if (userBase.Id == IUMobileApp.User.Id)
        {
            if (userBase.ProtectionEndDate > SharedTime.Now)
            {
                lableText.Append(GetUserProtectionTimeLeftLine(userBase));
            }

            if (userBase.PirateProtectionEndDate > SharedTime.Now)
            {
                lableText.Append(GetUserPirateProtectionTimeLeftLine(userBase));
            }
        }

        // Looks up the alliance by id each call; the whole label is coloured green when the viewer
        // shares the alliance.
        if (userBase.AllianceId != null)
        {
            var alliance = IUMobileApp.Repo.AllianceRepo.GetById(userBase.AllianceId.Value);
            lableText.Append(" [");
            lableText.Append(alliance.Name);
            lableText.Append("]");
            if (userBase.IsUserFromOneAlliance(IUMobileApp.User))
            {
                return lableText.ToString().AddColorToText(Color.green);
            }
        }

        return lableText.ToString();
    }

    /// <summary>
    /// Shows the map UI, reloads data, re-applies the particle array (empty until PrintStars
    /// finishes), hides the station and battle windows, and starts MapSlowUpdate if the field holds
    /// none.
    /// </summary>
    public void OnEnable()
    {
        mapUIPlace.SetActive(true);
        mapCameraCtrl = mapCamera.gameObject.GetComponent<MapCameraController>();

        PrintMap();

        mPrSystem.SetParticles(myParticleArray, myParticleArray.Count());
        spaceStationModalWindow.gameObject.SetActive(false);
        battleModalWindow.gameObject.SetActive(false);

        // The guard is the field only; OnDisable clears it, so the next enable starts a new
        // coroutine.
        if (this.mapSlowUpdate == null)
            this.mapSlowUpdate = StartCoroutine(this.MapSlowUpdate());
    }

    public void OnDisable()
    {
        // Unity's bool check is false for a destroyed object, so teardown skips it.
        if (mapUIPlace)
            mapUIPlace.SetActive(false);

        this.mapSlowUpdate = null;
    }

    /// <summary>
    /// Opens the map window and selects the given user, moving the camera to their station.
    /// </summary>
    public void Show(GameObject parentWindow, User userInFocus)
    {
        mainCanvas.OpenWindow(mapModalWindow);
        SelectUser(userInFocus, false, true);
    }

    /// <summary>
    /// A null fleet falls back to showing the user's own station.
    /// </summary>
    public void Show(GameObject parentWindow, Fleet fleetInFocus)
    {
        if (fleetInFocus == null)
        {
            Show(parentWindow, IUMobileApp.User);
            return;
        }

        mainCanvas.OpenWindow(mapModalWindow);
        SelectFleet(fleetInFocus, false, true);
    }

    /// <summary>
    /// Lets the camera jump to the selection only on the first PrintMap; later refreshes leave the
    /// camera where the player put it.
    /// </summary>
    bool isInitialMoveToBaseCompleted = false;

    [ContextMenu("Update")]
    public void PrintMap()
    {
        fleetButtonsOnOverview.Clear();

        usersSpaceStationLookup = IUMobileApp.Repo.ModuleRepo.GetAll().Where(x => x.Type == ModuleType.SpaceStation).ToDictionary(x => x.UserId, x => x);

        fleets = IUMobileApp.Repo.FleetRepo.GetAll();
        users = IUMobileApp.Repo.UserRepo.GetActiveUsers();
        starsWithUsers.Clear();

        foreach (var user in users.Where(x => x.StarId != null))
        {
            starsWithUsers.Add(user.StarId.Value, user.Id);
        }

        // Only active users are included, so every fleet's owner must be an active user or the
        // lookups below throw.
        userByIdLookup = users.ToDictionary(x => x.Id, x => x);
        fleetsByUserLookup = fleets.ToLookup(x => x.UserId, x => x);
        fleetByIdLookup = fleets.ToDictionary(x => x.Id, x => x);

        #region Кнопки на обзоре

        // The first pooled button is always the station button, followed by one button per own
        // fleet.
        buttonsOnOverviewCache.StartChanging();

        //кнопка обзора базы
        Button baseBtnOnOverview = buttonsOnOverviewCache.CreateOrGetItem(true);
        baseButtonOnOverview = baseBtnOnOverview;

        var baseBtnInfo = baseBtnOnOverview.GetComponentInChildren<Text>();
        baseBtnInfo.text = UnityUtils.Localize("Common.Station") + ": " + IUMobileApp.User.Name;
        if (IUMobileApp.User.IsInBattle)
        {
            baseBtnInfo.color = Color.white;
            baseBtnInfo.text += "\n(" + UnityUtils.Localize("Map.EnterToBattle") + ")";
        }
        else
        {
            baseBtnInfo.color = Color.white;
        }

        baseBtnOnOverview.onClick.SetListener(() =>
        {
            openWinndowAudioSource.Play();
            SelectUser(IUMobileApp.User, true, true);
        });

        foreach (Fleet fleet in fleets)
        {
            var fleetUser = userByIdLookup[fleet.UserId];

            if (fleet.UserId == IUMobileApp.User.Id) //для каждого флота создаем строку в таблице обзора
            {
                Button fleetBtnOnOverview = buttonsOnOverviewCache.CreateOrGetItem(true);
                fleetButtonsOnOverview.Add(fleet.Id, fleetBtnOnOverview);

                // The click handler captures this per-iteration copy of the fleet.
                var tmpFleet = fleet;

                fleetBtnOnOverview.onClick.SetListener(() =>
                {
                    openWinndowAudioSource.Play();
                    SelectFleet(tmpFleet, true, true);
                });
            }
        }

        #endregion

        // CurrentFleetId 0 means the station is selected.
        if (IUMobileApp.CurrentFleetId == 0) //если в данный момент база выбрана
        {
            SelectUser(IUMobileApp.User, false, !isInitialMoveToBaseCompleted);
            isInitialMoveToBaseCompleted = true;
        }
        else //выбираем текущий флот
        {
            // A stale fleet id is reset to 0, and nothing is selected on this pass.
            var currentFleet = IUMobileApp.Repo.FleetRepo.GetById(IUMobileApp.CurrentFleetId);
            if (currentFleet == null)
            {
                IUMobileApp.CurrentFleetId = 0;
            }
            else
            {
                SelectFleet(currentFleet, false, !isInitialMoveToBaseCompleted);
            }

            isInitialMoveToBaseCompleted = true;
        }

        buttonsOnOverviewCache.EndChanging();
    }

    /// <summary>
    /// Float coordinates are truncated toward zero before lookup, for example (10.9, -3.7) looks up
    /// the star at (10, -3); returns null when none is there.
    /// </summary>
    Star GetStarByCoord(float X, float Y)
    {
        Star star = null;
        starByCoordLookup.TryGetValue(Calculator.GetHashOfIntegers(new[] { (int)X, (int)Y }), out star);
        return star;
    }

    /// <summary>
    /// True only when a star exists at the point and some active user's StarId is that star.
    /// </summary>
    bool IsStarInPlaceWithUser(float X, float Y)
    {
        var star = GetStarByCoord(X, Y);
        if (star == null)
            return false;
        else
            return starsWithUsers.ContainsKey(star.Id);
    }

    /// <summary>
    /// Turns the icon toward the destination, treating a null destination as (0, 0). For example, a
    /// destination straight to the right gives direction (1, 0, 0): the angle is 90, the cross z is
    /// -1 so it stays positive, and rotating 90 degrees about Vector3.back turns the icon's up to
    /// the right.
    /// </summary>
    Quaternion GetFleetRotationAngle(Fleet fleet)
    {
        var target = new Vector3(fleet.DestCoordX ?? 0, fleet.DestCoordY ?? 0, 0);
        var initial = new Vector3(fleet.CoordX, fleet.CoordY, 0);
        var direction = (target - initial).normalized;

        var angle = Vector3.Angle(Vector3.up, direction);
        if (Vector3.Cross(Vector3.up, direction).z >= 0)
            angle = -angle;
        return Quaternion.AngleAxis(angle, Vector3.back);
    }

    /// <summary>
    /// Waits two end-of-frame yields with the loading indicator shown, then writes one particle per
    /// star (position, type colour, type size, random rotation). It then replaces the galaxy region
    /// sprites and their name labels.
    /// </summary>
    IEnumerator PrintStars()
    {
        loading.gameObject.SetActive(true);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // maxParticles is set to the star count so the array index matches stars[i].
        mPrSystem.maxParticles = stars.Count();
        myParticleArray = new ParticleSystem.Particle[mPrSystem.maxParticles];
        for (int i = 0; i < mPrSystem.maxParticles; ++i)
        {
            ParticleSystem.Particle particle = myParticleArray[i];

            var star = stars[i];
            particle.position = GetStarWorldCoordsForMap(star);
            particle.startColor = GetColorByStarType(star.Type);
            particle.startSize = GetStarRadius(star.Type);
            particle.rotation = UnityEngine.Random.Range(0, 360);

            myParticleArray[i] = particle;
        }
        mPrSystem.SetParticles(myParticleArray, myParticleArray.Count());
        loading.gameObject.SetActive(false);

        Extension.DeleteChildrenOnly(regionsPlace);
        galaxyNames.Clear();
        // Galaxy edge length converted to map units.
        var galaxySizeWithViewScale = SharedConstants.GalaxyMapSize / starsDistanceShrinkCoef;
        foreach (var galaxy in IUMobileApp.Repo.GalaxyRepo.GetAll())
        {
            var region = Extension.AddChild<SpriteRenderer>(regionsPlace, regionPrefab);
            // Position is (OffsetX + 2 * galaxySizeWithViewScale) divided again by the
            // coefficient, likewise for Y; size is twice the scaled edge.
            region.transform.localPosition = GetWorldCoordsForMap(galaxy.OffsetX + (galaxySizeWithViewScale * 2), galaxy.OffsetY + (galaxySizeWithViewScale * 2));
            region.size = new Vector2(galaxySizeWithViewScale * 2, galaxySizeWithViewScale * 2);

            // Galaxies for new users are tinted translucent green, all others translucent red.
            if (galaxy.IsForNewUsers)
            {
                region.color = new Color(0, 1f, 0, .2f);
            }
            else
            {
                region.color = new Color(1f, 0, 0, .2f);
            }

            var text = region.GetComponentInChildren<TextMesh>();
            text.text = UnityUtils.Localize(galaxy.Name);
            galaxyNames.Add(text);
        }
    }

    /// <summary>
    /// Asks the camera controller to move to the user's station in map coordinates.
    /// </summary>
    public void MoveCameraToBase(User user)
    {
        var loc = GetUserWorldCoordsForMap(user);
        mapCameraCtrl.MoveTo(loc.x, loc.y);
    }

    /// <summary>
    /// Rotates Point about Pivot by the Euler angles, leaving Pivot fixed.
    /// </summary>
    Vector3 RotateAround(Vector3 Point, Vector3 Pivot, Vector3 Euler)
    {
        Vector3 Direction = Point - Pivot;
        Direction = Quaternion.Euler(Euler) * Direction;
        Point = Direction + Pivot;
        return Point;
    }

    /// <summary>
    /// Star size in map units per type; with starSize 2 a red dwarf is 0.4 and any unlisted type is
    /// 2.
    /// </summary>
    float GetStarRadius(StarType starType)
    {
        switch (starType)
        {
            case StarType.BlueSuperGiant:
                return 1f * starSize;
            case StarType.YellowGiant:
                return 0.5f * starSize;
            case StarType.RedDwarf:
                return 0.2f * starSize;
            case StarType.WhiteDwarf:
                return 0.33f * starSize;
            case StarType.BlackHole:
                return 0.166f * starSize;
        }
        return 1f * starSize;
    }

    /// <summary>
    /// Colour used for a star's particle; unlisted types are white.
    /// </summary>
    public static Color GetColorByStarType(StarType type)
    {
        switch (type)
        {
            case StarType.BlueSuperGiant:
                return Color.blue;
            case StarType.YellowGiant:
                return Color.yellow;
            case StarType.RedDwarf:
                return Color.red;
            case StarType.WhiteDwarf:
                return Color.white;
            case StarType.BlackHole:
                return UnityConstants.StandardBtnColor;
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Adds additionalSize to every star particle (a negative value shrinks them) and pushes the
    /// array back to the particle system.
    /// </summary>
    void ChangeCreatedStarsSize(float additionalSize)
    {
        for (int i = 0; i < myParticleArray.Length; ++i)
        {
            myParticleArray[i].startSize += additionalSize;
        }

        mPrSystem.SetParticles(myParticleArray, myParticleArray.Count());
    }

    /// <summary>
    /// Records the user as selected and can move the camera. For the player's own station it clears
    /// the fleet selection, highlights the station button and enables Stop and Boost only while the
    /// station has a destination. It opens the battle window only when isOpenBattle is set and the
    /// camera already stands exactly over the station at call time.
    /// </summary>
    private void SelectUser(User user, bool isOpenBattle, bool isMoveCameraToUser = true)
    {
        IUMobileApp.SelectedUserIdOnMap = user.Id;

        if(isMoveCameraToUser)
        {
            MoveCameraToBase(user);
        }

        if (IUMobileApp.User.Id == user.Id)
        {
            IUMobileApp.CurrentFleetId = 0;
            spaceObjects.GetComponentsInChildren<Button>().ToList().ForEach(x =>
            {
                if (x.transform.parent == spaceObjects.transform)
                    x.SetNormalColor(UnityConstants.StandardBtnColor);
            });
            baseButtonOnOverview.SetNormalColor(UnityConstants.ActiveMenuBtnColor);
            // Return does not apply to the station itself.
            bnReturn.interactable = false;
            bnBoost.interactable = IUMobileApp.User.DestCoordX != null;
            bnStop.interactable = IUMobileApp.User.DestCoordX != null;

            if (user.IsInBattle)
            {
                var userCoords = GetUserWorldCoordsForMap(user);
                if (mapCameraCtrl.transform.position.x == userCoords.x && mapCameraCtrl.transform.position.y == userCoords.y && isOpenBattle)
                {
                    mainCanvas.realtimeBattleScript.Show(null);
                }
            }
        }
    }

    /// <summary>
    /// Moves the camera to the fleet if asked. For the user's own fleet it makes it current,
    /// highlights its overview button and enables Stop and Boost only while it has a destination.
    /// Return is enabled only when the fleet is not at the station's coordinates. The battle window
    /// opens under the same exact camera-position condition as SelectUser.
    /// </summary>
    private void SelectFleet(Fleet fleet, bool isOpenBattle, bool isMoveCameraToFleet)
    {
        var fleetWorldCoords = GetWorldFleetCoordsForMap(fleet);

        if(isMoveCameraToFleet)
        {
            mapCameraCtrl.MoveTo(fleetWorldCoords.x, fleetWorldCoords.y);
        }

        //вывод действующих кнопок на страницу Map и активного текста имени флота
        if (fleet.UserId == IUMobileApp.User.Id)
        {
            IUMobileApp.CurrentFleetId = fleet.Id;
            spaceObjects.GetComponentsInChildren<Button>().ToList().ForEach(x =>
            {
                if (x.transform.parent == spaceObjects.transform)
                    x.SetNormalColor(UnityConstants.StandardBtnColor);
            });
            fleetButtonsOnOverview[fleet.Id].SetNormalColor(UnityConstants.ActiveMenuBtnColor);
            bnStop.interactable = fleet.DestCoordX != null;
            bnBoost.interactable = fleet.DestCoordX != null;

            bnReturn.interactable = !(fleet.CoordX == IUMobileApp.User.CoordX && fleet.CoordY == IUMobileApp.User.CoordY);

            if (fleet.IsInBattle)
            {
                if (mapCameraCtrl.transform.position.x == fleetWorldCoords.x && mapCameraCtrl.transform.position.y == fleetWorldCoords.y && isOpenBattle)
                {
                    mainCanvas.realtimeBattleScript.Show(fleet.Id);
                }
            }
        }
    }

    /// <summary>
    /// Case-insensitive substring search through ToUpper, taking the first star in repository
    /// order; an empty string matches the first star because every name contains it.
    /// </summary>
    private void FindByName(string searchString)
    {
        searchString = searchString.ToUpper();

        var star = IUMobileApp.Repo.StarRepo.GetAll().FirstOrDefault(x => x.Name.ToUpper().Contains(searchString));
        if (star != null)
        {
            var loc = GetStarWorldCoordsForMap(star);
            mapCameraCtrl.MoveTo(loc.x, loc.y);
        }

        mapCamera.transform.position = new Vector3(mapCamera.transform.position.x, mapCamera.transform.position.y, -59);
    }

    Vector3 GetStarWorldCoordsForMap(Star star)
    {
        return GetWorldCoordsForMap(star.CoordX, star.CoordY);
    }

    public Vector3 GetUserWorldCoordsForMap(User user)
    {
        return GetWorldCoordsForMap(user.CoordX, user.CoordY);
    }

    Vector3 GetWorldFleetCoordsForMap(Fleet fleet)
    {
        return GetWorldCoordsForMap(fleet.CoordX, fleet.CoordY);
    }

    /// <summary>
    /// Game to map world: divides by the coefficient, for example (250, 80) with 10 gives (25, 8,
    /// 0); GetWorldCoordsFromMap below is its inverse.
    /// </summary>
    Vector3 GetWorldCoordsForMap(float x, float y)
    {
        return new Vector3(x / starsDistanceShrinkCoef, y / starsDistanceShrinkCoef, 0);
    }

    Vector3 GetWorldCoordsFromMap(float x, float y)
    {
        return new Vector3(x * starsDistanceShrinkCoef, y * starsDistanceShrinkCoef, 0);
    }

    /// <summary>
    /// Projects a map world point through mapCamera to screen space. For a canvas without a camera
    /// that screen point is the UI position; otherwise it is converted into the canvas camera's
    /// world and pushed 10 units forward.
    /// </summary>
    public Vector3 WorldToUIWorldCoord(Vector3 worldPosition)
    {
        var canvasCam = mapCanvas.worldCamera;
        if (canvasCam == null)
        {
            return RectTransformUtility.WorldToScreenPoint(mapCamera, worldPosition);
        }

        var screenPos = RectTransformUtility.WorldToScreenPoint(mapCamera, worldPosition);
        var newWorldPosition = canvasCam.ScreenToWorldPoint(screenPos);
        newWorldPosition = Vector3.forward * 10.0f + newWorldPosition;

        return newWorldPosition;
    }

    Vector3 WorldToScreenCoord(Vector3 worldPosition)
    {
        return mapCamera.WorldToScreenPoint(worldPosition);
    }

    /// <summary>
    /// World rectangle the map camera sees on the z 0 plane, from the viewport corners at the
    /// camera's depth.
    /// </summary>
    Rect ScreenToWorldRectCoord()
    {
        Vector3 bottomLeft = mapCamera.ViewportToWorldPoint(new Vector3(0, 0, -mapCamera.transform.position.z));
        Vector3 topRight = mapCamera.ViewportToWorldPoint(new Vector3(1, 1, -mapCamera.transform.position.z));
        var height = topRight.y;
        var width = topRight.x;

        Rect screenWorldPos = new Rect(bottomLeft.x, bottomLeft.y, topRight.x - bottomLeft.x, topRight.y - bottomLeft.y);


        return screenWorldPos;
    }

    /// <summary>
    /// Creates a 10-unit-wide animated UI line, puts it first among its siblings so it is drawn
    /// behind later siblings, and records its endpoints in createdPaths.
    /// </summary>
    RectTransform DrawPathUI(Vector3 fromWorld, Vector3 toWorld, Color color)
    {
        var newLineRenderer = UnityUtils.DrawUILine(uiPlaceForPaths.gameObject, fromWorld, toWorld, 10, color, pathMaterial);
        PathAnimation pbScript = newLineRenderer.gameObject.AddComponent<PathAnimation>();
        newLineRenderer.transform.SetAsFirstSibling();

        createdPaths.Add(newLineRenderer, new Vector3[2] { fromWorld, toWorld });

        return newLineRenderer;
    }

    #region events

    /// <summary>
    /// Re-activates the main canvas and opens star info over the map window.
    /// </summary>
    private void OnStarClick(int id)
    {
        openWinndowAudioSource.Play();
        mainCanvas.gameObject.SetActive(true);
        starInfo.Show(mapModalWindow.gameObject, id);
    }

    /// <summary>
    /// Selects the fleet, which may open its battle, and then opens the ships window for it.
    /// </summary>
    private void OnFleetClick(int id)
    {
        var fleet = IUMobileApp.Repo.FleetRepo.GetById(id);
        SelectFleet(fleet, true, true);
        ships.Show(mapModalWindow, id);
    }

    /// <summary>
    /// Selects the user, which may open the battle, and then opens user info for them.
    /// </summary>
    private void OnUserClick(int userId)
    {
        var user = IUMobileApp.Repo.UserRepo.GetById(userId);
        SelectUser(user, true, true);
        userInfo.Show(mapModalWindow.gameObject, userId);
    }

    #endregion

    /// <summary>
    /// Returns from the map to the space station window.
    /// </summary>
    public void OnCloseBtnClick()
    {
        mainCanvas.gameObject.SetActive(true);
        spaceStationModalWindow.gameObject.SetActive(true);

        mapModalWindow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends the current fleet to the user's station coordinates; SelectUser disables this button
    /// while the station is selected.
    /// </summary>
    private void OnReturnClick()
    {
        openWinndowAudioSource.Play();
        PhotonClient.Instance.SendRequest<bool>(RequestCode.SetDestinationToFleet, null, IUMobileApp.CurrentFleetId, IUMobileApp.User.CoordX, IUMobileApp.User.CoordY, 0);
    }

    /// <summary>
    /// Sends a destination request with zero coordinates, to the station when no fleet is selected,
    /// otherwise to the current fleet.
    /// </summary>
    private void OnStopClick()
    {
        if (IUMobileApp.CurrentFleetId == 0)
        {
            openWinndowAudioSource.Play();
            PhotonClient.Instance.SendRequest<bool>(RequestCode.SetDestinationToSpaceStation, null, 0, 0);
        }
        else
        {
            openWinndowAudioSource.Play();
            PhotonClient.Instance.SendRequest<bool>(RequestCode.SetDestinationToFleet, null, IUMobileApp.CurrentFleetId, 0, 0, 0);
        }
    }

    /// <summary>
    /// Marks boosters as the card type and opens the card selector for station or fleet flight,
    /// depending on the selection.
    /// </summary>
    private void OnBoostFlyingClick()
    {
        IUMobileApp.CurrentCardType = CardType.Booster;
        if (IUMobileApp.CurrentFleetId == 0)
        {
            mainCanvas.cardSelector.Show(mapModalWindow, BoosterCallerType.UserBaseFlying);
        }
        else
        {
            mainCanvas.cardSelector.Show(mapModalWindow, BoosterCallerType.FleetFlying);
        }
    }
}
