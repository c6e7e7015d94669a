/*
 * Fills one flocker-set card with the localised title and bonus texts, one FlockerListItem per set
 * member, and a count of collected members. For each member's base name it builds evolution
 * candidates from highest to lowest, shows the first one the player has collected, and otherwise
 * shows the base "_e0" form.
 */
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using UnityEngine.UI;

public class SetListItem : MonoBehaviour
{
    private Animator m_animator;

    [SerializeField] private TextMeshProUGUI m_title;
    [SerializeField] private TextMeshProUGUI m_memberCount;
    [SerializeField] private Image m_bonusIcon;
    [SerializeField] private TextMeshProUGUI m_bonusTitle;
    [SerializeField] private TextMeshProUGUI m_bonusDescription;
    [SerializeField] private FlockerListItem[] m_setFlockers = new FlockerListItem[5];

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public void SetData(FlockerSetBalancingData data, List<string> flockerInventoryList)
    {
        m_title.text = DIContainer.GetLocaService().Tr(data.NameLocaId);
        m_bonusTitle.text = DIContainer.GetLocaService().Tr(data.BonusLocaId);
        m_bonusDescription.text = DIContainer.GetLocaService().Tr(data.BonusDescLocaId);


        int inventorySetCount = 0;
        // Index i also selects m_setFlockers, so sets need no more members than the array holds.
        for (int i = 0; i < data.Flockers.Count; i++)
        {

            string flockerName = data.Flockers[i];
            flockerName += "_e0";
            // The base "_e0" entry's rarity decides whether the higher evolution forms are
            // checked.
            FlockerBalancingData baseFlockerBalancingData = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(flockerName);
            List<string> evolutionList = new List<string>();
            // For a 4-star "Red" the list becomes "Red_e2a", "Red_e2b", "Red_e1", "Red_e0", so the
            // highest collected form wins.
            if (baseFlockerBalancingData.RarityStars >= 4) {
                evolutionList.Add(data.Flockers[i] + "_e2a");
                evolutionList.Add(data.Flockers[i] + "_e2b");
            }
            evolutionList.Add(data.Flockers[i] + "_e1");
            evolutionList.Add(data.Flockers[i] + "_e0");

            bool hasFlocker = false;
            foreach (var iFlockerName in evolutionList) {
                FlockerBalancingData fdata = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(iFlockerName);
                if (DIContainer.Player.Inventory.Data.CollectedFlockers.Contains(fdata.CollectionId)) {
	                m_setFlockers[i].SetData(iFlockerName);
                    hasFlocker = true;
                    inventorySetCount++;
                    break;
                }
            }

            // When no form is collected, the last entry ("_e0") is shown and its tile falls into
            // the locked state. The loop below repeats the inventory check with
            // TryGetBalancingData.
            if (!hasFlocker) {
	            m_setFlockers[i].SetData(evolutionList[evolutionList.Count - 1]);
                foreach (string fName in evolutionList) {
	                FlockerBalancingData bdata;
                    DIContainerBalancing.FlockerBalancingDataProvider.TryGetBalancingData(fName, out bdata);
                    if (bdata == null) {
                        Debug.LogError("could not get balancing data for flocker with id : " + flockerName);
                    } else if (DIContainer.Player.Inventory.Data.CollectedFlockers.Contains(bdata.CollectionId)) {
                        inventorySetCount++;
                        break;
                    }
                }
            }
        }
        // Collected members are shown out of a fixed total of 5.
        m_memberCount.text = inventorySetCount.ToString() + "/5";
    }
}
