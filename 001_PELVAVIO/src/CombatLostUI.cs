/*
 * Shows or hides the revive part according to the flag given to SetData, and handles the two
 * buttons. The revive button asks the registered PvE gameplay for a revive. The map button reports
 * the loss, leaves the UI state and loads the map.
 */
using Chimera.UI;
using UnityEngine;

/// <summary>
/// Simple lost screen: tells whether a revive is possible and leads back to the map.
/// </summary>
public class CombatLostUI : BaseUIScene
{
    [SerializeField]
    private GameObject m_reviveRoot;

    private bool m_revivePossible;

    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CombatLostUI>();
        }
    }

    public void SetData(bool revivePossible)
    {
        m_revivePossible = revivePossible;
        if (m_reviveRoot != null)
        {
            m_reviveRoot.SetActive(m_revivePossible);
        }
    }

    public void OnReviveButtonClicked()
    {
        // The flag starts false, so the button does nothing until SetData allows a revive.
        if (!m_revivePossible)
        {
            return;
        }

        CoreGamePlayPvE coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvE>();
        if (coreGamePlay != null)
        {
            coreGamePlay.TryToRevive(null);
        }
    }

    public void OnMapButtonClicked()
    {
        CoreGamePlayBase coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        if (coreGamePlay != null)
        {
            // The loss is reported only when a CoreGamePlayBase is registered; the map loads
            // either way.
            DIContainerWeb.AnalyticsHelper.TrackBattleEndAnalytics(DIContainer.Player, coreGamePlay.GetStartCombatSharedDataObject(), "Lost", coreGamePlay.AutoBattleActive, null);
        }

        if (m_UiRoot != null)
        {
            // Cleared before RemoveUiState is called, so that call sees an empty base state.
            m_UiRoot.BaseRootState = string.Empty;
            m_UiRoot.RemoveUiState();
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().LoadMap();
    }
}
