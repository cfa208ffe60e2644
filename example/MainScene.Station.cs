using System.Linq;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The station's part of the scene: the station's camera and the colliders taps hit, the module list's and
/// selector's controls, the technology window's category buttons and tree, and the object panel's and the
/// detailed panel's rows and labels.
/// </summary>
public partial class MainScene
{
    partial void FinishStation()
    {
        var s = spaceStation;
        // The station's camera looks straight down on the modules' plane (x right, z up the screen).
        stationCamera.transform.position = new Vector3(0, 10, 0);
        stationCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        stationCamera.GetComponent<Camera>().orthographicSize = 5;
        // Each model is one cell; the plane under them takes the taps that place a module.
        foreach (var model in s.buildings3dPrefabs)
        {
            model.gameObject.AddComponent<BoxCollider>();
        }
        var plane = Child(s.gameObject, "ModulesPlane");
        plane.transform.position = new Vector3(0, -0.5f, 0);
        var cells = SharedConstants.ModulesMaxWidthAndHeightInCoord * 2 + 1;
        plane.AddComponent<BoxCollider>().size = new Vector3(cells, 0, cells);
        Key(s.CancelButton.GetComponentInChildren<Text>(true), "Common.Cancel");
        Key(s.RotateButtonPrefab.GetComponentInChildren<Text>(true), "Modules.Rotate");
    }

    partial void FinishModules(Modules window)
    {
        var selector = canvas.moduleSelector;
        Key(NewButton(selector.gameObject, "closeBtn", selector.OnCloseBtnClick).GetComponentInChildren<Text>(true), "Common.Close");
    }

    partial void FinishTech(Tech window)
    {
        var types = window.techTypes;
        // The buttons' places are the types' numbers (TechTypes hides the places no type has); the tree
        // scrolls in its own view.
        Drop(types.techTree.gameObject);
        types.techTree = window.techTree;
        for (int i = 0; i <= System.Enum.GetValues(typeof(TechnologyType)).Cast<int>().Max(); i++)
        {
            Button button = null;
            button = NewButton(types.gameObject, "TypeBtn" + i, () => types.OnTechTypeBtnClick(button));
        }
        types.techTreeScrollView.transform.SetParent(window.transform, false);
        types.techTreeScrollView.AddComponent<ScrollRect>();
        window.techTree.transform.SetParent(types.techTreeScrollView.transform, false);
        // A row per depth of the tree; each item shows its picture, name, level and a research mark.
        var tree = window.techTree;
        for (int depth = 0; depth < 4; depth++)
        {
            tree.techItemsHorizontalGroups.Add(Child(tree.gameObject, "Depth" + depth));
        }
        var item = Window<TechTreeItem>(tree.techTreeItemPrefab, "TechTreeItem");
        Place(item.researchInProgress, item.researchInProgressTxt);
    }

    partial void FinishDialogs()
    {
        var info = canvas.objectInfo;
        // The rows of what a build or research takes, in the list PrintComponents fills.
        var rows = new[] { info.reqDark, info.reqSilver, info.reqAlloys, info.reqElectronics, info.reqHelium, info.reqTech };
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].componentType = (ComponentType)i;
        }
        Place(info.componentsContent, rows);
        Place(info.plusMinusChanger, info.bnMinus, info.orderedQuantityTxt, info.bnPlus);
        info.bnMinus.GetComponentInChildren<Text>(true).text = "-";
        info.bnPlus.GetComponentInChildren<Text>(true).text = "+";
        Child(info.progressBar.gameObject, "Bar").AddComponent<LayoutElement>();
        Place(info.progressBar.gameObject, info.constructionTimeLeftTxt);
        Key(info.bnBack.GetComponentInChildren<Text>(true), "Common.Back");
        Key(canvas.okNotificationDialog.bnOK.GetComponentInChildren<Text>(true), "Common.Ok");
        Key(canvas.okNotificationDialog.bnCancel.GetComponentInChildren<Text>(true), "Common.Cancel");
        // CloseWindows leaves the confirmation as it is: the scene keeps it closed until okNotification.Show opens it.
        canvas.okNotificationDialog.gameObject.SetActive(false);
        Key(info.bnDeepInfo.GetComponentInChildren<Text>(true), "ObjectInfo.DeepInfo");
        Key(info.bnConstructShip.GetComponentInChildren<Text>(true), "ModuleInfo.ConstructShip");
        foreach (var row in rows)
        {
            Key(row.buyBtn.GetComponentInChildren<Text>(true), "ObjectInfo.Buy");
        }
        // The panel scales the first child of a ship's model.
        foreach (var model in realtimeBattle.ShipPrefabs)
        {
            Child(model, "Model");
        }
        // The ship types the shipyard's button lists, one row each, unless the ships' part of the scene
        // has put them there.
        var ships = canvas.shipSelector.shipTypesContent;
        if (ships.GetComponentsInChildren<ShipItem>(true).Length == 0)
        {
            foreach (ShipType type in System.Enum.GetValues(typeof(ShipType)))
            {
                Row<ShipItem>(ships, "ShipItem");
            }
        }
        // The selector goes back to the shipyard's panel with its close button, as the module selector does.
        var shipSelector = canvas.shipSelector;
        Key(NewButton(shipSelector.gameObject, "closeBtn", shipSelector.OnCloseBtnClick).GetComponentInChildren<Text>(true), "Common.Close");

        // Each parameter of the detailed panel is a row of its label and its value.
        var deep = canvas.objectDeepInfo;
        foreach (var field in typeof(ObjectDeepInfoScript).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name.StartsWith("di")))
        {
            var row = (GameObject)field.GetValue(deep);
            row.transform.SetParent(deep.paramsContainer.transform, false);
            Key(Child(row, "Label").AddComponent<Text>(), "ObjectDeepInfo." + field.Name.Substring(2));
            Child(row, "Value").AddComponent<Text>();
        }
        Key(deep.isCurrentLvl.GetComponentInChildren<Text>(true), "ObjectDeepInfo.CurrentLevel");
        Key(deep.isNextLvl.GetComponentInChildren<Text>(true), "ObjectDeepInfo.NextLevel");
        Key(deep.isWithBonuses.GetComponentInChildren<Text>(true), "ObjectDeepInfo.WithBonuses");
        Key(deep.bnBack.GetComponentInChildren<Text>(true), "Common.Back");
    }
}
