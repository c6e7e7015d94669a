/*
 * Shows one perk card: a rank taken from the perk's unlock requirements, a localized description
 * and a sprite chosen by that rank. If the local player already meets the unlock requirements, it
 * fires the Unlocked animator trigger.
 */
using UnityEngine;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine.UI;

public class ScoutPerkBlind : MonoBehaviour {

    [SerializeField] private TextMeshProUGUI m_rankLabel;
    [SerializeField] private TextMeshProUGUI m_descLabel;
    [SerializeField] private Image m_perkImage;

    private PerkBalancingData m_perk;

    private int m_rank;

    private Animator m_animator;

    /// <summary>
    /// The card is set up only through this method. It fetches the Animator every time it is
    /// called.
    /// </summary>
    public void SetModel(PerkBalancingData perk)
    {
        m_animator = gameObject.GetComponent<Animator>();

        m_perk = perk;

        m_rank = GetRank(m_perk);

        m_rankLabel.text = m_rank.ToString();

        m_descLabel.text = DIContainer.GetLocaService().Tr(m_perk.LocaId + "_desc");

        // The rank is padded to two digits: rank 5 gives "ScoutPerk_05", and the fallback rank
        // gives "ScoutPerk_99".
        m_perkImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("ScoutPerk_" + m_rank.ToString("00")) as Sprite;

        if (IsPerkUnlocked(m_perk))
        {
            m_animator.SetTrigger("Unlocked");
        }

    }

    private bool IsPerkUnlocked(PerkBalancingData perk)
    {
        if (DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, perk.UnlockRequirements))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the Value, cast to int, of the first HaveItemWithLevel requirement on
    /// "item_levelable_player_rank", or 99 when the perk has no such requirement.
    /// </summary>
    private int GetRank(PerkBalancingData perk)
    {
        foreach (var requirement in perk.UnlockRequirements)
        {
            if (requirement.RequirementType == RequirementType.HaveItemWithLevel && requirement.NameId == "item_levelable_player_rank")
            {
                return (int)requirement.Value;
            }
        }

        return 99;
    }
}
