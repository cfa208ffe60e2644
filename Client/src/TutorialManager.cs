/*
 * Singleton that decides which tutorial hint is visible, at most one at a time. Start loads the
 * child hints not yet saved as done, sorts them by Priority and splits them into event-driven and
 * scene-ordered lists. Each time a window opens, and each time a hint reports completion,
 * CloseCurrentAndShowNextTutorial hides the current hint and picks the next.
 */
using Entities;
using SharedLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class TutorialManager : Singleton<TutorialManager>
{
    private MainCanvas canvas;

    private List<TutorialBaseItem> eventTutorials = new List<TutorialBaseItem>();
    private List<TutorialBaseItem> orderedTutorials = new List<TutorialBaseItem>();

    private TutorialBaseItem current;
    private TutorialScene currentScene;
    private const string saveKey = "Tutorial";

    private bool isTutorialDone;

    private void Start()
    {
        currentScene = TutorialScene.None;

        isTutorialDone = IUMobileApp.User.IsTutorialDone;

        canvas = FindObjectOfType<MainCanvas>();
        canvas.OnOpenWindow += OnOpenWindow;

        if (!isTutorialDone)
        {
            List<TutorialBaseItem> items = GetComponentsInChildren<TutorialBaseItem>(true).ToList();

            // Set here as well because Unity does not run Awake on inactive children, yet their
            // IsMustShowNow may be called while they are hidden.
            items.ForEach(x => x.Canvas = canvas);

            // Iterates over a copy so that items can be removed from the list inside the loop.
            foreach (var item in items.ToArray())
            {
                int done = PlayerPrefs.GetInt(saveKey + item.IdToSave, 0);

                if (done != 0)
                {
                    items.Remove(item);
                }
            }

            // Both lists below keep this Priority order, so FirstOrDefault returns the lowest
            // priority that matches.
            items = items.OrderBy(x => x.Priority).ToList();

            orderedTutorials = items.Where(x => !x.isByEvent).ToList();
            eventTutorials = items.Where(x => x.isByEvent).ToList();
        }

        CloseCurrentAndShowNextTutorial(false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        canvas.OnOpenWindow -= OnOpenWindow;
    }

    /// <summary>
    /// The check is passed to DoAfterUpdate rather than run inline. With isDone false, the hidden
    /// hint is not saved and may be offered again.
    /// </summary>
    private void OnOpenWindow()
    {
        this.DoAfterUpdate(() =>
        {
            CloseCurrentAndShowNextTutorial(false);
        });
    }

    public void CloseCurrentAndShowNextTutorial(bool isDone)
    {
        bool isBattle = canvas.realtimeBattleScript.gameObject.activeInHierarchy;
        bool isMap = canvas.mapModalWindow.activeInHierarchy;
        bool isSpaceStation = !isMap && !isBattle;

        if (isSpaceStation && currentScene != TutorialScene.None)
        {
            currentScene = TutorialScene.SpaceStation;
        }
        else if (isMap && currentScene != TutorialScene.Map)
        {
            currentScene = TutorialScene.Map;
        }
        else if (isBattle && currentScene != TutorialScene.Battle)
        {
            currentScene = TutorialScene.Battle;
        }

        // Only a completed hint is saved and dropped from both lists; a hint closed with isDone
        // false stays eligible.
        if (current)
        {
            if (isDone)
            {
                PlayerPrefs.SetInt(saveKey + current.IdToSave, 1);

                if (orderedTutorials.Contains(current))
                {
                    orderedTutorials.Remove(current);
                }

                if (eventTutorials.Contains(current))
                {
                    eventTutorials.Remove(current);
                }
            }

            current.gameObject.SetActive(false);
            current = null;
        }

        // After the last hint has been shown this returns early, so later calls still close and
        // save but show nothing.
        if (isTutorialDone)
        {
            return;
        }

        // Event hints come first: the first in priority order whose condition holds right now.
        TutorialBaseItem next = eventTutorials.FirstOrDefault(x => x.IsMustShowNow());

        // Otherwise the first ordered hint for the open modal is chosen; with none of the three
        // modals active, next stays null and nothing is shown.
        if (next == null)
        {
            if (canvas.mapModalWindow.activeSelf)
            {
                next = orderedTutorials.FirstOrDefault(x => x.Scene == TutorialScene.Map);
            }
            else if (canvas.spaceStationModalWindow.activeSelf)
            {
                next = orderedTutorials.FirstOrDefault(x => x.Scene == TutorialScene.SpaceStation);
            }
            else if (canvas.battleModalWindow.activeSelf)
            {
                next = orderedTutorials.FirstOrDefault(x => x.Scene == TutorialScene.Battle);
            }
        }

        Show(next);
    }

    private void Show(TutorialBaseItem tutorialToShow)
    {
        // With tutorials turned off in settings, nothing is shown and current stays null.
        if (!IUMobileSettings.Tutorial)
        {
            return;
        }

        if (tutorialToShow == null)
        {
            return;
        }

        tutorialToShow.gameObject.SetActive(true);
        current = tutorialToShow;
        currentScene = tutorialToShow.Scene;

        // The hint shown stays in its list until it is done: showing the last one tells the server.
        if (orderedTutorials.Count + eventTutorials.Count == 1)
        {
            PhotonClient.Instance.SendRequest<bool>(RequestCode.SetTutorialIsDone, null);
            isTutorialDone = true;
        }
    }

    [ContextMenu("Drop saved info")]
    public void DropSavedInfo()
    {
        foreach (var item in GetComponentsInChildren<TutorialBaseItem>(true).ToArray())
        {
            PlayerPrefs.SetInt(saveKey + item.IdToSave, 0);
        }
    }
}
