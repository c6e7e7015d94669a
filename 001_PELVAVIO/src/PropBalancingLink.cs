/*
 * Binds an arena prop object to its prop balancing entry, also while in edit mode. Awake trims the
 * name and collects entries whose AssetId ends with the name's first word. It then resolves the
 * entry at selectedNameIndex, or destroys the object when none exists. Finally it registers the
 * object with a ready combat template editor.
 */
using System.Linq;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

[ExecuteInEditMode]
public class PropBalancingLink : BalancingLink
{
    [HideInInspector]
    public List<string> m_possiblePropNames = new List<string>();
    [HideInInspector]
    public ArenaPropBalancingData m_selectedProp;
    [HideInInspector]
    public int selectedNameIndex;

    public List<string> m_OptionalParameter;

    private void Awake()
    {
        //Hack to fix wrong object naming
        if (gameObject.name.EndsWith(")"))
            gameObject.name = gameObject.name.Substring(0, gameObject.name.Length - 4);

        string prefabName = gameObject.name.Split(' ').FirstOrDefault();
        List <ArenaPropBalancingData> possibleProps = new List<ArenaPropBalancingData>();

        //Find ArenaPropBalancingData for Asset
        possibleProps = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingDataList().Where(p => p.AssetId.EndsWith(prefabName)).ToList();

        foreach(var prop in possibleProps) {
            m_possiblePropNames.Add(prop.NameId);
        }

        // With no matching entries the list is empty, so even index 0 fails this check.
        if (selectedNameIndex < 0 || selectedNameIndex >= m_possiblePropNames.Count)
        {
            DIContainer.Logger.Error(GetType(), "Prop \"" + gameObject.name + "\" dhas no corresponding balancing entries! The object will be deleted.");
            // Destroy cannot be used outside play mode, so DestroyImmediate removes the object at
            // once.
            DestroyImmediate(gameObject);
            return;
        }

        DIContainerBalancing.ArenaPropBalancingDataProvider.TryGetBalancingData(m_possiblePropNames[selectedNameIndex], out m_selectedProp);

        //Handle spawning in CombatEditor
        GameObject obj = GameObject.Find("CombatTemplateEditor");

        if (obj == null)
            return;

        CombatTemplateEditor templateEditor = obj.GetComponent<CombatTemplateEditor>();

        if (templateEditor == null || !templateEditor.Initialized || templateEditor.IsLoadingTemplate || templateEditor.m_PropBalancingLinkList.Contains(this))
            return;

        templateEditor.AddProp(gameObject);
    }

    public void SetPropBalancing(string balancingId)
    {
        DIContainerBalancing.ArenaPropBalancingDataProvider.TryGetBalancingData(balancingId, out m_selectedProp);

        // Leaves selectedNameIndex unchanged when the id is not in m_possiblePropNames.
        for (int i = 0; i < m_possiblePropNames.Count; i++)
        {
            if (m_possiblePropNames[i] == balancingId)
            {
                selectedNameIndex = i;
                break;
            }
        }
    }
}
