/*
 * Tutorial step that points at the first created battle ship the user owns, searching each frame
 * until one is found, and advances once anything is selected in the realtime battle.
 */
using Entities;
using SharedLib;
using UnityEngine;

public class TSelect : TutorialBaseItem
{
    public override void Update()
    {
        if (!objectToAttach)
        {
            foreach (var item in Canvas.realtimeBattleScript.GetCreatedShips())
            {
                if (IUMobileApp.Repo.ShipRepo.GetUserShip(IUMobileApp.User.Id, item.Key.ShipId) != null)
                {
                    objectToAttach = item.Value;
                    break;
                }
            }
        }
        base.Update();

        if (Canvas.realtimeBattleScript.IsAnybodySelected())
        {
            TutorialManager.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
