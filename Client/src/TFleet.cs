/*
 * Tutorial hint that completes when a current fleet id becomes non-zero, unless a fleet was
 * already selected when the component started.
 */
using SharedLib;
using UnityEngine;

public class TFleet : TutorialBaseItem
{
    bool doneIfChangeCurrentFleetId = true;

    /// <summary>
    /// A non-zero id at start turns the automatic completion off for this instance.
    /// </summary>
    public void Start()
    {
        if (IUMobileApp.CurrentFleetId != 0)
        {
            doneIfChangeCurrentFleetId = false;
        }
    }

    public override void Update()
    {
        base.Update();

        if (doneIfChangeCurrentFleetId && IUMobileApp.CurrentFleetId != 0)
        {
            Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
        }
    }
}
