/*
 * Lets the player drag a ship item onto a cell of the "WavesRows" grid to place one ship of that
 * kind in the tactics. A press creates a 100×100 Image copy of the item's sprite under "DragArea",
 * and Update moves that copy to the pointer every frame. On left-button release, the cell under
 * the pointer is turned into a row and column, SetShipTacticsPosition is sent with quantity 1, and
 * the cell is selected. The static isDragging flag is shared by every DragShip, so only one such
 * drag runs at a time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SharedLib;
using Entities;

/// <summary>
/// Обрабатывает короткие касания экрана по иcпользуемым кораблям.
/// </summary>
public class DragShip : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Static, so presses on other ship items are ignored until the current drag is released.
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
                foreach (Transform item in WavesRows.transform)
                {
                    // Only the first cell that contains the pointer is used. The drag copy's name
                    // is copied from the source item and must parse as an integer ship id.
                    if (RectTransformUtility.RectangleContainsScreenPoint(item.GetComponent<RectTransform>(), Input.mousePosition, uiCam))
                    {
                        // добавление корабля в тактику
                        int shipId = int.Parse(draggedImage.name);
                        // Cells are counted row by row, 8 to a row: sibling index 19 gives row 2,
                        // column 3.
                        int cellIndex = item.transform.GetSiblingIndex();
                        int rowIndex = cellIndex / 8;
                        int colIndex = cellIndex - rowIndex * 8;

                        Debug.Log("rowIndex:" + rowIndex);
                        Debug.Log("colIndex:" + colIndex);

                        PhotonClient.Instance.SendRequest<bool>(RequestCode.SetShipTacticsPosition, null, shipId, rowIndex, colIndex, 1);
                        GetComponentInParent<ShipsTactics>().SelectCell(item.gameObject);
                        break;
                    }
                }
                // The copy is destroyed whether or not a cell was hit, so a drop outside the grid
                // sends nothing.
                Destroy(draggedImage.gameObject);
                draggedImage = null;
            }
        }
    }

    // перетаскивание корабля при касании
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isDragging)
        {
            isDragging = true;
            var go = new GameObject();
            var img = go.AddComponent<Image>();
            go.SetParent(dragArea.gameObject);
            go.name = name;
            go.tag = "drag";

            Camera uiCam = GetComponentInParent<Canvas>().worldCamera;
            var cPos = uiCam.ScreenToWorldPoint(Input.mousePosition);
            img.transform.position = new Vector3(cPos.x, cPos.y, img.transform.position.z);
            img.rectTransform.sizeDelta = new Vector2(100, 100);
            img.sprite = GetComponentInChildren<Image>().sprite;
            draggedImage = go;
        }
    }
}
