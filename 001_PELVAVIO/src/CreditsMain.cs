/*
 * Enters the "Default" substate on Start. It opens the EULA or privacy policy URL from global
 * balancing data when the matching button is pressed, and does nothing when that value is empty.
 */
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using UnityEngine.UI;

public class CreditsMain : BaseUIScene
{
    private void Start()
    {
        SetSubstate("Default");
    }

    public void OnEULAClicked()
    {
        GlobalBalancingData eulaLink = DIContainerBalancing.GlobalBalancingDataProvider.GetBalancingData("eula_url");
        if (!string.IsNullOrEmpty(eulaLink.Value))
        {
            Application.OpenURL(eulaLink.Value);
        }
    }

    public void OnPrivacyPolicyClicked()
    {
        GlobalBalancingData privPolLink = DIContainerBalancing.GlobalBalancingDataProvider.GetBalancingData("privacy_policy_url");
        if (!string.IsNullOrEmpty(privPolLink.Value))
        {
            Application.OpenURL(privPolLink.Value);
        }
    }
}
