/// <summary>
/// The screen a tutorial hint belongs to (TutorialBaseItem.Scene).
/// </summary>
public enum TutorialScene
{
    None,
    Map,
    SpaceStation,
    Battle
}
