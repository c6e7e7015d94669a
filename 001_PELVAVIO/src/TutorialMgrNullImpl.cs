/*
 * Implements ITutorialMgr without keeping any state. Init ignores its arguments, and every query
 * answers false or null. It is still a MonoBehaviour, so it can hand itself out as the object to
 * run coroutines on.
 */
using System.Collections;
using Chimera.UI;
using PELVAVIO.Tutorial.Steps;
using UnityEngine;

/// <summary>
/// The tutorial manager when no tutorial runs: no guide is ever necessary, no marker is shown and
/// the coroutines end at once.
/// </summary>
public class TutorialMgrNullImpl : MonoBehaviour, ITutorialMgr
{
    public MonoBehaviour SynchMonoBehaviour
    {
        get { return this; }
    }

    /// <summary>
    /// No finish is ever sent to the server, so none is ever pending.
    /// </summary>
    public bool IsFinishPending
    {
        get { return false; }
    }

    public void Init(UIRoot uiRoot, ContentLoader contentLoader)
    {
    }

    public IEnumerator ShowTutorialGuideIfNecessary(string trigger, string parameter = "")
    {
        // An empty iterator, so callers can still start or yield it as a coroutine.
        yield break;
    }

    public void ShowTutorialGuideIfNecessaryInstant(string trigger, string parameter = "")
    {
    }

    public bool IsTutorialGuideNecessary(string trigger, TutorialExecutionState state)
    {
        return false;
    }

    public bool CanSpawnValidTutorials(string trigger)
    {
        return false;
    }

    public IEnumerator FinishTutorialStep(string tutorialIdent)
    {
        yield break;
    }

    public TutorialComponent ShowHelp(string tutorialIdent, string anchor, string text, string orientation, bool autoEdges, bool blocking, bool empty)
    {
        return null;
    }

    public bool TryGetMarker(string tutorialIdent, out TutorialComponent marker)
    {
        // The out parameter must be assigned. Null with false matches what TutorialMgr returns
        // when no marker is found.
        marker = null;
        return false;
    }
}
