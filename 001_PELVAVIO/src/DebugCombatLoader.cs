/*
 * Fills a combo box with one entry per combat template, keyed by the template's NameId, and loads
 * a debug combat for the chosen one. Choosing an entry starts a coroutine that queues a GoToCombat
 * call on ContentLoader's LoadingChain. The call uses the fixed level "mission_debug_level_01",
 * the player's selected flockers and the template NameId, and the coroutine waits for the chain to
 * finish executing.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public class DebugCombatLoader : ComboBoxAction
{
    public bool m_showHotspots;

    private CoreGamePlayBase m_coreGame;

    [SerializeField]
    private TMPro.TextMeshProUGUI m_label;

    public void Awake()
    {
        m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        m_label.text = "Load Combat Template";
    }


    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        List<CombatTemplateBalancing> list = DIContainerBalancing.CombatTemplateBalancingDataProvider.GetBalancingDataList();
        Dictionary<string, ComboBoxItemAction> actionDict = new Dictionary<string, ComboBoxItemAction>();

        foreach (CombatTemplateBalancing balancing in list)
        {
            // Each lambda captures its own copy of the element, so every entry starts its own
            // template.
            CombatTemplateBalancing data = balancing;

            ComboBoxItemAction comboBox = new ComboBoxItemAction(() => StartBattleAction(data));
            // Dictionary.Add throws on a duplicate key, so template NameIds must be unique.
            actionDict.Add(balancing.NameId, comboBox);
        }

        return actionDict;
    }

    public void StartBattleAction(CombatTemplateBalancing missionBalancing)
    {
        StartCoroutine(StartBattleEnumerator(missionBalancing.NameId));
    }

    IEnumerator StartBattleEnumerator(string missionBalancing)
    {
        LoadingChain loadingChain = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain;
        yield return StartCoroutine(loadingChain.AddChain(() =>
        {
            return MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.GoToCombat("mission_debug_level_01", 0, 1, DIContainer.Player.SelectedFlockerList, null, loadingChain, missionBalancing);
        }).Execute());
    }
}
