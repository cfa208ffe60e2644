/*
 * Tutorial hint for building ships; it completes when the ship selector appears.
 */
using Entities;
using SharedLib;
using System.Linq;
using UnityEngine;

public class TBuildShip : TutorialBaseItem
{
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
        // Shown only while the ships panel is active and any of the user's ships has a quantity
        // below the registration start count.
        return Canvas.ships.activeInHierarchy &&
            IUMobileApp.Repo.ShipRepo.GetUserShips(IUMobileApp.User.Id).Any(x => x.Quantity < SharedConstants.StartShipCountOnRegistration);
    }
}
