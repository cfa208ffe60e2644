/*
 * Tutorial hint that completes as soon as the modules panel is active.
 */
using UnityEngine;

public class TModules : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();

        if (Canvas.modules.activeSelf)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
