/*
 * Base component for one tutorial hint. Each frame it repositions itself onto a UI object or a
 * world point, and a click area, if set, completes it through the manager. Subclasses add their
 * own completion checks in Update and their own visibility condition in IsMustShowNow.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class TutorialBaseItem : MonoBehaviour
{
    /// <summary>
    /// Sort key: the manager offers hints in ascending Priority order.
    /// </summary>
    public float Priority;
    /// <summary>
    /// True puts the hint in the manager's event list, where IsMustShowNow decides when it is
    /// shown; false means it is picked by Scene.
    /// </summary>
    public bool isByEvent;
    public TutorialScene Scene;

    [Header("Close on click")]
    public RectTransform clickAreaToClose;

    [Header("Attach")]
    public GameObject objectToAttach;
    public Vector3 worldCoordToAttach;

    public bool isAttachToWorldCoord;

    [Header("Parameters")]
    public string IdToSave = Guid.NewGuid().ToString();

    public MainCanvas Canvas { get; set; }

    public virtual void Awake()
    {
        Canvas = FindObjectOfType<MainCanvas>();

        // Clicking the area counts as completion, so the hint is saved as done rather than just
        // hidden.
        if (clickAreaToClose)
        {
            clickAreaToClose.gameObject.SetEvent<PointerEventData>(EventTriggerType.PointerClick, (data) =>
            {
                Singleton<TutorialManager>.Instance.CloseCurrentAndShowNextTutorial(true);
            });
        }
    }

    public virtual void Update()
    {
        MoveToAttached();
    }

    public virtual bool IsMustShowNow()
    {
        // Default false, so an event hint that does not override this is never chosen.
        return false;
    }
    [ContextMenu("Move to attached")]
    public void MoveToAttached()
    {
        // A set object wins over worldCoordToAttach; with isAttachToWorldCoord its position is
        // treated as a world point and converted, otherwise it is copied as is.
        if (objectToAttach)
        {
            if (isAttachToWorldCoord)
            {
                transform.position = WorldToUICoordByScene(objectToAttach.transform.position);
            }
            else
            {
                transform.position = objectToAttach.transform.position;
            }
        }
        else if (isAttachToWorldCoord)
        {
            transform.position = WorldToUICoordByScene(worldCoordToAttach);
        }
    }

    /// <summary>
    /// Converts through the map when the map window is active, otherwise through the battle view
    /// when that is active; with neither active it returns Vector3.zero.
    /// </summary>
    private Vector3 WorldToUICoordByScene(Vector3 worldCoord)
    {
        if (Canvas.mapModalWindow.activeInHierarchy)
        {
            return Singleton<Map>.Instance.WorldToUIWorldCoord(worldCoord);
        }
        if (Canvas.realtimeBattleScript.gameObject.activeInHierarchy)
        {
            return Canvas.realtimeBattleScript.GetGameObjectUIWorldPosition(worldCoord);
        }

        return Vector3.zero;
    }
}
