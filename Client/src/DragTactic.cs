/*
 * Lets the player drag a ship that is already placed in the tactics grid to another cell or off
 * the grid. A press starts a drag only while the item's ShipItem img is active, and copies that
 * sprite into a 100×100 Image under "DragArea" that follows the pointer. On left-button release,
 * the tactic from GetTacticInCurrentCell is taken as the moved one and the target cell's tactic is
 * looked up. Depending on the target, SetShipTacticsPosition requests move, merge or swap them.
 * Releasing outside every cell sets the moved tactic's quantity to 0. Its static isDragging flag
 * is separate from DragShip's.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SharedLib;
using System.Linq;
using Entities;

/// <summary>
/// Обрабатывает длительные касания экрана по иcпользуемым кораблям.
/// </summary>
public class DragTactic : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Static, so only one DragTactic drag runs at a time across all instances.
    /// </summary>
    public static bool isDragging = false;
    RectTransform dragArea;
    public GameObject draggedImage { get; set; }
    Camera uiCam;

    void Start()
    {
        dragArea = GameObject.Find("DragArea").gameObject.GetComponent<RectTransform>();
        uiCam = GetComponentInParent<Canvas>().worldCamera;
    }

    void Update()
    {
        if (isDragging && draggedImage != null)
        {
            var cPos = uiCam.ScreenToWorldPoint(Input.mousePosition);
            draggedImage.transform.position = new Vector3(cPos.x, cPos.y, draggedImage.transform.position.z);

            if (Input.GetMouseButtonUp(0))
            {
                isDragging = false;
                var WavesRows = GameObject.Find("WavesRows");
                // Stays true only when no cell contains the pointer. Any hit cell clears it and
                // skips the removal below, even when nothing is sent for that cell.
                bool unitIsMoved = true;
                // Read once per release and passed to every lookup below, so all of them see the
                // same list.
                var fleets = IUMobileApp.Repo.FleetRepo.GetUserFleets(IUMobileApp.User.Id).ToList();

                foreach (Transform item in WavesRows.transform)
                {
                    if (RectTransformUtility.RectangleContainsScreenPoint(item.GetComponent<RectTransform>(), Input.mousePosition, uiCam))
                    {
                        // пересторить позицию корабля в тактике
                        var index = item.transform.GetSiblingIndex();
                        var curTacticShip = ShipsTactics.GetTacticInCurrentCell(fleets);
                        var positionTacticShip = ShipsTactics.GetTacticInCell(index, fleets);
                        // Nothing is sent when there is no current tactic or when the target holds
                        // that same tactic, but the drop still counts as a hit.
                        if (curTacticShip != null && curTacticShip != positionTacticShip)
                        {
                            if (positionTacticShip == null)
                            {
                                // Empty target: the old position is cleared with quantity 0, then
                                // the full quantity is written at the target's row and column.
                                ShipsTactics.GetRowColByCellIndexes(index, out int rowIndex, out int colIndex);
                                PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, curTacticShip.ShipId, curTacticShip.WaveRowIndex, curTacticShip.WaveColumnIndex, 0);
                                PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, curTacticShip.ShipId, rowIndex, colIndex, curTacticShip.Quantity);
                            }
                            else
                                if (curTacticShip.ShipId == positionTacticShip.ShipId)
                            {
                                // Same ship in both cells: the source is cleared and the target
                                // gets the sum. For example, quantities 3 and 2 leave 0 at the
                                // source and 5 at the target.
                                PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, curTacticShip.ShipId, curTacticShip.WaveRowIndex, curTacticShip.WaveColumnIndex, 0);
                                PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, curTacticShip.ShipId, positionTacticShip.WaveRowIndex, positionTacticShip.WaveColumnIndex, curTacticShip.Quantity + positionTacticShip.Quantity);
                            }
                            else
                            if (positionTacticShip.ShipId != curTacticShip.ShipId)
                            {
                                // Different ships: both positions are set to 0 first, then each
                                // ship is written at the other's old position with its own
                                // quantity.
                                PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, curTacticShip.ShipId, curTacticShip.WaveRowIndex, curTacticShip.WaveColumnIndex, 0);
                                PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, positionTacticShip.ShipId, positionTacticShip.WaveRowIndex, positionTacticShip.WaveColumnIndex, 0);
                                PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, positionTacticShip.ShipId, curTacticShip.WaveRowIndex, curTacticShip.WaveColumnIndex, positionTacticShip.Quantity);
                                PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, curTacticShip.ShipId, positionTacticShip.WaveRowIndex, positionTacticShip.WaveColumnIndex, curTacticShip.Quantity);
                            }
                            // The target becomes the selected cell only when requests were sent.
                            GetComponentInParent<ShipsTactics>().SelectCell(item.gameObject);
                        }
                        unitIsMoved = false;
                        break;
                    }
                }

                if (unitIsMoved)//удаляется корабль из тактики
                {
                    var curTacticShip = ShipsTactics.GetTacticInCurrentCell(fleets);
                    if (curTacticShip != null)
                    {
                        // Same quantity-0 request the move branches use to clear a position.
                        PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, curTacticShip.ShipId, curTacticShip.WaveRowIndex, curTacticShip.WaveColumnIndex, 0);
                    }
                }
                Destroy(draggedImage.gameObject);
                draggedImage = null;
            }
        }
    }

    // перетаскивание корабля при длительном касании
    public void OnPointerDown(PointerEventData eventData)
    {
        var img = GetComponent<ShipItem>().img;
        // Ignored while another DragTactic drag is running or while the item's image object is
        // inactive.
        if (!isDragging && img.gameObject.activeSelf)
        {
            isDragging = true;
            var go = new GameObject();
            var img2 = go.AddComponent<Image>();
            go.SetParent(dragArea.gameObject);
            go.name = name;

            Camera uiCam = GetComponentInParent<Canvas>().worldCamera;
            var cPos = uiCam.ScreenToWorldPoint(Input.mousePosition);
            img2.transform.position = new Vector3(cPos.x, cPos.y, img2.transform.position.z);
            img2.rectTransform.sizeDelta = new Vector2(100, 100);
            img2.sprite = img.sprite;
            draggedImage = go;
        }
    }
}
