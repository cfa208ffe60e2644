/*
 * Ties a scene object to a user id, optional fleet id and RealtimeShipInFleet.
 */
using UnityEngine;
using SharedLib;

public class BattleShip : MonoBehaviour
{
	public int userId;
	public int? fleetId;
	public RealtimeShipInFleet RealtimeShip { get; set; }
}
