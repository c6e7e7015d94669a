/*
 * A popup scene that shows a header and a description; it registers itself with
 * MonoBehaviourRegistry while alive, and callers fill its text through SetData.
 */
using Chimera;
using Chimera.UI;
using TMPro;
using UnityEngine;

public class GeneralInfoPopup : BaseUIScene
{
    [SerializeField]
    private TextMeshProUGUI m_header;
    [SerializeField]
    private TextMeshProUGUI m_description;

    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        // Removal is skipped when no registry instance exists at destroy time.
        if (MonoBehaviourRegistry.Instance!= null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<GeneralInfoPopup>();
        }
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        SetSubstate("Default");
    }


    public void SetData(string header, string description)
    {
        m_header.text = header;
        m_description.text = description;
    }
}
