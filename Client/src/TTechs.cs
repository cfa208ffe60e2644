/*
 * Tutorial hint that completes as soon as the tech panel is active.
 */
using UnityEngine;

public class TTechs : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();

        if (Canvas.tech.activeSelf)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
