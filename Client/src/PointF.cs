/// <summary>
/// A point on the galaxy map (IUMobileApp.GalaxyMapAimCoords); nothing reads its coordinates yet.
/// </summary>
public struct PointF
{
}
