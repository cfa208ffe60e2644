/*
 * Tutorial step shown while the ships panel is open and the user has fewer than
 * SharedConstants.MaxFleets fleets; it advances once the fleet-forming window is active.
 */
using Entities;
using SharedLib;
using System.Linq;

public class TBuidFleet : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();
        if (Canvas.formFleet.gameObject.activeInHierarchy)
        {
            TutorialManager.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }

    public override bool IsMustShowNow()
    {
        return Canvas.ships.activeInHierarchy && IUMobileApp.Repo.FleetRepo.GetUserFleets(IUMobileApp.User.Id).Count() < SharedConstants.MaxFleets;
    }
}
