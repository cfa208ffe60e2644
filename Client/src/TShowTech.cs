/*
 * Tutorial hint pinned to a tech tree entry, shown while the tech panel is active. It completes
 * when the object info window is showing a Technology.
 */
using Entities;
using UnityEngine;

public class TShowTech : TutorialBaseItem
{
    public override void Update()
    {
        // The target is looked up before base.Update, so the hint moves onto the first tech tree
        // item in the same frame it is found.
        if (!objectToAttach)
        {
            var techTreeItem = Canvas.tech.GetComponentInChildren<TechTreeItem>();

            if (techTreeItem != null)
            {
                objectToAttach = techTreeItem.gameObject;
            }
        }

        base.Update();

        if (Canvas.objectInfo.gameObject.activeInHierarchy && Canvas.objectInfo.objectToShow.GetType() == typeof(Technology))
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }

    public override bool IsMustShowNow()
    {
        return Canvas.tech.activeInHierarchy;
    }
}
