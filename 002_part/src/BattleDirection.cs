/// <summary>
/// Way a ship flies in the turn-based battle, as ShipInWave.Direction holds it: 1 up the screen,
/// -1 down.
/// </summary>
public enum BattleDirection
{
    fromDefenderToAttacker = 1
}
