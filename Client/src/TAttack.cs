/*
 * Tutorial step that points at the first created battle ship the user does not own, and moves to
 * the next step once any attack happens in the realtime battle.
 */
using Entities;
using SharedLib;
using UnityEngine;

public class TAttack : TutorialBaseItem
{
    public override void Update()
    {
        if (!objectToAttach)
        {
            foreach (var item in Canvas.realtimeBattleScript.GetCreatedShips())
            {
                if (IUMobileApp.Repo.ShipRepo.GetUserShip(IUMobileApp.User.Id, item.Key.ShipId) == null)
                {
                    objectToAttach = item.Value;
                    break;
                }
            }
        }
        base.Update();

        if (Canvas.realtimeBattleScript.IsAnybodyAttacked())
        {
            TutorialManager.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
