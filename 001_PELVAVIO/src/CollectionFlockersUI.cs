/*
 * Fills a scrolling collection list with the flockers of one color and marks which tabs have
 * unclaimed collection rewards. SwitchData starts a coroutine that fires the hub animator's
 * "Flockers" trigger, waits until the "States" layer reaches "ToFlockers", then calls SetData.
 * SetData gathers root entries of that color plus, recursively, every entry named in their
 * evolvable lists, sorts them, shows them in item rows and empties the buffer. RefreshNewState
 * then lights a sign for the color of each unclaimed reward ID, and the last sign when any
 * unclaimed ID belongs to a set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CollectionFlockersUI : CollectionBaseUI
{
    [SerializeField]
    private TextMeshProUGUI m_flockerCount;
    [SerializeField]
    private ScrollRect m_scrollList;
    [SerializeField]
    private AnimatedToggle m_firstTab;

    /// <summary>
    /// Indexed through GetIndexForColor, red at 0 through blue at 4, while the set sign is always
    /// taken as the last entry.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_subTabNewSigns = new List<GameObject>();

    /// <summary>
    /// The running switch coroutine, kept so a later SwitchData can stop it; null when idle.
    /// </summary>
    private Coroutine m_switchDataCoroutine;

    /// <summary>
    /// Working buffer filled by AddFlocker and emptied at the end of SetData, so it holds entries
    /// only during one call.
    /// </summary>
    private List<PELVAVIO.Shared.vLatest.BalancingData.FlockerBalancingData> m_flockers = new List<PELVAVIO.Shared.vLatest.BalancingData.FlockerBalancingData>();

    public void SetData(string color)
    {
        // A normalized vertical position of 1 is the top of the list.
        m_scrollList.verticalNormalizedPosition = 1f;

        // Registers this instance only when no CollectionFlockersUI is registered yet, so later
        // calls don't add it again.
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CollectionFlockersUI>() == null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        }
        
        SetNewStatus(false);

        var list = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingDataList();
        if (list == null)
        {
            DebugLog.Error(GetType(), "Unable to get the flocker balancing list");
            return;
        }

        foreach (var entry in list)
        {
            if (entry.BirdType != color)
            {
                continue;
            }
            
            // Only entries with EvolutionState 0 and a nonzero CollectionId start a chain; evolved
            // entries come in through AddFlocker's recursion.
            if (entry.EvolutionState != 0)
            {
                continue;
            }

            if (entry.CollectionId == 0)
            {
                continue;
            }
            
            AddFlocker(entry);
        }

        // Counts every entry with a nonzero CollectionId, across all colors; for example 12
        // collected of 40 such entries shows "12/40".
        m_flockerCount.text = DIContainer.Player.Inventory.Data.CollectedFlockers.Count + "/" + GetFlockerTotalCount();
        
        // Sorting below keeps the count, so the rows can be prepared before it.
        PrepareItemAmount(m_flockers.Count);
        // Ascending by star rarity, then AssetBaseId, then SortPriority, so an evolved entry can
        // end up away from its root.
        m_flockers = m_flockers.OrderBy(a => a.RarityStars).ThenBy(a => a.AssetBaseId).ThenBy(a => a.SortPriority).ToList();

        PopulateFlockers();
        m_flockers.Clear();

        RefreshNewState();
    }

    public void Reset()
    {
        m_firstTab.isOn = true;
    }

    /// <summary>
    /// Depth first: adds the entry itself, then each entry named by NameId in
    /// EvolvableFlockersList, then their lists in turn; names with no match are logged and skipped.
    /// </summary>
    private void AddFlocker(PELVAVIO.Shared.vLatest.BalancingData.FlockerBalancingData flocker)
    {
        m_flockers.Add(flocker);
        
        if (flocker.EvolvableFlockersList == null)
        {
            return;
        }
        for (int i = 0; i < flocker.EvolvableFlockersList.Count; i++)
        {
            var otherFlocker = FindSpecificFlocker(flocker.EvolvableFlockersList[i]);
            if (otherFlocker == null)
            {
                Debug.LogError("Could not find flocker: " + flocker.EvolvableFlockersList[i] + ". Have you spelled it right?");
                continue;
            }
            AddFlocker(otherFlocker);
        }
    }

    private void PopulateFlockers()
    {
        // Row i under m_itemRoot shows sorted entry i; rows past the entry count are not touched
        // here.
        for (int i = 0; i < m_flockers.Count; i++)
        {
            m_itemRoot.GetChild(i).gameObject.SetActive(true);
            m_itemRoot.GetChild(i).GetComponent<FlockerListItem>().SetData(m_flockers[i]);
        }
    }

    /// <summary>
    /// Linear search by NameId; the first match wins, and null comes back when none matches.
    /// </summary>
    PELVAVIO.Shared.vLatest.BalancingData.FlockerBalancingData FindSpecificFlocker(string flockerName)
    {
        var list = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingDataList();
        foreach (var entry in list)
        {
            if (entry.NameId == flockerName)
            {
                return entry;
            }
        }
        return null;
    }

    public void RefreshNewState()
    {
        // The main new status depends only on whether any unclaimed reward is left.
        if (DIContainer.Player.Inventory.Data.UnclaimedFlockerCollectionRewards.Count > 0)
        {
            SetNewStatus(true);
        }
        else
        {
            SetNewStatus(false);
        }

        // All signs are turned off first so tabs whose rewards were claimed go dark.
        foreach (GameObject newsign in m_subTabNewSigns)
        {
            newsign.SetActive(false);
        }
        foreach (int collectionID in DIContainer.Player.Inventory.Data.UnclaimedFlockerCollectionRewards)
        {
            var includesMember = GetFlockerBalancingWithCollectionID(collectionID);
            // The bird type is lowercased before lookup, so "Red" maps to index 0.
            m_subTabNewSigns[GetIndexForColor(includesMember.BirdType.ToLower())].SetActive(true);
        }


        var setCollectionList = GenerateSetCollectionList();
        foreach (var setCollectionMember in setCollectionList)
        {
            if (DIContainer.Player.Inventory.Data.UnclaimedFlockerCollectionRewards.Contains(setCollectionMember))
            {
                // One unclaimed set member is enough to light the set sign, so the loop stops at
                // the first hit.
                m_subTabNewSigns[m_subTabNewSigns.Count - 1].SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Builds the collection IDs of all flockers in any set by trying four suffixed name IDs per
    /// set member, each ID added once.
    /// </summary>
    private List<int> GenerateSetCollectionList()
    {
        List<int> returnList = new List<int>();
        var sets = DIContainerBalancing.FlockerSetBalancingDataProvider.GetBalancingDataList();
        foreach (var setMember in sets)
        {
            foreach (var flockerMember in setMember.Flockers)
            {
                AddCollectionIDIfPossible(ref returnList, flockerMember + "_e0");
                AddCollectionIDIfPossible(ref returnList, flockerMember + "_e1");
                AddCollectionIDIfPossible(ref returnList, flockerMember + "_e2a");
                AddCollectionIDIfPossible(ref returnList, flockerMember + "_e2b");
            }
        }
        return returnList;
    }

    /// <summary>
    /// Unknown names and entries with CollectionId 0 add nothing.
    /// </summary>
    private static void AddCollectionIDIfPossible(ref List<int> returnList, string flocker)
    {
        var fl = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(flocker);
        if (fl != null)
        {
            if (fl.CollectionId != 0 && !returnList.Contains(fl.CollectionId))
            {
                returnList.Add(fl.CollectionId);
            }
        }
    }

    int GetIndexForColor(string color)
    {
        if (color == "red")
        {
            return 0;
        }
        else if (color == "yellow")
        {
            return 1;
        }
        else if (color == "white")
        {
            return 2;
        }
        else if (color == "black")
        {
            return 3;
        }
        else if (color == "blue")
        {
            return 4;
        }
        else if (color == "set")
        {
            return 5;
        }

        return -1;
    }

    /// <summary>
    /// Returns the first entry with the given CollectionId, or null.
    /// </summary>
    PELVAVIO.Shared.vLatest.BalancingData.FlockerBalancingData GetFlockerBalancingWithCollectionID(int collectionID)
    {
        var data = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingDataList();
        foreach (var flocker in data)
        {
            if (flocker.CollectionId == collectionID)
            {
                return flocker;
            }
        }

        return null;
    }

    public int GetFlockerTotalCount()
    {
        var list = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingDataList();
        if (list == null)
        {
            DebugLog.Error(GetType(), "Unable to get the flocker balancing list");
            return 0;
        }

        int count = 0;
        foreach (var entry in list)
        {
            if (entry.CollectionId == 0)
            {
                continue;
            }
            count++;
        }
        return count;
    }

    public void SwitchData(string color)
    {
        if (m_switchDataCoroutine != null)
        {
            StopCoroutine(m_switchDataCoroutine);
        }
        m_switchDataCoroutine = StartCoroutine(SwitchDataCoroutine(color));
    }

    private IEnumerator SwitchDataCoroutine(string color)
    {
        FlockerCollectionHubUI.s_animator.SetTrigger("Flockers");

        int stateLayerIndex = FlockerCollectionHubUI.s_animator.GetLayerIndex("States");
        // WaitWhile on the negated check resumes on the first frame the States layer is in
        // "ToFlockers".
        yield return new WaitWhile(() => !FlockerCollectionHubUI.s_animator.GetCurrentAnimatorStateInfo(stateLayerIndex).IsName("ToFlockers"));

        SetData(color);
        // Marks the switch as finished, so the field is null again until the next SwitchData.
        m_switchDataCoroutine = null;
    }
}
