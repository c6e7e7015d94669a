/*
 * Picks a graphics tier and applies it at startup. GetGraphicsType returns the inspector's
 * _forceGraphicsLevel when it is not Auto; otherwise CheckDevicePerformance grades the device by
 * core count, screen width, memory and CPU frequency, and stores Low or High in m_GraphicsLevel.
 * Start registers the component with MonoBehaviourRegistry, where GraphicsOptimizer looks it up.
 * It then lowers the resolution on dense screens and enables a shader keyword for the tier.
 */
using UnityEngine;

public class GraphicsLevelManager : MonoBehaviour //no singleton, because this is configuration scritp for Editor
{
    public GraphicsType _forceGraphicsLevel = GraphicsType.Auto;
    private GraphicsType m_GraphicsLevel = GraphicsType.Auto;

    /// <summary>
    /// The integer values are what GraphicsOptimizer saves to PlayerPrefs, so renumbering them
    /// changes how stored settings are read back.
    /// </summary>
    public enum GraphicsType
    {
        Low = 0,
        Mid = 1,
        High = 2,
        Ultra = 3, 
        Auto = 4 //depends on device
    };

    /// <summary>
    /// Never returns Auto: a forced tier wins, and detection ends in Low, Mid, High or a stored
    /// non-Auto value. Ultra is reachable only by forcing it.
    /// </summary>
    public GraphicsType GetGraphicsType()
    {
        if (_forceGraphicsLevel != GraphicsType.Auto)
        { 
            m_GraphicsLevel = _forceGraphicsLevel;
            return _forceGraphicsLevel; 
        }
        
        return CheckDevicePerformance(); 
    }

    private void Start()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        }

        GraphicsType graphicsType = GetGraphicsType();
        if (graphicsType == GraphicsType.Low || graphicsType == GraphicsType.Mid)
        {
            // A dpi above 250 also passes the next check, so both resizes run in order. Example:
            // 1920x1080 at dpi 200 becomes 1536x864, fullscreen, with a preferred refresh rate of
            // 30.
            if (Screen.dpi > 250)
            {
                int scale = (int)(Screen.width * 0.75f);
                int scale2 = (int)(Screen.height * 0.75f);
                Screen.SetResolution(scale, scale2, true, 30);
            }

            if (Screen.dpi > 150)
            {
                int scale = (int)(Screen.width * 0.8f);
                int scale2 = (int)(Screen.height * 0.8f);
                Screen.SetResolution(scale, scale2, true, 30);
            }
        }

        if (graphicsType == GraphicsType.High)
        {
            if (Screen.dpi > 250)
            {
                int scale = (int)(Screen.width * 0.75f);
                int scale2 = (int)(Screen.height * 0.75f);
                Screen.SetResolution(scale, scale2, true, 30);
            }
        }

        

        // Low and Mid share the GRAPHICS_MEDIUM keyword.
        if (graphicsType == GraphicsType.Low)
        {
            Shader.EnableKeyword("GRAPHICS_MEDIUM");
        }

        if (graphicsType == GraphicsType.Mid)
        {
            Shader.EnableKeyword("GRAPHICS_MEDIUM");
        }

        if (graphicsType == GraphicsType.High)
        {
            Shader.EnableKeyword("GRAPHICS_HIGH");
        }

        if (graphicsType == GraphicsType.Ultra)
        {
            Shader.EnableKeyword("GRAPHICS_ULTRA");
        }
    }

    private GraphicsType CheckDevicePerformance()
    {
        // Returns a tier stored by an earlier call or by a forced level.
        if (m_GraphicsLevel != GraphicsType.Auto) { return m_GraphicsLevel; }

        int graphicsMemorySize = SystemInfo.graphicsMemorySize;
        int systemMemorySize = SystemInfo.systemMemorySize;
        int processorCount = SystemInfo.processorCount;
        int processorFrequency = SystemInfo.processorFrequency;
        int totalFrequency = processorCount * processorFrequency;

        // Checks run in order and the first match wins, so a dual-core device is Low whatever its
        // memory.
        if (processorCount <= 2)
        {
            m_GraphicsLevel = GraphicsType.Low;
            return GraphicsType.Low;
        }

        if (Screen.width < 1024)
        {
            m_GraphicsLevel = GraphicsType.Low;
            return GraphicsType.Low;
        }

        // Example: 4 cores at 1800 MHz give totalFrequency 7200, so with 2048 MB this check fails,
        // and without the 3072 MB needed for High the method returns Mid.
        if (systemMemorySize <= 1024 || processorFrequency <= 1200 || totalFrequency <= 4000)
        {                
            m_GraphicsLevel = GraphicsType.Low;
            return GraphicsType.Low;
        }

        if (systemMemorySize >= 3072 && processorFrequency > 2000)
        {
            m_GraphicsLevel = GraphicsType.High;
            return GraphicsType.High;
        }

        // Mid is not stored in m_GraphicsLevel, so later calls rerun the checks.
        return GraphicsType.Mid;
    }   
}
