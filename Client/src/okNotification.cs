/*
 * Confirmation dialog. Show sets its text and OK action and activates it; OK runs the action and
 * then hides the dialog, while Cancel or a click on the background only hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class okNotification : MonoBehaviour {
	public Text textLable;
	public Button bnOK;
	public Button bnCancel;
	public Image bgCancel;
	private GameObject parentWindow;
	private Action action;

	void Awake() {
		// The listeners are set once, in Awake, and read action when clicked, so each Show can
		// supply a new action.
		bnOK.onClick.SetListener (() => {
			if (action != null) {
				action();
			}
			this.gameObject.SetActive (false);
		});
		bnCancel.onClick.SetListener (() => {
			this.gameObject.SetActive (false);
		});
			
		bgCancel.gameObject.SetEvent<UnityEngine.EventSystems.PointerEventData> (UnityEngine.EventSystems.EventTriggerType.PointerClick, (data) => {
			this.gameObject.SetActive (false);
		});
	}

	public void Show(GameObject parentWin, string text, Action onOkClick){
		parentWindow = parentWin;

		textLable.text = text;
		action = onOkClick;
		this.gameObject.SetActive (true);
	}
}
