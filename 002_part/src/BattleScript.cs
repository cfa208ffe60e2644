using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene references of the turn-based battle screen: UnityBattle draws the battle into them and
/// ShipInfo reuses the ship prefabs for its 3D preview.
/// </summary>
public class BattleScript : MonoBehaviour
{
    public MainCanvas canvas;
    public GameObject BattleModalWindow;
    public SpaceStation SpaceStationModal;
    public BattleResult BattleResultModal;

    [Header("3D")]
    public Camera Camera3d;
    public RectTransform battleRect;
    public GameObject BattlePlace;
    public GameObject ModulePlace;
    /// <summary>
    /// Indexed by ShipComponents.ModelIndex.
    /// </summary>
    public List<GameObject> ShipPrefabs;
    public List<GameObject> ExplosionPrefabs;
    public float shipsScale;
    public float modulesScale;

    [Header("UI")]
    public GameObject HealthsPlace;
    public GameObject HealthPrefab;
    public Button bnChangeTactics;
    public Text behindRoundTimeLeftText;

    /// <summary>
    /// True once the server has ended the current round.
    /// </summary>
    public bool IsRoundEndedByServer;
}
