/*
 * Lights a set of frame images when the user or any of the user's fleets is in battle, and fades
 * them otherwise. It shows an enter-battle button only while the user is in battle and the space
 * station window is open. Check re-runs whenever the change checker reports User or Fleet changes,
 * or when the station window's visibility no longer matches the button state.
 */
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

public class IndicatorFrame : MonoBehaviour
{
    public List<Image> frames;
    private Color defulatColor;
    private Color minColor;
    ChangeChecker battleChecker = new ChangeChecker();
    private bool isEnterButtonActiveNow;
    public Button connectToButton;
    public Image highlightImage;
    public SpaceStation spaceStationWindow;
    public RealtimeBattleScript battleWindow;
    private void Awake()
    {
        ChangeNotifier.AddListener(battleChecker, typeof(User), typeof(Fleet));
        connectToButton.onClick.SetListener(OnConnectToBattleClick);
    }


    // Use this for initialization
    void Start()
    {
        // The opaque color is captured from the first frame before the next line overwrites every
        // frame's color.
        defulatColor = frames[0].color;
        minColor = new Color(defulatColor.r, defulatColor.g, defulatColor.b, 0);
        frames.ForEach(x => x.color = new Color(1,1,1, 0));
        Check();
    }

    // Update is called once per frame
    void Update()
    {
        if (battleChecker.IsUpdated)
        {
            Check();
        }
        // Detects the station window opening or closing, so the button follows the window's
        // visibility.
        if (isEnterButtonActiveNow != spaceStationWindow.gameObject.activeInHierarchy)
        {
            Check();
        }

    }
    private void Check()
    {
        // A fleet in battle lights the frames, but only the user's own battle state can show the
        // enter button.
        if ( IUMobileApp.User.IsInBattle || IUMobileApp.Repo.FleetRepo.GetUserFleets(IUMobileApp.User.Id).Any(x=>x.IsInBattle))
        {
            frames.ForEach(x => x.color = defulatColor);
        }
        else
        {
            frames.ForEach(x => x.color = minColor);
        }
        if (IUMobileApp.User.IsInBattle)
        {
            SetActiveButtonEnterToBattle(spaceStationWindow.gameObject.activeInHierarchy);
        }
        else
        {
            SetActiveButtonEnterToBattle(false);
        }
    }

    private void SetActiveButtonEnterToBattle(bool isActive)
    {
        isEnterButtonActiveNow = isActive;
        highlightImage.gameObject.SetActive(isActive);
        connectToButton.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Hides the button before opening the battle window at index 0.
    /// </summary>
    private void OnConnectToBattleClick()
    {
        SetActiveButtonEnterToBattle(false);
        battleWindow.Show(0);
    }
}
