/*
 * Hint with no completion check; it only follows its attachment each frame.
 */
using Entities;
using UnityEngine;

public class TEnemy : TutorialBaseItem
{
    public override void Update()
    {
        base.Update();
    }
}
