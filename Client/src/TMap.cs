/*
 * Tutorial hint that completes as soon as the map window is active.
 */
using UnityEngine;

public class TMap : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();

        if (Canvas.mapModalWindow.activeSelf)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
