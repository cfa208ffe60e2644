/*
 * Tutorial hint that completes as soon as the ships panel is active.
 */
using UnityEngine;

public class TShips : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();

        if (Canvas.ships.activeSelf)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
