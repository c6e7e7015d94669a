using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Chimera.PiggyMonetizationPlus;

/// <summary>
/// Revive offer of the lost screen: pay the revive cost, watch a video for a free revive, or give
/// up and go on to the hints.
/// </summary>
public class CombatLostReviveUI : MonoBehaviour
{
    [SerializeField]
    private CombatLostMainUI m_mainUI;

    [SerializeField]
    private List<Button> m_buttons = new List<Button>();

    [SerializeField]
    private TextMeshProUGUI m_costLabel;

    [SerializeField]
    private GameObject m_freeReviveButton;

    private bool m_buttonsDisabled;

    public void SetData()
    {
        DisableButtons(false);

        if (m_costLabel != null)
        {
            // Only the first requirement is shown; an empty list means the revive is free.
            List<Requirement> reqs = DIContainer.Player.GetReviveRequirements(DIContainerLogic.InventoryService, DIContainerBalancing.GlobalGamePlayValuesProvider);
            m_costLabel.text = reqs.Count > 0 ? reqs[0].Value.ToString("0") : "0";
        }

        if (m_freeReviveButton != null)
        {
            AdEntity adEntity;
            m_freeReviveButton.SetActive(DIContainerHatch.HatchAdsManager.TryGetAdState(AdPlacement.RewardVideoLose, out adEntity) && adEntity.status.EqualsIgnoreCase("Ready"));
        }
    }

    public void DisableButtons(bool disable)
    {
        m_buttonsDisabled = disable;
        foreach (Button button in m_buttons)
        {
            if (button != null)
            {
                button.interactable = !disable;
            }
        }
    }

    public void OnReviveButtonClicked()
    {
        if (m_buttonsDisabled)
        {
            return;
        }

        CoreGamePlayPvE coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvE>();
        if (coreGamePlay == null)
        {
            DIContainer.Logger.Error(GetType(), "Unable to revive because no CoreGamePlayPvE was found!");
            return;
        }

        coreGamePlay.TryToRevive(this);
    }

    public void OnFreeReviveButtonClicked()
    {
        if (m_buttonsDisabled)
        {
            return;
        }

        // The revive itself happens once the video reports its reward (HatchAdsManager calls
        // CombatLostMainUI.ExecuteFreeRevive).
        DisableButtons(true);
        DIContainerHatch.HatchAdsManager.ShowAd(AdPlacement.RewardVideoLose);
    }

    public void OnGiveUpButtonClicked()
    {
        if (m_buttonsDisabled || m_mainUI == null)
        {
            return;
        }

        m_mainUI.ProccedWithoutRevive();
    }
}
