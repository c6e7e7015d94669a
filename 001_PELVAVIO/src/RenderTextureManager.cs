/*
 * Sends rendering requests to every BaseRenderTextureSetup it holds, and each setup decides from
 * the rendering type whether to act. Awake gathers the setups from its children, inactive ones
 * included, and more can be added later. Render, stop and query calls then go through that list in
 * order. The overloads that take a duplicate index ignore it here and only matter in subclasses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContentNameAndModelPair
{
    /// <summary>
    /// The one-shot setup uses this name both as its asset key and as its cache key.
    /// </summary>
    public string ContentName;
    /// <summary>
    /// Left untyped; the one-shot setup casts it to a character interface.
    /// </summary>
    public object Model;

    public ContentNameAndModelPair(string name, object model)
    {
        ContentName = name;
        Model = model;
    }
}

public class RenderTextureManager : MonoBehaviour 
{
    /// <summary>
    /// Contains all Setups of this renderer
    /// </summary>
    private List<BaseRenderTextureSetup> m_renderTextureSetups = new List<BaseRenderTextureSetup>();

    protected virtual void Awake()
    {
        // Unity keeps only root objects across scene loads, so a nested manager depends on its
        // parent.
        if(transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
        //Init all RenderTextureSetups
        foreach (var setup in GetComponentsInChildren<BaseRenderTextureSetup>(true))
        {
            m_renderTextureSetups.Add(setup);
        }
    }

    /// <summary>
    /// Called once at start, and as often as wanted if 
    /// Size of slots or transformer settings were changed
    /// </summary>
    public void InitNonDynamicRenderTextures()
    {
        foreach (var setup in m_renderTextureSetups)
        {
            // Every setup is told to rebuild, so calling this again after slot or transformer
            // settings change refreshes them all.
            setup.InitNonDynamicRenderTexture();
        }
    }

    public void AddRenderTextureSetup(BaseRenderTextureSetup setup)
    {
        m_renderTextureSetups.Add(setup);
    }

    public virtual void RenderContent(string renderingType, int duplicateIndex, List<ContentNameAndModelPair> contentList, RawImage targetContainer)
    {
        RenderContent(renderingType, contentList, targetContainer);
    }

    public virtual void RenderContent(string renderingType, List<ContentNameAndModelPair> contentList, RawImage targetContainer)
    {
        foreach (var setup in m_renderTextureSetups)
        {
            setup.RenderContent(renderingType, contentList, targetContainer);
        }
    }

    public virtual void StopRenderAllContent()
    {
        foreach (var setup in m_renderTextureSetups)
        {
            setup.StopRenderContent();
        }
    }

    public virtual void StopRenderContent(string renderingType, int duplicateIndex)
    {
        StopRenderContent(renderingType);
    }

    public virtual void StopRenderContent(string renderingType)
    {
        foreach (var setup in m_renderTextureSetups)
        {
            setup.StopRenderContent(renderingType);
        }
    }

    public virtual List<GameObject> GetRenderedContent(string renderingType, int duplicateIndex)
    {
        return GetRenderedContent(renderingType);
    }

    /// <summary>
    /// Joins the results of all setups in list order and returns an empty list when there are no
    /// setups.
    /// </summary>
    public virtual List<GameObject> GetRenderedContent(string renderingType)
    {
        var renderedGOs = new List<GameObject>();
        foreach (var setup in m_renderTextureSetups)
        {
            renderedGOs.AddRange(setup.GetRenderedContent(renderingType));
        }
        return renderedGOs;
    }

    /// <summary>
    /// Does nothing here; a subclass that creates its own setups overrides it to destroy them.
    /// </summary>
    public virtual void ClearRenderTextures()
    {

    }
}
