/*
 * Renders a team lineup into a RawImage that receives a fresh RenderTexture shaped like a
 * template. Each request loads one model per content entry from an asset provider chosen by model
 * type and empties the team slots at once. It then parents each model under the slot of the same
 * index with its rotation reset. The object deactivates itself after its first frame and again
 * when rendering stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GroupRunningCameraRenderTextureSetup : BaseRenderTextureSetup
{

    [SerializeField]
    private List<Transform>         m_flockerTeamParent;
    [SerializeField]
    private RenderTexture           m_templateTexture;

    IEnumerator Start()
    {
        // The object stays active through its first frame and is deactivated only once that frame
        // ends; RenderTeam re-enables it later.
        yield return new WaitForEndOfFrame();
        Enable(false);
    }
    protected override void RenderContentForSetup(List<ContentNameAndModelPair> contentList, RawImage targetContainer)
    {

        // An empty list is rejected with an error before any texture or slot is touched, so the
        // previous team stays in place.
        if (contentList.Count == 0)
        {
            DebugLog.Error(typeof(GroupRunningCameraRenderTextureSetup), "This implementation need at least one content Item to render!");
            return;
        }

        if (targetContainer != null && m_templateTexture != null)
        {
            // Width, height, depth and format are copied from the template; without a container or
            // a template the current texture is left as is.
            targetContainer.texture = new RenderTexture(m_templateTexture.width, m_templateTexture.height, m_templateTexture.depth, m_templateTexture.format);
        }
        RenderTeam(contentList);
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
            // An exception from the provider or from Instantiate is not caught here and ends the
            // whole request; only a null result is logged and skipped.
            if (list[i].Model is PELVAVIO.Client.GameDatas.PigGameData)
            {
                instance = Instantiate(DIContainer.GetAssetProvider("AssetProviderPigs").GetObject(list[i].ContentName)) as GameObject;
            }
            else
            {
                instance = Instantiate(DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject(list[i].ContentName)) as GameObject;
            }
            if (instance == null)
            {
                Debug.LogError(list[i] + " could not be loaded");
            }
            else
            {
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
            // Children are destroyed immediately, from the last index down, so the remaining
            // indices stay valid and the slots are empty before new models arrive.
            for (int c = parent.childCount - 1; c >= 0; c--)
            {
                DestroyImmediate(parent.GetChild(c).gameObject);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i].transform;
            // Needs at least as many slots as loaded models; the i-th loaded model goes to slot i.
            item.parent = m_flockerTeamParent[i];
            var assetController = item.GetComponent<AssetController>();
            if (assetController)
            {
                assetController.SetModel(content[i].Model as PELVAVIO.Shared.vLatest.Logic.Interfaces.ICharacter, null);
                ApplyPositionSetupOnSize(assetController.GetCharacterSize(), item, string.Empty);
            }
            else
            {
                item.localPosition = Vector3.zero;
                item.localScale = Vector3.one;
            }
            // Rotation is reset for every model, whether or not it has an AssetController.
            list[i].transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        Enable(true);
    }

    public void Enable(bool flag)
    {
        gameObject.SetActive(flag);
    }

    protected override void StopRenderContentForSetup()
    {
        
        // The camera is found while the object is still active, as GetComponentInChildren skips
        // inactive objects by default, and it then renders one frame by hand.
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
        foreach (var parent in m_flockerTeamParent)
        {
            foreach (Transform item in parent)
            {
                returnValue.Add(item.gameObject);
            }
        }
        return returnValue;
    }
}
