/*
 * Fills a league info panel from the balancing data of one league id. It shows the localized name
 * and description, a randomly picked localized hint, and the league icon from the social asset
 * provider. The panel registers itself in the MonoBehaviourRegistry on Awake and unregisters on
 * destroy, so other code can fetch it by type and call SetData.
 */
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PVPLeagueInfoUI : BaseUIScene
{
    [SerializeField] private TextMeshProUGUI m_leagueName = null;
    [SerializeField] private TextMeshProUGUI m_leagueDesc = null;
    [SerializeField] private TextMeshProUGUI m_leagueHint = null;
    [SerializeField] private Image m_rewardImage = null;
    [SerializeField] private Image m_leagueImage = null;

    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<PVPLeagueInfoUI>();
        }
    }
        
    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
    }

    public void SetData(string leagueID)
    {
        LeagueBalancingData balancing = DIContainerBalancing.LeagueBalancingDataProvider.GetBalancingData(leagueID);

        m_leagueName.text = DIContainer.GetLocaService().Tr(balancing.LocaBaseId);
        m_leagueDesc.text = DIContainer.GetLocaService().Tr(balancing.LocaBaseId + "_desc");
        // Random.Range with int bounds excludes the upper bound, so 0..8 plus one gives 1..9. A
        // roll of 4 becomes "05" and the key "pvp_league_05_hint".
        m_leagueHint.text = DIContainer.GetLocaService().Tr("pvp_league_" + (Random.Range(0, 9) + 1).ToString("00") + "_hint");
        m_leagueImage.sprite = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject("Icon_PvPLeague_" + balancing.AssetBaseId) as Sprite;
    }
}
