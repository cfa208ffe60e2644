/// <summary>
/// What a fleet sent to a point aims at, sent as an int with RequestCode.SetDestinationToFleet;
/// Default is a plain move to the point.
/// </summary>
public enum FleetTargetType
{
    Default = 0
}
