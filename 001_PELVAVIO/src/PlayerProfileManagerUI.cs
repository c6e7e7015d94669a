/*
 * Keeps the profile screen registered in the MonoBehaviourRegistry while it exists, and fills the
 * mailbox list each time the screen is added or refreshed.
 */
using Chimera.UI;
using UnityEngine;

/// <summary>
/// The player profile screen; holds the mailbox list among its tabs.
/// </summary>
public class PlayerProfileManagerUI : BaseUIScene
{
    [SerializeField]
    private MessageUI m_messageUI;

    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<PlayerProfileManagerUI>(this);
    }

    private void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<PlayerProfileManagerUI>();
        }
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        if (m_messageUI != null)
        {
            m_messageUI.SetData();
        }
    }

    public override void StartRefreshUiTransition()
    {
        // Here the list is filled before the base refresh runs, the reverse of the order in the
        // add transition.
        if (m_messageUI != null)
        {
            m_messageUI.SetData();
        }
        base.StartRefreshUiTransition();
    }

    /// <summary>
    /// The game object of the mailbox list.
    /// </summary>
    public GameObject GetMessageUIObject()
    {
        // m_messageUI must be assigned before this is called, as it is used here without a null
        // check.
        return m_messageUI.gameObject;
    }
}
