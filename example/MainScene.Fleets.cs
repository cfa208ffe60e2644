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

    partial void FinishMap()
    {
        // A tap on the map's empty space is a ray that hits the panel under the galaxies (map units: game units / 10).
        var hitPanel = Child(map.gameObject, "HitPanel").AddComponent<BoxCollider>();
        hitPanel.center = new Vector3(500, 250, 1);
        hitPanel.size = new Vector3(4000, 4000, 0.1f);

        var star = map.starInfo;
        star.setDestinationBtn.onClick.AddListener(star.OnSetDestinationBtnClick);
        Key(NewButton(star.gameObject, "backBtn", star.OnGoBackBtnClick).GetComponentInChildren<UnityEngine.UI.Text>(true), "Common.GoBack");
        // A row of the star's objects: its background and its icon, and the name.
        var item = star.spaceObjectItemPrefab;
        item.AddComponent<UnityEngine.UI.Image>();
        Child(item, "Icon").AddComponent<UnityEngine.UI.Image>();
        Child(item, "Name").AddComponent<UnityEngine.UI.Text>();
        Keep(item);
    }

    partial void FinishBattle()
    {
        // The battle screen opens through its Show; the scene keeps it closed.
        realtimeBattle.gameObject.SetActive(false);
        // The battle camera looks down on the battlefield's centre (ship positions are drawn 10 times larger).
        battleCamera.transform.position = new Vector3(SharedLib.SharedConstants.BattleCenterX * 10, 400, SharedLib.SharedConstants.BattleCenterY * 10);
        battleCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        battleCamera.thisCamera = battleCamera.GetComponent<Camera>();
        battleCamera.thisCamera.orthographicSize = 300;
        // Each ship's health label is a copy of this prefab.
        Child(realtimeBattle.HealthPrefab, "Text").AddComponent<UnityEngine.UI.Text>();
        Keep(realtimeBattle.HealthPrefab, realtimeBattle.SelectionPrefab, realtimeBattle.damageRadiusPrefab, realtimeBattle.armourRadiusPrefab);
        // The bars' fill, and one toggle per own fleet in the battle (at most MaxFleets).
        realtimeBattle.youBar.gameObject.AddComponent<UnityEngine.UI.LayoutElement>();
        realtimeBattle.enemyBar.gameObject.AddComponent<UnityEngine.UI.LayoutElement>();
        for (int i = 0; i < SharedLib.SharedConstants.MaxFleets; i++)
        {
            var toggle = Child(realtimeBattle.UIPlace, "fleetToggle" + i).AddComponent<UnityEngine.UI.Toggle>();
            Child(toggle.gameObject, "Label").AddComponent<UnityEngine.UI.Text>();
            toggle.gameObject.SetActive(false);
            realtimeBattle.bnSelectFleets.Add(toggle);
        }
        // A tap off the ships lands on the battlefield's ground.
        var ground = Child(realtimeBattle.gameObject, "Ground").AddComponent<BoxCollider>();
        ground.center = new Vector3(SharedLib.SharedConstants.BattleCenterX * 10, -1, SharedLib.SharedConstants.BattleCenterY * 10);
        ground.size = new Vector3(4000, 0.1f, 4000);
        // A ship is tapped on its model.
        realtimeBattle.ShipPrefabs.ForEach(x => x.AddComponent<SphereCollider>());
        // The effects' pool the battle takes destroyed ships and modules out of play with.
        Child(gameObject, "GeneratedPool").AddComponent<F3DPool>().poolName = "GeneratedPool";
        var result = realtimeBattle.BattleResultModal;
        var closeBtn = NewButton(result.gameObject, "closeBtn", result.OnCloseBtnClick);
        Object.Destroy(closeBtn.GetComponentInChildren<UnityEngine.UI.Text>(true).gameObject);
        Place(closeBtn.gameObject, result.closeBtnTxt);
        Keep(result.battleLossItemPrefab.gameObject);
        // Each side's losses scroll in a view of their own.
        foreach (var content in new[] { result.attackerLossContent, result.defenderLossContent })
        {
            var view = Child(result.gameObject, content.name + "View");
            view.AddComponent<UnityEngine.UI.ScrollRect>();
            content.transform.SetParent(view.transform, false);
        }
    }
}
