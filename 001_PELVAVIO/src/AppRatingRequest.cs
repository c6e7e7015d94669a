/*
 * Shows an app rating prompt and passes the player's confirm or decline choice to an
 * AppRatingHandler looked up lazily through MonoBehaviourRegistry. The scene registers itself in
 * that registry on Awake and removes itself on destroy. Each time it is shown it resets to the
 * "Default" substate and clears the first-decline flag, so IsFirstDeclineButtonVisible returns
 * true until OnFirstDeclineClicked runs.
 */
using Chimera.UI;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class AppRatingRequest : BaseUIScene
{
    private AppRatingHandler m_handler;
    private bool             m_firstButtonPressed;

    protected override void Awake ()
    {
        base.Awake ();

        MonoBehaviourRegistry.Instance.AddMonoBehaviour<AppRatingRequest>(this);
    }

    public void OnDestroy ()
    {
        // The registry instance can already be gone during teardown, so removal is skipped when it
        // is null.
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<AppRatingRequest> ();
        }
    }

    public override void StartAddUiStateTransition (MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition (_eMenuTransition);
        SetSubstate ("Default");
        m_firstButtonPressed = false;
    }

    public void OnConfirmClicked ()
    {
        if (m_handler == null)
        {
            m_handler = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
        }

        // With no handler registered the click does nothing; the field stays null, so the next
        // click retries the lookup.
        if (m_handler == null)
        {
            return;
        }

        m_handler.ConfirmAppRating ();
    }

    public bool IsFirstDeclineButtonVisible ()
    {
        return !m_firstButtonPressed;
    }

    public void OnFirstDeclineClicked ()
    {
        m_firstButtonPressed = true;

        OnDeclineClicked (AppRatingHandler.AppRatingResult.DeclineFirst);
    }

    public void OnSecondDeclineClicked ()
    {
        OnDeclineClicked (AppRatingHandler.AppRatingResult.DeclineSecond);
    }

    private void OnDeclineClicked (AppRatingHandler.AppRatingResult result)
    {
        if (m_handler == null)
        {
            m_handler = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
        }

        if (m_handler == null)
        {
            return;
        }

        m_handler.DeclineAppRating (result);
    }
}
