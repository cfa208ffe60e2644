/*
 * Tutorial hint about imperials; it completes when the shop opens.
 */
using UnityEngine;

public class TImp : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();

        if (Canvas.shop.gameObject.activeSelf)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }

    /// <summary>
    /// Shown once the user has a positive imperials balance that differs from the registration
    /// start amount; a missing canvas or user means no.
    /// </summary>
    public override bool IsMustShowNow()
    {
        if (Canvas == null)
        {
            return false;
        }

        if (IUMobileApp.User == null)
        {
            return false;
        }

        return IUMobileApp.User.Imperials > 0 && IUMobileApp.User.Imperials != SharedLib.SharedConstants.UserStartImperials;
    }
}
