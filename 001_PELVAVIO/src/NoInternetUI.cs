/*
 * Shown while the game is offline. On opening it asks the connection checker, repeats the check
 * every m_frequency seconds while checks fail, and removes the top UI state once one succeeds.
 */
using Chimera.UI;
using UnityEngine;

public class NoInternetUI : BaseUIScene
{
    private bool         internet;

    [SerializeField]
    private float        m_frequency = 1f;

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        internet = false;

        SetSubstate("Default");

        CheckInternetConnection();
    }

    private void CheckInternetConnection()
    {
        DIContainerWeb.InternetConnectionChecker.CheckInternetConnection(InternetConnectionCheckDone);
    }

    public void InternetConnectionCheckDone(bool success)
    {
        internet = success;
        
        if (internet == false)
        {
            Invoke("CheckInternetConnection", m_frequency);
        }
        else
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState(false, MenuAnimationTransition.None);
        }
    }
}
