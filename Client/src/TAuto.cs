/*
 * A tutorial step that adds nothing to TutorialBaseItem's behaviour.
 */
using UnityEngine;

public class TAuto : TutorialBaseItem
{
}
