/*
 * Fetches recommended clans from the server, or takes a search result, and lays the clans out in
 * reusable ClanListElement rows. The list registers itself in MonoBehaviourRegistry while it
 * exists. ShowRecommendedClans uses the shared IsRequestRunningOnServer flag; its callback clears
 * the flag and passes the clans to PopulateClanSearchResult, which callers outside this class can
 * also use for search results.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

/// <summary>
/// List of clans to join: the recommended clans from the server, or the result of a search. Rows
/// are reused; surplus rows are hidden.
/// </summary>
public class ClanListUI : MonoBehaviour
{
    [SerializeField]
    private GameObject m_clanElementPrefab;
    [SerializeField]
    private Transform m_clanElementRoot;
    [SerializeField]
    private GameObject m_noClansFound;

    /// <summary>
    /// Rows are only ever added here, never destroyed, so m_elements.Count is the largest number of
    /// clans shown so far.
    /// </summary>
    private List<ClanListElement> m_elements = new List<ClanListElement>();

    public void Awake()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<ClanListUI>(this);
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<ClanListUI>();
        }
    }

    public void ShowRecommendedClans()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.GetRecommendedClans(OnRecommendedClansReceived);
    }

    private void OnRecommendedClansReceived(FetchSpecificPublicClansSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        // On an error the rows already shown stay as they were.
        if (response.Error != FetchClanRequestError.None)
        {
            DebugLog.Error(GetType(), "Fetching recommended clans failed: " + response.Error);
            return;
        }
        PopulateClanSearchResult(response.PublicClanDatas);
    }

    public void PopulateClanSearchResult(List<PublicClanSharedDataObject> clans)
    {
        // A null list is treated as empty: all rows hide and the no-clans notice shows.
        if (clans == null)
        {
            clans = new List<PublicClanSharedDataObject>();
        }

        // Example: 3 rows and 5 clans create 2 more rows; 5 rows and 2 clans reuse 2 rows and hide
        // the other 3.
        while (m_elements.Count < clans.Count)
        {
            GameObject go = Instantiate(m_clanElementPrefab);
            go.transform.SetParent(m_clanElementRoot, false);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // GetComponent is stored as it is, so the prefab needs a ClanListElement for SetData
            // below to work.
            m_elements.Add(go.GetComponent<ClanListElement>());
        }

        for (int i = 0; i < m_elements.Count; i++)
        {
            if (i < clans.Count)
            {
                m_elements[i].SetData(clans[i]);
            }
            else
            {
                m_elements[i].gameObject.SetActive(false);
            }
        }

        if (m_noClansFound != null)
        {
            m_noClansFound.SetActive(clans.Count == 0);
        }
    }
}
