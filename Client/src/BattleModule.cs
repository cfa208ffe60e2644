/*
 * Unity component exposing a settable RealtimeModule reference to other scripts.
 */
using UnityEngine;
using SharedLib;

public class BattleModule : MonoBehaviour
{
	public RealtimeModule RealtimeModule { get; set; }
}
