/*
 * Lists flockers in a combo box, one entry per NameId, and on selection asks
 * DebugInventoryModification to add that flocker through AddDebugSpecificFlockerOfLevel. Each
 * build takes a fresh list from GetFilteredFlockerList, replacing the full balancing list the
 * field starts with.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public class DebugFlockerLoader : ComboBoxAction
{
    [SerializeField]
    private DebugInventoryModification m_inventoryModifications;

    private List<FlockerBalancingData> flockerBalancingDatas = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingDataList();

    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        flockerBalancingDatas = m_inventoryModifications.GetFilteredFlockerList();

        Dictionary<string, ComboBoxItemAction> actionDict = new Dictionary<string, ComboBoxItemAction>();

        foreach (FlockerBalancingData balancing in flockerBalancingDatas)
        {
            FlockerBalancingData data = balancing;

            ComboBoxItemAction comboBox = new ComboBoxItemAction(() => m_inventoryModifications.AddDebugSpecificFlockerOfLevel(data.NameId));

            // Duplicate NameIds in the filtered list make Add throw.
            actionDict.Add(data.NameId, comboBox);
        }

        return actionDict;
    }
}
