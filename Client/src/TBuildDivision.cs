/*
 * Tutorial hint shown while the ships panel is open and the user may form a division fleet; it
 * completes once the fleet forming window appears.
 */
using Entities;
using SharedLib;
using UnityEngine;

public class TBuildDivision : TutorialBaseItem
{
    private string msg;

    public override void Update()
    {
        base.Update();

        if (Canvas.formFleet.gameObject.activeInHierarchy)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }

    public override bool IsMustShowNow()
    {
        Verification verification = new Verification(IUMobileApp.Repo);

        // The out message from CanFormFleet goes into msg and is not read here.
        return
            Canvas.ships.activeInHierarchy &&
            verification.CanFormFleet(IUMobileApp.User, Entities.FleetType.Division, out msg);
    }
}
