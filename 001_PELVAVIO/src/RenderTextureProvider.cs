using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Pools render textures in stacks keyed by settings id, keeping at least the initial amount of the
/// main setting.
/// </summary>
public class RenderTextureProvider : MonoBehaviour 
{
    /// <summary>
    /// The setting a render Texture should be created with
    /// </summary>
    [SerializeField]
    protected TargetRenderTextureSettings m_renderTextureProviderSetting;

    /// <summary>
    /// The amount of render textures actually created according to our settings
    /// </summary>
    private int m_createdAmount = 0;

    /// <summary>
    /// The amount of textures initially cached, not to be removed by the cleanup but at least once
    /// </summary>
    [SerializeField]
    private int m_initialCachedAmount = 5;

    /// <summary>
    /// The buffer for created, yet unclaimed render Textures
    /// </summary>
    private Dictionary<string, Stack<RenderTexture>> m_renderTextureBuffer = new Dictionary<string, Stack<RenderTexture>>();

    /// <summary>
    /// The repeat frequency at which textures are cleaned up
    /// </summary>
    [SerializeField]
    private float m_renderTextureCleanupFrequency = 60;

    void Awake()
    {
        // Cleanup starts after 10 seconds and then repeats at the configured interval.
        InvokeRepeating("CleanupRenderTextures", 10, m_renderTextureCleanupFrequency);
        for (int i=0; i<m_initialCachedAmount; ++i)
        {
            // fillBuffer forces a new texture even when the stack has some, so the pool grows to
            // the initial amount.
            ReleaseRenderTexture(GetAndCreateRenderTexture(m_renderTextureProviderSetting, true), m_renderTextureProviderSetting);
        }
    }

    /// <summary>
    /// Removes RenderTextures exceeding the initial amount
    /// </summary>
    public void CleanupRenderTextures()
    {
        // Only textures of the main setting are counted. With 8 created and 5 initial, up to 3
        // pooled ones are removed; textures in use are never touched.
        int scheduledForDeletionAmount = (m_createdAmount - m_initialCachedAmount);
        if (scheduledForDeletionAmount <= 0)
            return;
        Stack<RenderTexture> targetBuffer = null;
        if (!m_renderTextureBuffer.TryGetValue(m_renderTextureProviderSetting.m_RenderTextureId, out targetBuffer))
            return;

        for (; targetBuffer.Count > 0 && scheduledForDeletionAmount > 0; --scheduledForDeletionAmount)
        {
            RenderTexture removedTexture = targetBuffer.Pop();
            removedTexture.Release();
            GameObject.Destroy(removedTexture);
            --m_createdAmount;
        }
    }

    /// <summary>
    /// Get a bufered RenderTexture or create a new one according to the supplied settings
    /// </summary>
    /// <param name="renderTextureSettings"></param>
    /// <returns></returns>
    public RenderTexture GetAndCreateRenderTexture(TargetRenderTextureSettings renderTextureSettings, bool fillBuffer = false)
    {
        Stack<RenderTexture> targetBuffer = null;
        if(!m_renderTextureBuffer.TryGetValue(renderTextureSettings.m_RenderTextureId, out targetBuffer))
        {
            targetBuffer = new Stack<RenderTexture>();
            m_renderTextureBuffer.Add(renderTextureSettings.m_RenderTextureId, targetBuffer);
        }

        // Last released texture is handed out first.
        if (targetBuffer.Count > 0 && !fillBuffer)
        {
            return targetBuffer.Pop();
        }
        RenderTexture renderTexture = new RenderTexture(
            renderTextureSettings.m_Width,
            renderTextureSettings.m_Height,
            renderTextureSettings.m_DepthBuffer,
            RenderTextureFormat.Default,
            RenderTextureReadWrite.Default
        );
        renderTexture.antiAliasing = renderTextureSettings.m_AntiAliasing;
        renderTexture.Create();
        // Textures of other settings are created but not counted, so cleanup never frees them.
        if(renderTextureSettings.m_RenderTextureId == m_renderTextureProviderSetting.m_RenderTextureId)
            ++m_createdAmount;
        return renderTexture;
    }

    /// <summary>
    /// Adds a render Texture to buffer and releases render Target!
    /// </summary>
    /// <param name="renderTexture"></param>
    /// <param name="renderTextureProviderSetting"></param>
    public void ReleaseRenderTexture(RenderTexture renderTexture, TargetRenderTextureSettings renderTextureProviderSetting)
    {
        if (renderTexture == null)
            return;
        Stack<RenderTexture> targetBuffer = null;
        // A texture whose id was never requested before has no stack and is dropped without being
        // pooled.
        if (m_renderTextureBuffer.TryGetValue(renderTextureProviderSetting.m_RenderTextureId, out targetBuffer))
        {
            targetBuffer.Push(renderTexture);
        }
    }
}
