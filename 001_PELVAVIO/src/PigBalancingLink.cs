/*
 * Links a pig prefab instance to pig balancing entries chosen by its name. When a ready combat
 * template editor exists in the scene, it also registers the object with that editor.
 * SetPigBalancing later switches the selected entry by id and keeps the name index in step.
 */
using System.Linq;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public class PigBalancingLink : BalancingLink
{
    [HideInInspector]
    public List<string> m_possiblePigsNames = new List<string>();
    [HideInInspector]
    public List<PigBalancingData> m_possiblePigs = new List<PigBalancingData>();
    [HideInInspector]
    public PigBalancingData m_selectedPig;
    [HideInInspector]
    public int selectedNameIndex;

    public List<string> m_OptionalParameter;

    private void Awake()
    {
        // Text before the first space, so "PigA (2)" yields "PigA"; an entry matches when that
        // text starts with its CharacterAssetId.
        string prefabName = gameObject.name.Split(' ').FirstOrDefault();

        //Find PigBalancingData for Asset
        m_possiblePigs = DIContainerBalancing.PigBalancingDataProvider.GetBalancingDataList().Where(p => prefabName.StartsWith(p.CharacterAssetId)).ToList();

        foreach (var pig in m_possiblePigs)
        {
            m_possiblePigsNames.Add(pig.NameId);
        }

        // Null when no entry matched.
        m_selectedPig = m_possiblePigs.FirstOrDefault();

        //Handle spawning in CombatEditor
        GameObject obj = GameObject.Find("CombatTemplateEditor");

        if (obj == null)
            return;

        CombatTemplateEditor templateEditor = obj.GetComponent<CombatTemplateEditor>();

        if (templateEditor == null || !templateEditor.Initialized || templateEditor.IsLoadingTemplate || templateEditor.m_PigBalancingLinkList.Contains(this))
            return;

        templateEditor.AddPig(gameObject);
    }

    public void SetPigBalancing(string balancingId)
    {
        // The out argument overwrites m_selectedPig even when the lookup fails.
        if (!DIContainerBalancing.PigBalancingDataProvider.TryGetBalancingData(balancingId, out m_selectedPig))
        {
            Debug.LogError("could not load balancingID " + balancingId);
        }

        // If the id is not among the possible pigs, selectedNameIndex keeps its previous value.
        for (int i = 0; i < m_possiblePigs.Count; i++)
        {
            if (m_possiblePigs[i].NameId == balancingId)
            {
                selectedNameIndex = i;
                break;
            }
        }
    }
}
