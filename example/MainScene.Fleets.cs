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
    }
}
