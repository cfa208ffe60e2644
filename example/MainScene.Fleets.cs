using UnityEngine;

/// <summary>
/// The fleets area's part of the main scene: the buttons of the form-fleet, tactics, star info and battle
/// result windows, which the scene file wires in the editor.
/// </summary>
public partial class MainScene
{
    partial void FinishShips(Ships window)
    {
        var form = window.formFleet;
        var formBtn = NewButton(form.gameObject, "formBtn", form.OnFormBtnClick);
        Object.Destroy(formBtn.GetComponentInChildren<UnityEngine.UI.Text>(true).gameObject);
        Place(formBtn.gameObject, form.formBtnTxt);
        Key(NewButton(form.gameObject, "closeBtn", form.OnCloseBtnClick).GetComponentInChildren<UnityEngine.UI.Text>(true), "Common.GoBack");

        var tactics = window.shipsTactics;
        tactics.autoTacticsBtn.onClick.AddListener(tactics.OnAutoTacticsBtn);
        var closeBtn = NewButton(tactics.gameObject, "closeBtn", tactics.OnGoBackBtnClick);
        Object.Destroy(closeBtn.GetComponentInChildren<UnityEngine.UI.Text>(true).gameObject);
        Place(closeBtn.gameObject, tactics.closeBtnTxt);
        // The ship row's item is a prefab a ship is dragged from; the three waves of eight cells, in rows on the screen.
        tactics.ship3DItemPrefab.gameObject.AddComponent<DragShip>();
        Keep(tactics.ship3DItemPrefab.gameObject);
        for (int i = 0; i < 24; i++)
        {
            var cell = Row<ShipItem>(tactics.waveRows, "Cell" + i);
            cell.gameObject.AddComponent<UnityEngine.UI.Image>();
            cell.gameObject.AddComponent<DragTactic>();
            var rect = cell.GetComponent<RectTransform>() ?? cell.gameObject.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(60, 60);
            rect.localPosition = new Vector3(70 * (i % 8 - 3.5f), 100 - 70 * (i / 8), 0);
        }
    }
}
