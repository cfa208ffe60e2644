/*
 * Tutorial hint shown while the ships panel is open and the user can build at least one of four
 * scout ship types. It completes itself as soon as the ship selector becomes visible.
 */
using Entities;
using SharedLib;
using UnityEngine;

public class TBuidNewShipType : TutorialBaseItem
{
    private string msg;

    public override void Update()
    {
        base.Update();

        if (Canvas.shipSelector.gameObject.activeInHierarchy)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }

    public override bool IsMustShowNow()
    {
        Verification verification = new Verification(IUMobileApp.Repo);

        ShipComponents light = IUMobileApp.Repo.ShipComponentsRepo.GetByType(Entities.ShipType.ScoutLS);
        ShipComponents medium = IUMobileApp.Repo.ShipComponentsRepo.GetByType(Entities.ShipType.ScoutBL);
        ShipComponents heavy = IUMobileApp.Repo.ShipComponentsRepo.GetByType(Entities.ShipType.ScoutGN);
        ShipComponents support = IUMobileApp.Repo.ShipComponentsRepo.GetByType(Entities.ShipType.ScoutMS);

        // The || chain stops at the first type that can be built, asking each for a quantity of 1.
        return
            Canvas.ships.activeInHierarchy &&
            (
                verification.CanConstructShip(1, IUMobileApp.User, light) ||
                verification.CanConstructShip(1, IUMobileApp.User, medium) ||
                verification.CanConstructShip(1, IUMobileApp.User, heavy) ||
                verification.CanConstructShip(1, IUMobileApp.User, support)
            );
    }
}
