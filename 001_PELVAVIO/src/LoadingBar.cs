/*
 * Shows loading progress and startup errors from a queue of tagged entries, displaying only the
 * entry at the head of the list. The list is re-sorted by bar state and then priority whenever an
 * entry is added, so callers queue progress or errors under a tag and the head decides which
 * panel, labels and button action are visible. Entries can be updated or removed by tag; removing
 * the head promotes and shows the next one, while changes to entries behind it are stored but not
 * displayed until they reach the head. Entries whose progress has reached 1 are purged whenever
 * new progress is queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LoadingBar : MonoBehaviour
{
    [Header("Background")]
    [SerializeField]
    private Animator m_wideScreenAnimator;
    [Header("Progress Info")] 
    [SerializeField]
    private GameObject m_InfoContainer;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_InfoLabel;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_InfoLabelCopy;
    [SerializeField]
    private Animator m_InfoProgress;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_InfoProgressLabel;
    [Header("Error")] 
    [SerializeField]
    private TMPro.TextMeshProUGUI m_ErrorLabel;
    [Header("Error With Action")] 
    [SerializeField] 
    private GameObject m_ErrorContainer;
    [SerializeField] 
    private GameObject m_ErrorButton;
    [SerializeField] 
    private TMPro.TextMeshProUGUI m_ErrorWithActionLabel;
    [SerializeField] 
    private TMPro.TextMeshProUGUI m_ActionButtonLabel;

    private float m_maximumProgressSize;

    /// <summary>
    /// Click action of the last ErrorButton entry shown; it is replaced only when another such
    /// entry is displayed and is never cleared.
    /// </summary>
    private Action m_errorAction;

    /// <summary>
    /// Kept ordered by BarState then ascending Priority after each insertion; element 0 is the
    /// entry on screen. Tags are treated as unique: every lookup returns the first match.
    /// </summary>
    private List<LoadingBarStateSetup> m_loadingBarStateSetups = new List<LoadingBarStateSetup>();
    
    public void Init()
    {
        AspectRatioType aspectRatioType = AspectRatio.GetAspectRatio(Screen.width, Screen.height);
        if (m_wideScreenAnimator != null)
        {
            // Every ratio other than 4:3 counts as widescreen.
            m_wideScreenAnimator.SetBool("IsWidescreen", !(aspectRatioType == AspectRatioType.Ratio4to3));
        }
    }

    public void HideAllLoadingInfos()
    {
        // Walks backwards so removals keep remaining indices valid; the head is removed last, when
        // the list is already empty, so no intermediate entry gets shown.
        for (int index = m_loadingBarStateSetups.Count - 1; index >= 0; index--)
        {
            HideLoadingStateInfo(m_loadingBarStateSetups[index]);
        }
    }

    public void UpdateLoadingInfoProgress(string stateTag, string loca, float progress)
    {
        LoadingBarStateSetup loadingBarStateSetup = GetTaggedLoadingBarStateSetup(stateTag);
        if (loadingBarStateSetup != null)
        {
            loadingBarStateSetup.UpdateLoadingStateSetup(progress, loca);
        }
        else
        {
            // Unknown tags are ignored; progress is never queued implicitly by an update.
            return;
        }

        // An update does not change priority, so no re-sort is needed; the display refreshes only
        // if this tag is the head.
        LoadingBarStateSetup currentStateWithHightestPriority = m_loadingBarStateSetups.FirstOrDefault();
        if (currentStateWithHightestPriority != null && currentStateWithHightestPriority.Tag == stateTag)
        {
            ShowLoadingStateInfo(currentStateWithHightestPriority);
        }
    }

    public void HideLoadingStateInfo(string stateTag)
    {
        LoadingBarStateSetup loadingBarStateSetup = GetTaggedLoadingBarStateSetup(stateTag);
        if (loadingBarStateSetup != null)
        {
            HideLoadingStateInfo(loadingBarStateSetup);
        }
    }

    private void HideLoadingStateInfo(LoadingBarStateSetup loadingBarStateSetup)
    {
        // The head is captured before removal to tell whether the removed entry was on screen;
        // removing any other entry leaves the display as it is.
        LoadingBarStateSetup currentStateWithHightestPriority = m_loadingBarStateSetups.FirstOrDefault();
        m_loadingBarStateSetups.Remove(loadingBarStateSetup);
        if (!loadingBarStateSetup.Equals(currentStateWithHightestPriority))
        {
            return;
        }

        currentStateWithHightestPriority = m_loadingBarStateSetups.FirstOrDefault();
        if (currentStateWithHightestPriority != null)
        {
            ShowLoadingStateInfo(currentStateWithHightestPriority);
        }
    }

    private void ShowLoadingStateInfo(LoadingBarStateSetup loadingBarStateSetup)
    {
        // Without the info container nothing is shown, error states included.
        if (m_InfoContainer == null)
        {
            return;
        }
        
        EnableStateDependentObjects(loadingBarStateSetup.BarState);
        switch (loadingBarStateSetup.BarState)
        {
            case LoadingBarState.LoadingBar:
                if (m_InfoLabel != null)
                {
                    m_InfoLabel.text = loadingBarStateSetup.Label;
                }
                if (m_InfoLabelCopy != null)
                {
                    m_InfoLabelCopy.text = loadingBarStateSetup.Label;
                }
                SetLoadingBar(loadingBarStateSetup.Progress, loadingBarStateSetup.AdditionalLabel);
                break;
            case LoadingBarState.ErrorButton:
                if (m_ErrorWithActionLabel != null)
                {
                    m_ErrorWithActionLabel.text = loadingBarStateSetup.Label;
                }
                if (m_ActionButtonLabel != null)
                {
                    m_ActionButtonLabel.text = loadingBarStateSetup.AdditionalLabel;
                }
                
                // Stored for OnErrorActionClicked.
                m_errorAction = loadingBarStateSetup.ClickAction;
                break;
            case LoadingBarState.ErrorText:
                if (m_ErrorLabel != null)
                {
                    m_ErrorLabel.text = loadingBarStateSetup.Label;    
                }
                break;
            default:
                // Any BarState without a case throws.
                throw new ArgumentOutOfRangeException();
        }
    }

    private void EnableStateDependentObjects(LoadingBarState loadingBarState)
    {
        if (m_InfoContainer != null)
        {
            m_InfoContainer.SetActive(loadingBarState == LoadingBarState.LoadingBar);
        }
        if (m_ErrorContainer != null)
        {
            m_ErrorContainer.SetActive(loadingBarState != LoadingBarState.LoadingBar);
        }
        if (m_ErrorButton != null)
        {
            m_ErrorButton.SetActive(loadingBarState == LoadingBarState.ErrorButton);
        }
        // The two error labels may be the same object; the extra clause keeps a shared label
        // active for both error states, which the other label's SetActive call would otherwise
        // turn off. Example: with a shared label and ErrorButton, both expressions are true, so it
        // stays visible.
        if (m_ErrorLabel != null)
        {
            m_ErrorLabel.gameObject.SetActive(loadingBarState == LoadingBarState.ErrorText || m_ErrorLabel == m_ErrorWithActionLabel && loadingBarState == LoadingBarState.ErrorButton);
        }
        if (m_ErrorWithActionLabel != null)
        {
            m_ErrorWithActionLabel.gameObject.SetActive(loadingBarState == LoadingBarState.ErrorButton || m_ErrorLabel == m_ErrorWithActionLabel && loadingBarState == LoadingBarState.ErrorText);
        }
    }

    public void QueueNewLoadingInfo(string stateTag, int priority, string message, float progress, string progressLabel = "")
    {
        // Entries with Progress of 1 or more are purged first, backwards so removals keep indices
        // valid; purging the head shows the next entry.
        for (int index = m_loadingBarStateSetups.Count - 1; index >= 0; index--)
        {
            if (m_loadingBarStateSetups[index].Progress >= 1)
            {
                HideLoadingStateInfo(m_loadingBarStateSetups[index]);
            }
        }
        LoadingBarStateSetup loadingBarStateSetup = GetTaggedLoadingBarStateSetup(stateTag);
        if (loadingBarStateSetup == null)
        {
            // New tags are inserted and the list re-sorted; OrderBy is stable, so equal state and
            // priority keep insertion order. Example: with a LoadingBar entry at priority 2,
            // queuing one at priority 1 puts the new entry at the head.
            m_loadingBarStateSetups.Add(new LoadingBarStateSetup().SetLoadingStateSetup(stateTag, priority, message, progress, progressLabel));
            m_loadingBarStateSetups = m_loadingBarStateSetups.OrderBy(state => state.BarState).ThenBy(state => state.Priority).ToList();
        }
        else
        {
            // An existing tag keeps its original priority; only progress and message change.
            loadingBarStateSetup.UpdateLoadingStateSetup(progress, message);
        }
        
        // Only shown when the queued tag ended up at the head.
        LoadingBarStateSetup currentStateWithHightestPriority = m_loadingBarStateSetups.FirstOrDefault();
        if (currentStateWithHightestPriority != null && currentStateWithHightestPriority.Tag == stateTag)
        {
            ShowLoadingStateInfo(currentStateWithHightestPriority);
        }
    }

    private LoadingBarStateSetup GetTaggedLoadingBarStateSetup(string stateTag)
    {
        LoadingBarStateSetup loadingBarStateSetup = null;
        foreach (LoadingBarStateSetup loadingBarStateSetupInInformations in m_loadingBarStateSetups)
        {
            if (loadingBarStateSetupInInformations.Tag != stateTag)
            {
                continue;
            }
            loadingBarStateSetup = loadingBarStateSetupInInformations;
            break;
        }

        return loadingBarStateSetup;
    }

    public void SetLoadingBar(float progress, string progressLabel = "" )
    {
        if (m_InfoProgress != null) {
            // Progress is passed straight to the animator; no clamping is done here.
            m_InfoProgress.SetFloat("LoadingProgress", progress);
        }
        if (m_InfoProgressLabel == null)
        {
            return;
        }
        // A missing label clears any previous text.
        m_InfoProgressLabel.text = string.IsNullOrEmpty(progressLabel) ? string.Empty : progressLabel;
    }

    public void QueueErrorText(string stateTag, int priority, string message)
    {
        // Logs the tag, not the message.
        DIContainer.Logger.Error(GetType(), stateTag);
        LoadingBarStateSetup loadingBarStateSetup = GetTaggedLoadingBarStateSetup(stateTag);
        // A tag already queued keeps its earlier message; this call then only re-shows it if it is
        // the head.
        if (loadingBarStateSetup == null)
        {
            m_loadingBarStateSetups.Add(new LoadingBarStateSetup().SetErrorStateSetup(stateTag, priority, message));
            m_loadingBarStateSetups = m_loadingBarStateSetups.OrderBy(state => state.BarState).ThenBy(state => state.Priority).ToList();
        }
        
        LoadingBarStateSetup currentStateWithHightestPriority = m_loadingBarStateSetups.FirstOrDefault();
        if (currentStateWithHightestPriority != null && currentStateWithHightestPriority.Tag == stateTag)
        {
            ShowLoadingStateInfo(currentStateWithHightestPriority);
        }
    }
    
    public void QueueErrorWithButton(string stateTag, int priority, string message, string prompt, Action clickAction)
    {
        DIContainer.Logger.Error(GetType(), message);
        Dictionary<string, string> eventParameters = new Dictionary<string, string> {{ "error_reason", stateTag }};
        // The analytics event is sent on every call, even when the tag is already queued and
        // nothing new is added.
        DIContainer.GetAnalyticsSystem(false, true).LogEventWithParameters("startup_error", eventParameters, false);

        LoadingBarStateSetup loadingBarStateSetup = GetTaggedLoadingBarStateSetup(stateTag);
        // As with QueueErrorText, an existing tag keeps its original message, prompt and action.
        if (loadingBarStateSetup == null)
        {
            m_loadingBarStateSetups.Add(new LoadingBarStateSetup().SetErrorStateSetup(stateTag, priority, message, prompt, clickAction));
            m_loadingBarStateSetups = m_loadingBarStateSetups.OrderBy(state => state.BarState).ThenBy(state => state.Priority).ToList();
        }
        
        LoadingBarStateSetup currentStateWithHightestPriority = m_loadingBarStateSetups.FirstOrDefault();
        if (currentStateWithHightestPriority != null && currentStateWithHightestPriority.Tag == stateTag)
        {
            ShowLoadingStateInfo(currentStateWithHightestPriority);
        }
    }

    public void OnErrorActionClicked()
    {
        // Does nothing until an ErrorButton entry has been shown.
        if (m_errorAction != null)
        {
            m_errorAction();
        }
    }
}
