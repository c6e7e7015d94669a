using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using PELVAVIO.Shared.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Tutorial.Steps;
using UnityEngine;

/// <summary>
/// Runs the tutorials of TutorialBalancingData. A trigger (a UI state change, a finished dialog, a
/// combat event...) first spawns every tutorial that lists it in PossibleTutorialSpawnTriggers and
/// whose start requirements hold, then is handed to the current step of every running tutorial,
/// highest Priority first; a blocking step that reacts keeps the trigger from the tutorials after
/// it. A step that finishes moves its tutorial on; after the last step the tutorial is finished on
/// the server (unless NonPersistant) and its follow-up tutorials start. Markers shown for a
/// tutorial (ShowHelp) are kept per tutorial until they are hidden.
/// </summary>
public class TutorialMgr : MonoBehaviour, ITutorialMgr
{
    [SerializeField] private string m_markerAssetId = "TutorialMarker";

    private UIRoot m_uiRoot;
    private ContentLoader m_contentLoader;

    private readonly Dictionary<string, Tutorial> m_tutorialProgress = new Dictionary<string, Tutorial>();
    private readonly Dictionary<string, TutorialComponent> m_markers = new Dictionary<string, TutorialComponent>();

    private int m_pendingFinishCount;

    public MonoBehaviour SynchMonoBehaviour
    {
        get { return this; }
    }

    /// <summary>
    /// True while a finished tutorial waits for the server's answer.
    /// </summary>
    public bool IsFinishPending
    {
        get { return m_pendingFinishCount > 0; }
    }

    public void Init(UIRoot uiRoot, ContentLoader contentLoader)
    {
        m_uiRoot = uiRoot;
        m_contentLoader = contentLoader;
        m_tutorialProgress.Clear();
        m_markers.Clear();
        m_pendingFinishCount = 0;
    }

    /// <summary>
    /// The tutorials started in this session by name, running and finished ones.
    /// </summary>
    public Dictionary<string, Tutorial> GetTutorialProgress()
    {
        return m_tutorialProgress;
    }

    public void ShowTutorialGuideIfNecessaryInstant(string trigger, string additionalParameter = "")
    {
        StartCoroutine(ShowTutorialGuideIfNecessary(trigger, additionalParameter));
    }

    public IEnumerator ShowTutorialGuideIfNecessary(string trigger, string additionalParameter = "")
    {
        List<string> parameters = new List<string>();
        if (!string.IsNullOrEmpty(additionalParameter))
        {
            parameters.Add(additionalParameter);
        }

        foreach (TutorialBalancingData tutorialBalancing in GetSpawnableTutorials(trigger))
        {
            yield return StartCoroutine(StartTutorial(tutorialBalancing, 0));
        }

        List<Tutorial> runningTutorials = m_tutorialProgress.Values
            .Where(t => !t.IsFinished)
            .OrderByDescending(t => t.Balancing.Priority)
            .ToList();

        foreach (Tutorial tutorial in runningTutorials)
        {
            ITutorialStep step = tutorial.CurrentStep;
            if (tutorial.IsFinished || step == null)
            {
                continue;
            }

            TutorialExecutionInformation executionInformation = new TutorialExecutionInformation();
            yield return StartCoroutine(step.EvaluateStep(trigger, parameters, executionInformation));

            if (executionInformation.ExecutionState != TutorialExecutionState.Nothing && !step.IsNonBlocking)
            {
                yield break;
            }
        }
    }

