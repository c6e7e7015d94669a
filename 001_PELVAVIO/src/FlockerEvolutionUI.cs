/*
 * Plays a flocker evolution sequence: SetData stores the old and new flockers, adding the UI state
 * renders the old model and, after m_startWaitTime, fires the StartEvolution trigger, and
 * SwitchFlockers swaps in the new model and, after m_finishWaitTime, hands both flockers to the
 * details screen. SetData must run before the state is added, because the start coroutine reads
 * m_oldFlocker.
 */
using UnityEngine;
using System.Collections;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine.UI;

public class FlockerEvolutionUI : Chimera.UI.BaseUIScene
{
    FlockerSharedGameData m_oldFlocker;
    FlockerSharedGameData m_newFlocker;

    /// <summary>
    /// Set by SetReturnToBattlePrep, forwarded to the details screen when evolution finishes, then
    /// cleared.
    /// </summary>
    bool m_returnToBattlePrep;

    [SerializeField]
    private RawImage m_evolvableFlockerImage;
    [SerializeField]
    private float m_startWaitTime = 1;
    [SerializeField]
    private float m_finishWaitTime = 4;
    
    protected override void Awake()
    {
        base.Awake();

        if( MonoBehaviourRegistry.Instance != null )
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<FlockerEvolutionUI>( this );
        }
    }

    public void OnDestroy( )
    {
        if( MonoBehaviourRegistry.Instance != null )
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<FlockerEvolutionUI>( );
        }
    }


    public void SetData(FlockerSharedGameData oldFlocker, FlockerSharedGameData newFlocker)
    {
        // Stops whatever the FlockerDetail render content was showing before the new pair is
        // stored.
        m_uiChild.m_RenderTextureManager.StopRenderContent("FlockerDetail");
        m_oldFlocker = oldFlocker;
        m_newFlocker = newFlocker;
    }

    IEnumerator StartEvolveProcess()
    {
        // With an empty asset name nothing is rendered, but the wait and the animation trigger
        // still run.
        if (!string.IsNullOrEmpty(m_oldFlocker.ItemAssetName))
        {
            // The content name is the asset name with _UI appended, drawn into
            // m_evolvableFlockerImage.
            m_uiChild.m_RenderTextureManager.RenderContent("FlockerDetail", new System.Collections.Generic.List<ContentNameAndModelPair>() { new ContentNameAndModelPair(m_oldFlocker.ItemAssetName + "_UI", m_oldFlocker) }, m_evolvableFlockerImage);
        }
        yield return new WaitForSeconds(m_startWaitTime);
        anim.SetTrigger("StartEvolution");
    }
    
    public void SwitchFlockers()
    {
        
        m_uiChild.m_RenderTextureManager.StopRenderContent("FlockerDetail");
        // With no asset name for the new flocker, FinishEvolveProcess is never started, so the
        // details screen does not open.
        if (string.IsNullOrEmpty(m_newFlocker.ItemAssetName))
        {
            return;
        }
        m_uiChild.m_RenderTextureManager.RenderContent("FlockerDetail", new System.Collections.Generic.List<ContentNameAndModelPair>() { new ContentNameAndModelPair(m_newFlocker.ItemAssetName + "_UI", m_newFlocker) }, m_evolvableFlockerImage);
        StartCoroutine(FinishEvolveProcess());
    }

    IEnumerator FinishEvolveProcess()
    {
        yield return new WaitForSeconds(m_finishWaitTime);

        FlockerDetailsUI flockerDetails = MonoBehaviourRegistry.Instance.GetMonoBehaviour< FlockerDetailsUI >( );
		m_UiRoot.SwitchUiState("FlockerDetails", false, Chimera.UI.MenuAnimationTransition.None);
        flockerDetails.SetEvolveData(m_oldFlocker, m_newFlocker);
        flockerDetails.SetSubstate("Evolve");
        if (m_returnToBattlePrep)
        {
            flockerDetails.SetReturnToBattlePrep();
        }

        CoreTownState town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();

        // The team refresh runs only when a town is registered and active in the hierarchy.
        if (town != null && town.gameObject.activeInHierarchy)
        {
            town.UpdateFlockerTeamInTown();
        }
        m_returnToBattlePrep = false;
    }

    public override void StartAddUiStateTransition( Chimera.UI.MenuAnimationTransition _eMenuTransition )
    {
        base.StartAddUiStateTransition( _eMenuTransition );

        // Resets the substate on each entry before starting the timed sequence.
        SetSubstate("Default");
        StartCoroutine( StartEvolveProcess( ) );
    }

    public void SetReturnToBattlePrep()
    {
        m_returnToBattlePrep = true;
    }
}
