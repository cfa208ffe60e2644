/*
 * Tutorial hint that completes as soon as the settings panel is active.
 */
using UnityEngine;

public class TSettings : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();

        if (Canvas.settings.activeSelf)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