    /// <summary>
    /// Whether the current step of a running tutorial would react to the trigger with this state.
    /// </summary>
    public bool IsTutorialGuideNecessary(string trigger, TutorialExecutionState executionState)
    {
        foreach (Tutorial tutorial in m_tutorialProgress.Values)
        {
            ITutorialStep step = tutorial.CurrentStep;
            if (step != null && step.GetTutorialExecutionState(trigger) == executionState)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Whether the trigger would spawn a tutorial.
    /// </summary>
    public bool CanSpawnValidTutorials(string trigger)
    {
        return GetSpawnableTutorials(trigger).Count > 0;
    }

    public IEnumerator FinishTutorialStep(string tutorialIdent)
    {
        Tutorial tutorial;
        if (!m_tutorialProgress.TryGetValue(tutorialIdent, out tutorial) || tutorial.IsFinished)
        {
            yield break;
        }

        tutorial.TutorialProgress++;
        if (tutorial.TutorialProgress < tutorial.TutorialSteps.Count)
        {
            yield return StartCoroutine(AutoStartCurrentStep(tutorial));
            yield break;
        }

        yield return StartCoroutine(FinishTutorial(tutorial));
    }

    /// <summary>
    /// Moves a running tutorial back by stepBackWidth steps; the steps left behind are stopped,
    /// and the step it lands on starts again when it is auto-started.
    /// </summary>
    public void StepBackTutorial(string tutorialIdent, int stepBackWidth)
    {
        Tutorial tutorial;
        if (!m_tutorialProgress.TryGetValue(tutorialIdent, out tutorial) || tutorial.IsFinished || stepBackWidth <= 0)
        {
            return;
        }

        int targetProgress = Mathf.Max(0, tutorial.TutorialProgress - stepBackWidth);
        for (int i = tutorial.TutorialProgress - 1; i >= targetProgress; i--)
        {
            tutorial.TutorialSteps[i].Step.Stop();
        }

        tutorial.TutorialProgress = targetProgress;
        StartCoroutine(AutoStartCurrentStep(tutorial));
    }

    /// <summary>
    /// Spawns a marker at the enabled anchor named anchorId for the tutorial; it replaces the
    /// tutorial's earlier marker. Null when no such anchor is enabled or the marker asset is
    /// missing.
    /// </summary>
    public TutorialComponent ShowHelp(string tutorialIdent, string anchorId, string text, string orientation, bool autoEdges, bool blocking, bool empty)
    {
        TutorialComponentAnchor anchor = TutorialComponentAnchor.FindAnchor(anchorId);
        if (anchor == null)
        {
            DIContainer.Logger.Warn(GetType(), "No enabled tutorial anchor " + anchorId + " for tutorial " + tutorialIdent);
            return null;
        }

        GameObject markerAsset = DIContainer.GetAssetProvider("AssetProviderTutorialComponents").GetObject(m_markerAssetId) as GameObject;
        if (markerAsset == null)
        {
            DIContainer.Logger.Error(GetType(), "Tutorial marker asset " + m_markerAssetId + " not found");
            return null;
        }

        TutorialComponent oldMarker;
        if (TryGetMarker(tutorialIdent, out oldMarker))
        {
            oldMarker.Hide(true);
        }

        Transform markerRoot = m_uiRoot != null ? m_uiRoot.transform : transform;
        TutorialUiElement tutorialUiElement = MonoBehaviourRegistry.Instance != null ? MonoBehaviourRegistry.Instance.GetMonoBehaviour<TutorialUiElement>() : null;
        if (tutorialUiElement != null)
        {
            markerRoot = tutorialUiElement.transform;
        }

        GameObject markerObject = Instantiate(markerAsset, markerRoot, false);
        TutorialComponent marker = markerObject.GetComponent<TutorialComponent>();
        if (marker == null)
        {
            marker = markerObject.AddComponent<TutorialComponent>();
        }

        marker.Show(anchor, text, orientation, autoEdges, blocking, empty);
        m_markers[tutorialIdent] = marker;
        return marker;
    }

    /// <summary>
    /// The tutorial's marker while it exists and is not hidden.
    /// </summary>
    public bool TryGetMarker(string tutorialIdent, out TutorialComponent marker)
    {
        if (m_markers.TryGetValue(tutorialIdent, out marker) && marker != null && !marker.IsHidden)
        {
            return true;
        }

        m_markers.Remove(tutorialIdent);
        marker = null;
        return false;
    }

    /// <summary>
    /// Tutorials not started in this session that the trigger spawns and whose start requirements
    /// hold. Of tutorials sharing a PriorityTag only the one with the highest Priority spawns, and
    /// none while one of that tag is running.
    /// </summary>
    private List<TutorialBalancingData> GetSpawnableTutorials(string trigger)
    {
        List<TutorialBalancingData> spawnableTutorials = new List<TutorialBalancingData>();
        if (DIContainer.Player == null)
        {
            return spawnableTutorials;
        }

        IEnumerable<TutorialBalancingData> tutorialBalancings = DIContainerBalancing.Balancing.GetBalancingDataProvider<TutorialBalancingData>().GetBalancingDataList()
            .OrderByDescending(t => t.Priority);

        foreach (TutorialBalancingData tutorialBalancing in tutorialBalancings)
        {
            if (m_tutorialProgress.ContainsKey(tutorialBalancing.NameId))
            {
                continue;
            }

            if (tutorialBalancing.PossibleTutorialSpawnTriggers == null || !tutorialBalancing.PossibleTutorialSpawnTriggers.Contains(trigger))
            {
                continue;
            }

            if (!DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, tutorialBalancing.TutorialStartRequirment))
            {
                continue;
            }

            if (!string.IsNullOrEmpty(tutorialBalancing.PriorityTag) &&
                (spawnableTutorials.Any(t => t.PriorityTag == tutorialBalancing.PriorityTag) ||
                 m_tutorialProgress.Values.Any(t => !t.IsFinished && t.Balancing.PriorityTag == tutorialBalancing.PriorityTag)))
            {
                continue;
            }

            spawnableTutorials.Add(tutorialBalancing);
        }

        return spawnableTutorials;
    }

    private IEnumerator StartTutorial(TutorialBalancingData tutorialBalancing, int startStep)
    {
        Tutorial tutorial = new Tutorial(tutorialBalancing);
        foreach (string stepNameId in tutorialBalancing.StepTemplates)
        {
            TutorialStepBalancingData stepBalancing;
            if (!DIContainerBalancing.TutorialStepBalancingDataProvider.TryGetBalancingData(stepNameId, out stepBalancing))
            {
                DIContainer.Logger.Error(GetType(), "Tutorial step " + stepNameId + " of tutorial " + tutorialBalancing.NameId + " not found");
                continue;
            }

            tutorial.TutorialSteps.Add(new Tutorial.TutorialStep(stepBalancing, CreateStep(stepBalancing).SetupStep(tutorialBalancing.NameId, stepBalancing)));
        }

        if (tutorial.TutorialSteps.Count == 0)
        {
            DIContainer.Logger.Error(GetType(), "Tutorial " + tutorialBalancing.NameId + " has no steps");
            yield break;
        }

        tutorial.TutorialProgress = Mathf.Clamp(startStep, 0, tutorial.TutorialSteps.Count - 1);
        m_tutorialProgress[tutorialBalancing.NameId] = tutorial;

        yield return StartCoroutine(AutoStartCurrentStep(tutorial));
    }

    private IEnumerator AutoStartCurrentStep(Tutorial tutorial)
    {
        BaseTutorialStep step = tutorial.CurrentStep as BaseTutorialStep;
        if (step != null && step.IsAutoStarted)
        {
            yield return StartCoroutine(step.AutoStartStep());
        }
    }

    private BaseTutorialStep CreateStep(TutorialStepBalancingData stepBalancing)
    {
        switch (stepBalancing.StepTemplate)
        {
            case TutorialStepType.ShowTutorialMarker:
                return new ShowTutorialMarkerTutorialStep();
            case TutorialStepType.SpawnDialog:
                return new SpawnDialogTutorialStep();
            case TutorialStepType.ShowTutorialDragToTeamMarker:
                return new ShowTutorialDragToTeamMarkerTutorialStep();
            case TutorialStepType.SpawnCampaign:
                return new SpawnCampaignTutorialStep();
            case TutorialStepType.SpawnRandomMarkers:
                return new SpawnRandomMarkersTutorialStep();
            default:
                // Empty, and the steps whose work is done elsewhere (dialog registration, combat
                // hints): the step only waits for its triggers.
                return new BaseTutorialStep();
        }
    }

    /// <summary>
    /// Ends the tutorial: finished on the server unless NonPersistant (a NonPersistant tutorial can
    /// spawn again), then the follow-up tutorials start at NextTutorialStartStep, those whose start
    /// requirements hold or all of them with ForceStartNextTutorials.
    /// </summary>
    private IEnumerator FinishTutorial(Tutorial tutorial)
    {
        tutorial.IsFinished = true;

        TutorialComponent marker;
        if (TryGetMarker(tutorial.NameId, out marker))
        {
            marker.Hide(true);
        }

        if (tutorial.Balancing.NonPersistant)
        {
            m_tutorialProgress.Remove(tutorial.NameId);
        }
        else
        {
            m_pendingFinishCount++;
            GenericSharedDataObject result = null;
            DIContainerWeb.LogicLayer.FinishTutorial(tutorial.NameId, delegate (GenericSharedDataObject o) { result = o; });

            while (result == null)
            {
                yield return null;
            }

            m_pendingFinishCount--;

            if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
            {
                DIContainer.Logger.Error(GetType(), "ServerError while finishing tutorial " + tutorial.NameId + ": " + result.ServerError);
            }
            else if (result.Error != GenericSharedError.None)
            {
                DIContainer.Logger.Error(GetType(), "Finishing tutorial " + tutorial.NameId + " failed: " + result.Error);
            }
            else
            {
                result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
            }
        }

        if (tutorial.Balancing.FollowUpTutorials == null)
        {
            yield break;
        }

        foreach (string followUpTutorialId in tutorial.Balancing.FollowUpTutorials)
        {
            TutorialBalancingData followUpBalancing;
            if (!DIContainerBalancing.Balancing.GetBalancingDataProvider<TutorialBalancingData>().TryGetBalancingData(followUpTutorialId, out followUpBalancing))
            {
                DIContainer.Logger.Error(GetType(), "Follow-up tutorial " + followUpTutorialId + " of " + tutorial.NameId + " not found");
                continue;
            }

            if (m_tutorialProgress.ContainsKey(followUpTutorialId))
            {
                continue;
            }

            if (!tutorial.Balancing.ForceStartNextTutorials &&
                !DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, followUpBalancing.TutorialStartRequirment))
            {
                continue;
            }

            yield return StartCoroutine(StartTutorial(followUpBalancing, tutorial.Balancing.NextTutorialStartStep));
        }
    }
}
