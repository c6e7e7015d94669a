/*
 * Shows a camera-rendered team lineup on a target RawImage and on extra RawImages, which stay
 * black before rendering and after removal. A render request sets up the temporary texture and
 * binds every image to the camera's target. It then loads one model per entry from an asset
 * provider chosen by model type and parents each model under the team slot of the same index. The
 * fixed objects plus the slot children make up the reported rendered content.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FixedObjectRunningCameraRenderTextureSetup : BaseRenderTextureSetup
{
    [SerializeField]
    private List<Transform>         m_flockerTeamParent;
    [SerializeField]
    private List<GameObject>        m_fixedObjects = new List<GameObject>();
    [SerializeField]
    private List<RawImage>          m_additionalImagesForRender = new List<RawImage>();

    public override void Awake()
    {
        base.Awake();

        if (m_targetContainer != null)
        {
            m_targetContainer.texture = Texture2D.blackTexture;
        }
        foreach (var item in m_additionalImagesForRender)
        {
            if (item == null)
                continue;

            item.texture = Texture2D.blackTexture;
        }
    }

    protected override void RenderContentForSetup(List<ContentNameAndModelPair> contentList, RawImage targetContainer)
    {
        // The temporary texture is set up before the images are pointed at
        // m_renderCamera.targetTexture, so they all get the current target.
        SetupTempRenderTexture();

        m_targetContainer = targetContainer;
        m_targetContainer.texture = m_renderCamera.targetTexture;
        foreach (var item in m_additionalImagesForRender)
        {
            item.texture = m_renderCamera.targetTexture;
        }
        // An empty list still leaves the images bound to the camera, but keeps whatever team
        // models are already in the slots.
        if (contentList.Count == 0)
        {
            return;
        }
        RenderTeam(contentList);
    }

    public override void RemoveRenderTexture()
    {
        if (m_targetContainer != null)
        {
            m_targetContainer.texture = Texture2D.blackTexture;
        }
        foreach (var item in m_additionalImagesForRender)
        {
            if (item != null)
                item.texture = Texture2D.blackTexture;
        }
        base.RemoveRenderTexture();
    }

    protected override void OnValidate()
    {
        base.OnValidate();

        // Keeps the images bound to the camera's target texture when values change in the editor.
        if (m_targetContainer != null)
        {
            m_targetContainer.texture = m_renderCamera.targetTexture;
        }
        foreach (var item in m_additionalImagesForRender)
        {
            if (item == null)
                continue;

            item.texture = m_renderCamera.targetTexture;
        }
    }

    /// <summary>
    /// Loads the content and renders them. The implementation remove the old content and loads the new content.
    /// </summary>
    /// <param name="list">The content contains the flockerInformation</param>
    public void RenderTeam(List<ContentNameAndModelPair> list)
    {
        List<GameObject> parsedContent = new List<GameObject>();
        List<ContentNameAndModelPair> parsedPairs = new List<ContentNameAndModelPair>();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject instance = null;
            // A load that throws is swallowed and leaves a null instance, so it is logged and
            // skipped like a missing asset instead of aborting the whole team.
            try
            {
                if (list[i].Model is PELVAVIO.Client.GameDatas.PigGameData)
                {
                    instance = Instantiate(DIContainer.GetAssetProvider("AssetProviderPigs").GetObject(list[i].ContentName)) as GameObject;
                }
                else
                {
                    instance = Instantiate(DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject(list[i].ContentName)) as GameObject;
                }
            }
            catch (System.Exception)
            {

            }
            if (instance == null)
            {
                Debug.LogError(list[i] + " could not be loaded");
            }
            else
            {
                // Both lists grow together, so index i of the instances matches index i of the
                // pairs later used for SetModel; if entry 2 of 3 fails to load, the third model
                // moves into slot 1.
                parsedContent.Add(instance);
                parsedPairs.Add(list[i]);
            }


        }
        RenderTeam(parsedContent, parsedPairs);
    }
    public void RenderTeam(List<GameObject> list, List<ContentNameAndModelPair> content)
    {
        foreach (var parent in m_flockerTeamParent)
        {
            // Destroy only takes effect at the end of the frame, so the old models are deactivated
            // first to hide them immediately.
            foreach (Transform item in parent)
            {
                item.gameObject.SetActive(false);
                Destroy(item.gameObject);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i].transform;
            // Slot i receives the i-th loaded model, so there must be at least as many team
            // parents as loaded models or the index throws.
            item.parent = m_flockerTeamParent[i];
            var assetController = item.GetComponent<AssetController>();
            if (assetController)
            {
                assetController.SetModel(content[i].Model as PELVAVIO.Shared.vLatest.Logic.Interfaces.ICharacter, null);
                // Models with an AssetController are placed by their character size; others sit at
                // the slot origin at unit scale.
                ApplyPositionSetupOnSize(assetController.GetCharacterSize(), item, string.Empty);
            }
            else
            {
                item.localPosition = Vector3.zero;
                item.localScale = Vector3.one;
            }
   
            DebugLog.Log("Render Team started!");
        }
        Enable(true);
    }

    public void Enable(bool flag)
    {
        gameObject.SetActive(flag);
    }

    protected override void StopRenderContentForSetup()
    {
        // The camera is looked up before deactivation, since GetComponentInChildren skips inactive
        // objects by default, and then renders one frame manually because an inactive camera no
        // longer renders on its own.
        Camera renderCamera = GetComponentInChildren<Camera>();
        Enable(false);
        if (renderCamera != null)
        {
            renderCamera.Render();
        }
    }

    protected override List<GameObject> GetRenderedContentForSetup()
    {
        List<GameObject> returnValue = new List<GameObject>();
        returnValue.AddRange(m_fixedObjects);
        foreach (var item in m_flockerTeamParent)
        {
            for (int i = 0; i < item.childCount; i++)
            {
                returnValue.Add(item.GetChild(i).gameObject);
            }
        }
        return returnValue;
    }
}
