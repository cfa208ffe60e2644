/*
 * Tutorial hint shown whenever the modules panel is active; it completes once the module selector
 * appears.
 */
using Entities;
using SharedLib;
using UnityEngine;

public class TBuildModule : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();

        if (Canvas.moduleSelector.gameObject.activeInHierarchy)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }

    public override bool IsMustShowNow()
    {
        return Canvas.modules.activeInHierarchy;
    }
}
