using System.Collections;
using Chimera.UI;
using PELVAVIO.Tutorial.Steps;
using UnityEngine;

/// <summary>
/// Runs the tutorial guides: a trigger (with an optional parameter, e.g. the new UI state) starts
/// the steps that wait for it. The coroutine members are started on SynchMonoBehaviour.
/// </summary>
public interface ITutorialMgr
{
    MonoBehaviour SynchMonoBehaviour { get; }

    /// <summary>
    /// True while a finished step is still being closed.
    /// </summary>
    bool IsFinishPending { get; }

    void Init(UIRoot uiRoot, ContentLoader contentLoader);

    IEnumerator ShowTutorialGuideIfNecessary(string trigger, string parameter = "");

    void ShowTutorialGuideIfNecessaryInstant(string trigger, string parameter = "");

    bool IsTutorialGuideNecessary(string trigger, TutorialExecutionState state);

    bool CanSpawnValidTutorials(string trigger);

    IEnumerator FinishTutorialStep(string tutorialIdent);

    TutorialComponent ShowHelp(string tutorialIdent, string anchor, string text, string orientation, bool autoEdges, bool blocking, bool empty);

    bool TryGetMarker(string tutorialIdent, out TutorialComponent marker);
}
