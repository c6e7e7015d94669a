/*
 * Keeps one list of instantiated render setups per rendering type, built from the serialized
 * prefabs the first time a type is asked for and reused after that by duplicate index.
 * RenderContent uses the stored instance at the requested index. If there is none, it instantiates
 * every prefab matching the type, parents it here, moves it away by the offset vector, and renders
 * with it straight away. Stop and query calls only reach instances that already exist, and
 * ClearRenderTextures destroys them all.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstantiatingRenderTextureManager : RenderTextureManager
{
    private Dictionary<string, List<BaseRenderTextureSetup>> m_renderTextureSetups = new Dictionary<string, List<BaseRenderTextureSetup>>();

    /// <summary>
    /// Needs to be long long away
    /// so no biomes/spawnpoints are visible
    /// </summary>
    [SerializeField]
	private Vector3 m_setupOffsetVector = new Vector3(10f, 0f, 0f);

    [SerializeField]
    private List<BaseRenderTextureSetup> m_renderTextureSetupPrefabs = new List<BaseRenderTextureSetup>();

    /// <summary>
    /// Does not call the base Awake, so child setups are never gathered into the base list, and the
    /// object is kept across scenes whether or not it has a parent.
    /// </summary>
    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public override void RenderContent(string renderingType, int duplicateIndex, List<ContentNameAndModelPair> contentList, RawImage targetContainer)
    {
        List<BaseRenderTextureSetup> setupList = null;
        if (m_renderTextureSetups.TryGetValue(renderingType, out setupList))
        {
            // An index past the end falls through to instantiation, which appends to the list. For
            // example, with one instance stored and one matching prefab, index 1 creates a second
            // instance that then sits at index 1.
            if (setupList.Count > duplicateIndex)
            {
                setupList[duplicateIndex].RenderContent(renderingType, contentList, targetContainer);
                return;
            }
        }

        foreach (var setup in m_renderTextureSetupPrefabs)
        {
            if (!setup.IsOfRenderingType(renderingType))
            {
                continue;
            }

            // The list is created only once a matching prefab is found, so an unknown type leaves
            // the map unchanged.
            if (!m_renderTextureSetups.ContainsKey(renderingType))
            {
                m_renderTextureSetups.Add(renderingType, new List<BaseRenderTextureSetup>());
            }
            var renderSetupInstance = Instantiate(setup);
            if (renderSetupInstance == null)
            {
                continue;
            }
            m_renderTextureSetups[renderingType].Add(renderSetupInstance);
            renderSetupInstance.transform.SetParent(transform);
            // The count covers instances of every type, including the one just added, so each new
            // instance gets a larger offset. With the default (10,0,0), the first sits 10 units
            // away and the third overall sits 30 units away.
            int duplicateAmount = 0;
            foreach (var setups in m_renderTextureSetups.Values)
            {
                duplicateAmount += setups.Count;
            }
            renderSetupInstance.transform.position += m_setupOffsetVector * duplicateAmount;
            // When several prefabs match, each new instance renders into the same target container
            // in prefab order.
            renderSetupInstance.RenderContent(renderingType, contentList, targetContainer);
        }
    }

    public override void RenderContent(string renderingType, List<ContentNameAndModelPair> contentList, RawImage targetContainer)
    {
        RenderContent(renderingType, 0, contentList, targetContainer);
    }

    public override void StopRenderContent(string renderingType, int duplicateIndex)
    {
        List<BaseRenderTextureSetup> setupList = null;
        if (m_renderTextureSetups.TryGetValue(renderingType, out setupList))
        {
            // An unknown type or an out-of-range index is ignored, and nothing is instantiated
            // here.
            if (setupList.Count <= duplicateIndex)
            {
                return;
            }
            setupList[duplicateIndex].StopRenderContent(renderingType);
        }
    }

    public override void StopRenderContent(string renderingType)
    {
        StopRenderContent(renderingType, 0);
    }

    public override List<GameObject> GetRenderedContent(string renderingType, int duplicateIndex)
    {
        List<BaseRenderTextureSetup> setupList = null;
        if (m_renderTextureSetups.TryGetValue(renderingType, out setupList))
        {
            // Returns a fresh empty list rather than null, so callers can add it to other results
            // or iterate it directly.
            if (setupList.Count <= duplicateIndex)
            {
                return new List<GameObject>();
            }
            return setupList[duplicateIndex].GetRenderedContent(renderingType);
        }
        return new List<GameObject>();
    }

    public override List<GameObject> GetRenderedContent(string renderingType)
    {
        return GetRenderedContent(renderingType, 0);

    }

    public override void ClearRenderTextures()
    {
        foreach (var renderingPair in m_renderTextureSetups)
        {
            foreach (var renderSetup in renderingPair.Value)
            {
                Destroy(renderSetup.gameObject);
            }
        }
        // Emptying the map makes the next RenderContent instantiate the setups again.
        m_renderTextureSetups.Clear();
    }
}
