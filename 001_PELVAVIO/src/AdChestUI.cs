/*
 * Offers a chest reward behind a reward video. The caller stores a marker with SetCallbackScript,
 * then ClaimButtonClicked closes the scene and passes that marker to CoreMapState, and each new
 * add transition re-arms the one-claim guard.
 */
using Chimera.UI;






public class AdChestUI : BaseUIScene

{

    protected override void Awake()

    {

        base.Awake();

        MonoBehaviourRegistry.Instance.AddMonoBehaviour<AdChestUI> (this);

    }

    

    public void OnDestroy()

    {

        // The registry may already be gone during teardown, so this check avoids touching a
        // missing instance.
        if (MonoBehaviourRegistry.Instance != null)

        {

            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<AdChestUI>();

        }

    }



    

    public void CloseButtonClicked()

    {

        m_uiChild.RemoveCurrentUiState();

    }



    

    public void ClaimButtonClicked()

    {

        if (m_claimed)

        {

            return;

        }

        // Set before the video is requested, so repeated clicks request only one video.
        m_claimed = true;



        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState(false, MenuAnimationTransition.None);

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().ShowScoutChestRewardVideo(m_callback);

    }



    public void SetCallbackScript(ScoutTargetHotspotMarker callback)

    {

        m_callback = callback;

    }

    

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)

    {

        base.StartAddUiStateTransition(_eMenuTransition);

        SetSubstate("Default");

        // Reopening the scene allows a fresh claim.
        m_claimed = false;

    }





    private ScoutTargetHotspotMarker m_callback;

    private bool m_claimed = false;

}
