/*
 * Shows a star's details window. Show records the star id and the window to return to, then opens
 * this window; each enable restarts a coroutine that shows a loading indicator and requests the
 * star from the server, and the reply refreshes labels, values, and the list of users and fleets
 * at the star. The destination button sends the current fleet, or the space station when
 * CurrentFleetId is 0, to the star's coordinates and returns to the parent window on success.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Entities;
using SharedLib;

public class StarInfo : MonoBehaviour {
    public GameObject loading;
    public Image starImage;
    public Sprite UserSprite;
    public Sprite FleetSprite;
    public GameObject spaceObjectItemPrefab;
    public GameObject spaceObjectsPlace;
    public Text titleTxt;
    public Text setDestinationBtnTxt;
    public Text spaceObjectsHeader;
    public Text infoHeader;
    public Text typeNameTxt;
    public Text typeValTxt;
    public Text galaxyTxt;
    public Text galaxyValTxt;
    public Text regenDateNameTxt;
    public Text regenDateValTxt;
    public Text resourcesHeaderTxt;
    public Text darkMatterNameTxt;
    public Text silverNameTxt;
    public Text alloysNameTxt;
    public Text electronicsNameTxt;
    public Text heliumNameTxt;
    public Text darkMatterValTxt;
    public Text silverValTxt;
    public Text alloysValTxt;
    public Text electronicsValTxt;
    public Text heliumValTxt;
    public Button setDestinationBtn;
    private GameObject parentWin;
    private int starId;
    private Star star;
    /// <summary>
    /// Set by ChangeNotifier whenever Fleet data changes; registered in Awake and polled in Update.
    /// </summary>
    ChangeChecker changeCheckerFleet = new ChangeChecker();

    void Awake()
    {
        ChangeNotifier.AddListener(changeCheckerFleet, typeof(Fleet));
    }

    void Update() {
        if (changeCheckerFleet.IsUpdated)
        {
            // Only the labels are rebuilt on a fleet change, so the destination button text
            // follows the current fleet; values and the object list wait for the next server
            // reply.
            InitUI();
        }
    }

	public void Show(GameObject parentWindow, int starId)
    {
        // Kept for LoadStarInfo, and set before the window opens so that it is in place if opening
        // enables this object and OnEnable sends the request.
        this.starId = starId;
        star = IUMobileApp.Repo.StarRepo.GetById(starId);
        parentWin = parentWindow;
        FindObjectOfType<MainCanvas>().OpenWindow(this.gameObject);
    }

    public void OnEnable()
    {
        // Stopping first keeps an unfinished earlier load from sending a second request.
        StopAllCoroutines();
        StartCoroutine(LoadStarInfo());
    }

    private void InitUI()
    {
        titleTxt.text = UnityUtils.Localize("StarInfo.Title") + " \"" + star.Name + "\"";
        infoHeader.text = UnityUtils.Localize("StarInfo.Info");
        typeNameTxt.text = UnityUtils.Localize("StarInfo.Type");
        galaxyTxt.text = UnityUtils.Localize("StarInfo.Galaxy");
        regenDateNameTxt.text = UnityUtils.Localize("StarInfo.ResourceWealthType");
        resourcesHeaderTxt.text = UnityUtils.Localize("StarInfo.Resources");
        darkMatterNameTxt.text = UnityUtils.Localize("Common.DarkMatter");
        silverNameTxt.text = UnityUtils.Localize("Common.Silver");
        alloysNameTxt.text = UnityUtils.Localize("Common.Alloys");
        electronicsNameTxt.text = UnityUtils.Localize("Common.Electronics");
        heliumNameTxt.text = UnityUtils.Localize("Common.Helium");
        setDestinationBtnTxt.text = IUMobileApp.CurrentFleetId == 0 ? UnityUtils.Localize("StarInfo.SetDestinationToSpaceStation") : UnityUtils.Localize("StarInfo.SetDestinationToCurrentFleet");
    }

    IEnumerator LoadStarInfo()
    {
        loading.gameObject.SetActive(true);
        yield return new WaitForEndOfFrame();
        PhotonClient.Instance.SendRequest<Star>(SharedLib.RequestCode.GetStarInfo, GetStarInfoCallback, starId);
    }

    private void GetStarInfoCallback(bool isDispatched, string msg, Star star)
    {
        loading.gameObject.SetActive(false);
        // On failure the loading indicator is hidden but the previous contents stay on screen.
        if (isDispatched)
        {
            this.star = star;
            InitUI();
            PrintInfo();
        }
    }

    private void PrintInfo()
    {
        Galaxy gal = IUMobileApp.Repo.GalaxyRepo.GetById(star.GalaxyId);
        typeValTxt.text = UnityUtils.Localize(star.Type.GetLName());
        galaxyValTxt.text = UnityUtils.Localize(gal.Name);
        regenDateValTxt.text = UnityUtils.Localize(star.ResourceWealthType.GetLName());
        darkMatterValTxt.text = UnityUtils.NumToShortStr((int)star.DarkMatter);
        silverValTxt.text = UnityUtils.NumToShortStr((int)star.Silver);
        alloysValTxt.text = UnityUtils.NumToShortStr((int)star.Alloys);
        electronicsValTxt.text = UnityUtils.NumToShortStr((int)star.Electronics);
        heliumValTxt.text = UnityUtils.NumToShortStr((int)star.Helium);
        starImage.color = Map.GetColorByStarType(star.Type);
        // clear previous objects in place.
        foreach (Transform item in spaceObjectsPlace.transform)
        {
            // The row holding spaceObjectsHeader is kept; every other child from the last print is
            // destroyed.
            if (item != spaceObjectsHeader.transform.parent)
            {
                Destroy(item.gameObject);
            }
        }
        // users
        User user = IUMobileApp.Repo.UserRepo.GetUserInStar(star.Id);
        if (user != null)
        {
            AddSpaceObject(UserSprite, user.Name);
            // When a user is at this star and CurrentFleetId is 0, meaning the space station is
            // the target, the button is hidden; with a fleet selected, or no user here, it is
            // shown.
            if (IUMobileApp.CurrentFleetId == 0)
            {
                setDestinationBtn.gameObject.SetActive(false);
            }
            else
            {
                setDestinationBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            setDestinationBtn.gameObject.SetActive(true);
        }
        // fleets
        foreach (var f in IUMobileApp.Repo.FleetRepo.GetFleetsInStar(star.Id))
        {
            AddSpaceObject(FleetSprite, f.Name);
        }
    }

    private void AddSpaceObject(Sprite image, string name)
    {
        GameObject go = spaceObjectsPlace.AddChild(spaceObjectItemPrefab);
        // Index 1 takes the second Image found in the prefab instance, so the prefab needs at
        // least two Image components.
        go.GetComponentsInChildren<Image>()[1].sprite = image;
        go.GetComponentInChildren<Text>().text = name;
    }

    public void OnSetDestinationBtnClick()
    {
        if (IUMobileApp.CurrentFleetId != 0)
        {
            // Arguments are the fleet id, the star's X and Y, and FleetTargetType.Default as an
            // int; the station request sends only the coordinates.
            PhotonClient.Instance.SendRequest<bool>(SharedLib.RequestCode.SetDestinationToFleet, SetDestinationCallback, IUMobileApp.CurrentFleetId, star.CoordX, star.CoordY, /* because target type is default */ (int)FleetTargetType.Default);
        }
        else
        {
            PhotonClient.Instance.SendRequest<bool>(SharedLib.RequestCode.SetDestinationToSpaceStation, SetDestinationCallback, star.CoordX, star.CoordY);
        }
    }

    private void SetDestinationCallback(bool isDispatched, string msg, bool dummy)
    {
        if (isDispatched)
        {
            // Only a dispatched request closes this window; the bool result is not read.
            OnGoBackBtnClick();
        }
    }

    public void OnGoBackBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin);
    }
}
