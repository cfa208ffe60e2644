/*
 * Tutorial hint that completes as soon as the chat window is active.
 */
using UnityEngine;

public class TChat : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();

        if (Canvas.chatModalWindow.activeSelf)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
