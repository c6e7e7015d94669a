using System.Collections;
using Chimera.UI;
using UnityEngine;

/// <summary>
/// Screen shown after a lost fight. Where a revive is possible it first offers one
/// (CombatLostReviveUI); without one, or once the player gives up, it shows the hints
/// (CombatLostHintUI) and the ways back.
/// </summary>
public class CombatLostMainUI : BaseUIScene
{
    [SerializeField]
    private CombatLostReviveUI m_reviveUI;

    [SerializeField]
    private CombatLostHintUI m_hintUI;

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
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CombatLostMainUI>();
        }
    }

    public void SetData(bool revivePossible)
    {
        m_revivePossible = revivePossible;

        if (!m_revivePossible)
        {
            ProccedWithoutRevive();
            return;
        }

        if (m_hintUI != null)
        {
            m_hintUI.gameObject.SetActive(false);
        }

        if (m_reviveUI != null)
        {
            m_reviveUI.gameObject.SetActive(true);
            m_reviveUI.SetData();
        }
    }

    /// <summary>
    /// Leaves the revive offer and shows the hints.
    /// </summary>
    public void ProccedWithoutRevive()
    {
        m_revivePossible = false;

        if (m_reviveUI != null)
        {
            m_reviveUI.gameObject.SetActive(false);
        }

        if (m_hintUI != null)
        {
            m_hintUI.gameObject.SetActive(true);
            m_hintUI.SetData();
        }
    }

    /// <summary>
    /// Revives the team without cost, after a watched reward video.
    /// </summary>
    public void ExecuteFreeRevive()
    {
        CoreGamePlayPvE coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvE>();
        if (coreGamePlay == null)
        {
            DIContainer.Logger.Error(GetType(), "Unable to revive because no CoreGamePlayPvE was found!");
            return;
        }

        coreGamePlay.Revive(null);
    }

    /// <summary>
    /// Called by the gameplay once the team is revived: the screen is closed and the fight goes
    /// on.
    /// </summary>
    public void FinishRevive()
    {
        if (m_reviveUI != null)
        {
            m_reviveUI.DisableButtons(false);
        }

        if (m_UiRoot != null)
        {
            m_UiRoot.RemoveUiState();
        }
    }
}
