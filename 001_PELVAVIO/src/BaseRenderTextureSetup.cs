/*
 * Renders content through a camera into a render texture shown on a RawImage, and subclasses
 * supply the content through three abstract hooks. RenderContent, StopRenderContent(string) and
 * GetRenderedContent pass a call on to those hooks only when the caller's rendering-type string
 * matches the one stored on the component. The camera's texture comes from a RenderTextureProvider
 * found in the parent chain, or from Unity's temporary texture pool when there is none.
 * RemoveRenderTexture returns the texture along the same path, and it runs on disable and on
 * destroy. The position helpers pick an entry from m_PositionSetup and use it to place and scale a
 * rendered model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using PELVAVIO.Shared.vLatest.BalancingData;

/// <summary>
/// Placement for one character size. An entry matches when its size equals the requested size, or
/// when it is a Custom entry whose name is a case-insensitive prefix of the custom name passed in.
/// </summary>
[Serializable]
public class PositionSetupPerBirdSize
{
    public CharacterSizeType m_CharacterSize;

    public Vector3 m_LocalPositionToApply;

    /// <summary>
    /// Read only when matching Custom entries, and compared after ToLower on both sides.
    /// m_UniformScale below is applied only by ApplyPositionSetupOnSize, not by
    /// ApplyPositionSetupDependencies.
    /// </summary>
    [ShowIfEnumEqualsAttribute("m_CharacterSize", new string[] { "Custom" })]
    public string  m_CharacterName;
    public float m_UniformScale = 1f;
} // class PositionSetupPerBirdSize

/// <summary>
/// Parameters used to create the camera texture, either through RenderTexture.GetTemporary or
/// through the provider. The same object is passed again when the provider releases the texture.
/// </summary>
[Serializable]
public class TargetRenderTextureSettings
{
    public string m_RenderTextureId = "character";

    public int m_Width = 512;

    public int m_Height = 512;

    public int m_DepthBuffer = 24;

    public RenderTextureFormat m_RenderTextureFormat = RenderTextureFormat.Default;

    /// <summary>
    /// Sample count handed to GetTemporary. A value of 1 means no multisampling.
    /// </summary>
    public int m_AntiAliasing = 1;
} // class TargetRenderTextureSettings

/// <summary>
/// Handles how to render a prefab to a target texture to render on ui or anywhere
/// </summary>
public abstract class BaseRenderTextureSetup : MonoBehaviour
{

    /// <summary>
    /// Compared with exact, case-sensitive string equality. On a mismatch the public render, stop
    /// and get calls do nothing.
    /// </summary>
    [SerializeField]
    protected string m_renderingType;

    [SerializeField]
    protected Camera m_renderCamera;

    [SerializeField]
    protected RawImage m_targetContainer;

    [SerializeField]
    protected TargetRenderTextureSettings m_renderTextureProviderSetting;

    [SerializeField]
    protected bool m_warmUpOnEnable;

    [SerializeField]
    protected List<PositionSetupPerBirdSize> m_PositionSetup = new List<PositionSetupPerBirdSize>();

    /// <summary>
    /// Assigned only in SetupTempRenderTexture. Whether it is null at removal time decides whether
    /// the texture goes back to the provider or to the temporary pool.
    /// </summary>
    private RenderTextureProvider m_renderTextureProvider;

 
    protected abstract List<GameObject> GetRenderedContentForSetup();

    protected abstract void RenderContentForSetup(List<ContentNameAndModelPair> contentList, RawImage targetContainer);

    protected abstract void StopRenderContentForSetup();

    /// <summary>
    /// Awake
    /// </summary>
    public virtual void Awake()
    {
    }
 
    public bool IsOfRenderingType(string renderType)
    {
        return m_renderingType == renderType;
    }
    public void SetRenderingType(string renderingType)
    {
        m_renderingType = renderingType;
    }

    /// <summary>
    /// Called when [enable].
    /// </summary>
    protected virtual void OnEnable()
    {
        if (m_warmUpOnEnable)
        {
        }
    }

    /// <summary>
    /// Called when [disable].
    /// </summary>
    protected virtual void OnDisable()
    {
        // Because the camera is also disabled, a component that is enabled again renders nothing
        // until SetupTempRenderTexture runs again.
        RemoveRenderTexture();
    }

    /// <summary>
    /// Called when [destroy].
    /// </summary>
    protected virtual void OnDestroy()
    {
        RemoveRenderTexture();
    }

    /// <summary>
    /// Sets up a temporary render texture.
    /// </summary>
    public virtual void SetupTempRenderTexture()
    {
        // Looked up again on every call, so the release path follows the current hierarchy.
        m_renderTextureProvider = GetComponentInParent<RenderTextureProvider>();
        // A texture that is already assigned is kept, so repeated calls do not allocate a second
        // one. The camera is enabled in both cases.
        if (this.m_renderCamera.targetTexture == null)
        {
            if (m_renderTextureProvider == null)
            {
                // A pooled texture must be handed back with ReleaseTemporary, which
                // RemoveRenderTexture does while no provider is set.
                m_renderCamera.targetTexture = RenderTexture.GetTemporary(m_renderTextureProviderSetting.m_Width, m_renderTextureProviderSetting.m_Height, m_renderTextureProviderSetting.m_DepthBuffer, m_renderTextureProviderSetting.m_RenderTextureFormat, RenderTextureReadWrite.Default, m_renderTextureProviderSetting.m_AntiAliasing);
            }
            else
            {
                m_renderCamera.targetTexture = m_renderTextureProvider.GetAndCreateRenderTexture(m_renderTextureProviderSetting, false);
            }
        }
        this.m_renderCamera.enabled = true;
    }

    public void SetTargetImage(RawImage image)
    {
        m_targetContainer = image;
        // Runs Awake again so that subclasses overriding it can bind to the new image. The base
        // Awake is empty.
        Awake();
    }

    /// <summary>
    /// Removes the render texture. Must be called to avoid memory leaks and to release all temporary render textures again.
    /// </summary>
    public virtual void RemoveRenderTexture()
    {
        if (m_renderCamera == null) return;

        if (m_renderCamera.targetTexture != null)
        {
            if (m_renderTextureProvider == null)
            {
                if (m_renderCamera.targetTexture != null)
                {
                    RenderTexture.ReleaseTemporary(m_renderCamera.targetTexture);
                }
            }
            else
            {
                m_renderTextureProvider.ReleaseRenderTexture(m_renderCamera.targetTexture, m_renderTextureProviderSetting);
            }
        }
        // Clearing the target means the next SetupTempRenderTexture allocates a fresh texture
        // instead of holding on to the released one.
        m_renderCamera.targetTexture = null;
        m_renderCamera.enabled = false;
    }

 
    /// <summary>
    /// In edit mode, with a target image assigned, a texture is allocated whenever inspector values
    /// change.
    /// </summary>
    protected virtual void OnValidate()
    {
        if (!Application.isPlaying && m_targetContainer != null)
        {
            SetupTempRenderTexture();
        }
    }

    public void RenderContent(string renderingType, List<ContentNameAndModelPair> contentList, RawImage targetContainer)
    {
        if (m_renderingType != renderingType)
        {
            return;
        }

        RenderContentForSetup(contentList, targetContainer);
    }

    public void StopRenderContent(string renderingType)
    {
        if (m_renderingType != renderingType)
        {
            return;
        }

        StopRenderContentForSetup();
    }
    public List<GameObject> GetRenderedContent(string renderingType)
    {
        if (m_renderingType != renderingType)
        {
            // Returns a new empty list instead of null on a mismatch, so callers can iterate
            // without a check.
            return new List<GameObject>();
        }
        return GetRenderedContentForSetup();
    }

    /// <summary>
    /// The loop never breaks, so the last matching entry wins. For example, with entries [Small,
    /// Custom "red"], size Small and customName "RedBird", both entries match and the Custom one is
    /// applied.
    /// </summary>
    protected void ApplyPositionSetupOnSize(CharacterSizeType size, Transform target , string customName= "")
    {
        PositionSetupPerBirdSize posround = null;
        foreach (var setups in m_PositionSetup)
        {
            if (setups.m_CharacterSize != size && 
                (setups.m_CharacterSize != CharacterSizeType.Custom  || !customName.ToLower().StartsWith(setups.m_CharacterName.ToLower())) )
            {
                continue;
            }

            posround = setups;
        }

        if (posround != null)
        {
            Vector3 pos = posround.m_LocalPositionToApply;
            if (target.parent != null)
            {
                // A PositionSetupSlot on the parent may adjust the configured position before it
                // is applied.
                PositionSetupSlot posSlot = target.parent.GetComponent<PositionSetupSlot>();
                if (posSlot != null)
                {
                    pos = posSlot.GetAdjustedLocalPosition(pos);
                }
            }
            target.localPosition = pos;
            target.localScale = Vector3.one * posround.m_UniformScale;
        }
        else
        {
            // Without a match only the position is reset to zero. The scale keeps whatever value
            // it already had.
            target.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Uses the same last-match-wins rule as ApplyPositionSetupOnSize but only hands the raw
    /// configured position, or zero when nothing matches, to the parent slot. It does nothing when
    /// the target has no parent or the parent has no PositionSetupSlot.
    /// </summary>
    protected void ApplyPositionSetupDependencies(CharacterSizeType size, Transform target, string customName)
    {
        if (target.parent == null) return;
        PositionSetupSlot posSlot = target.parent.GetComponent<PositionSetupSlot>();
        if (posSlot == null) return;

        Vector3 pos = Vector3.zero;
        foreach (var setups in m_PositionSetup)
        {
            if (setups.m_CharacterSize != size && 
                (setups.m_CharacterSize != CharacterSizeType.Custom || !customName .ToLower().StartsWith(setups.m_CharacterName.ToLower())) )
            {
                continue;
            }

            pos = setups.m_LocalPositionToApply;
        }

        posSlot.ApplyDependencies(pos);
    }

  
    /// <summary>
    /// Unlike the string overload, this one skips the rendering-type check, stops the content and
    /// releases the texture.
    /// </summary>
    public void StopRenderContent()
    {
         StopRenderContentForSetup();
        RemoveRenderTexture();
    }

    public virtual void InitNonDynamicRenderTexture()
    {

    } // InitNonDynamicRenderTexture()

    public virtual void InitRenderTexture()
    {
    } // InitRenderTexture()
} // class BaseRenderTextureSetup
