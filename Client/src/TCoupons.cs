/*
 * Tutorial hint that completes as soon as the packages and cards shop window is active.
 */
using UnityEngine;

public class TCoupons : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();

        if (Canvas.packagesAndCardsShopWindow.gameObject.activeSelf)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
