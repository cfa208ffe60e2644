/*
 * Hint with no completion check; it only follows its attachment each frame.
 */
using UnityEngine;

public class TMapLegend : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();
    }
}
