using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene references of the turn-based battle screen; ShipInfo reuses its ship prefabs for its 3D
/// preview.
/// </summary>
public class BattleScript : MonoBehaviour
{
    /// <summary>
    /// Indexed by ShipComponents.ModelIndex.
    /// </summary>
    public List<GameObject> ShipPrefabs;
}
