/*
 * Renders one flocker model into a RenderTexture shown by a RawImage and caches that texture by
 * content name, so a later request for the same name only reassigns it. On a cache miss, the model
 * is loaded from the flocker asset provider and placed under the shared icon parent. It is sized
 * from its character size or reset, and turned 180 degrees around Y. The camera then renders it
 * once by hand, and the model is destroyed. The parent and camera serve every call, so each render
 * clears the parent first and hides it afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OneShotRenderTextureSetup : BaseRenderTextureSetup
{
    /// <summary>
    /// Tranform in which the flocker or the breed data to build the flocker from will be placed
    /// </summary>
    [SerializeField]
    private Transform m_flockerIconParent;

    /// <summary>
    /// All physical icons black out if more then one is in the camera
    /// </summary>
    [SerializeField]
    private Camera m_flockerIconCamera;

    [SerializeField]
    private Vector2 m_rawImageDimension= new Vector2(128, 180);

    private Dictionary<string, RenderTexture> m_cachedRenderTextures = new Dictionary<string, RenderTexture>();

    protected override void RenderContentForSetup(List<ContentNameAndModelPair> contentList, RawImage targetContainer)
    {
        // Any count other than exactly one, an empty list included, logs an error and renders
        // nothing.
        if (contentList.Count != 1)
        {
            DebugLog.Error(typeof(OneShotRenderTextureSetup), "This implementation only accept one content to render at once!");
            return;
        }
        if (targetContainer == null)
        {
            DebugLog.Error(typeof(OneShotRenderTextureSetup), "This implementation needs a target container to render into!");
            return;
        }
        RenderFlockerIcon(contentList[0], targetContainer);
    }

    public void RenderFlockerIcon(ContentNameAndModelPair content, RawImage targetContainer)
    {
        RenderTexture renderTexture = null;
        // A cached name never renders again, even if the model passed in has changed.
        if (m_cachedRenderTextures.TryGetValue(content.ContentName, out renderTexture))
        {
            targetContainer.texture = renderTexture;
            return;
        }

        GameObject go = Instantiate(DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject(content.ContentName)) as GameObject;

        if (go == null)
        {
            Debug.LogError(content.ContentName + " could not be loaded");
            return;
        }

        RenderTexture newRenderTexture = RenderFlockerIcon(go, content, targetContainer);

        // Keeps the first texture stored for a name and avoids the exception Dictionary.Add throws
        // on a duplicate key.
        if (m_cachedRenderTextures.ContainsKey(content.ContentName))
        {
            return;
        }
        m_cachedRenderTextures.Add(content.ContentName, newRenderTexture);
    }

    public RenderTexture RenderFlockerIcon(GameObject go, ContentNameAndModelPair content, RawImage targetContainer)
    {
        //General Setup Init
        if (targetContainer.texture == null || m_cachedRenderTextures.ContainsValue(targetContainer.texture as RenderTexture))
        {
            // A texture is created when the container has none or holds a cached one; any other
            // existing texture is drawn over and returned.
            RenderTexture flockerIconTarget = new RenderTexture((int)m_rawImageDimension.x, (int)m_rawImageDimension.y, 16, RenderTextureFormat.ARGB32);
            // Giving the container a new texture keeps the upcoming render from drawing over an
            // icon that is already cached for another name.
            targetContainer.texture = flockerIconTarget;
        }
        //Flocker Icon Setup
        foreach (Transform child in m_flockerIconParent)
        {
            // Removes whatever an earlier call left under the shared parent.
            Destroy(child.gameObject);
        }

        go.transform.parent = m_flockerIconParent;
        var assetController = go.GetComponent<AssetController>();
        if(assetController)
        {
            assetController.SetModel(content.Model as PELVAVIO.Shared.vLatest.Logic.Interfaces.ICharacter, null);
            ApplyPositionSetupOnSize(assetController.GetCharacterSize(), go.transform, string.Empty);
        }
        else
        {
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        go.transform.localEulerAngles = new Vector3(0, 180, 0);

        m_flockerIconParent.gameObject.SetActive(true);
        // The camera draws exactly one frame into the container's texture. Detaching the texture
        // afterwards keeps later renders of this camera from drawing into that icon.
        m_flockerIconCamera.targetTexture = targetContainer.texture as RenderTexture;
        m_flockerIconCamera.Render();
        m_flockerIconCamera.targetTexture = null;

        m_flockerIconParent.gameObject.SetActive(false);

        //Flocker Icon destroy
        foreach (Transform child in m_flockerIconParent)
        {
            // DestroyImmediate removes the model at once, so the parent is empty and the texture
            // keeps the only copy of the icon.
            DestroyImmediate(child.gameObject);
        }
        return targetContainer.texture as RenderTexture;
    }

    protected override void StopRenderContentForSetup()
    {
        DebugLog.Log(typeof(OneShotRenderTextureSetup), "This implementation doesn't need to be stopped!");
    }

    /// <summary>
    /// The model is destroyed after each render, so nothing stays to be reported.
    /// </summary>
    protected override List<GameObject> GetRenderedContentForSetup()
    {
        return null;
    }
}
