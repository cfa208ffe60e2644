/*
 * Hint that points at the user's position on the map.
 */
using UnityEngine;

public class TYou : TutorialBaseItem
{
    public override void Update()
    {
        // Refreshed every frame before base.Update places the hint at this world position.
        worldCoordToAttach = Singleton<Map>.Instance.GetUserWorldCoordsForMap(IUMobileApp.User);

        base.Update();
    }
}
