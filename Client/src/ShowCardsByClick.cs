/*
 * On click, stores cardTypeToOpen as the current card type, then opens the main canvas card
 * selector over the space station modal window.
 */
using Entities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class ShowCardsByClick : MonoBehaviour, IPointerClickHandler
{
	public CardType cardTypeToOpen;

	public void OnPointerClick(PointerEventData eventData)
	{
		var mainCanvas = UnityEngine.Object.FindObjectOfType<MainCanvas>();
		IUMobileApp.CurrentCardType = cardTypeToOpen;
		mainCanvas.cardSelector.Show(mainCanvas.spaceStationModalWindow, BoosterCallerType.None, true);
	}

}
