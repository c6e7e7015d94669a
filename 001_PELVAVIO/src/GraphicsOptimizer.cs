/*
 * Enables or disables effect scripts and objects to match a graphics tier. Start takes the tier
 * from PlayerPrefs if it is saved. Otherwise it asks the GraphicsLevelManager found through
 * MonoBehaviourRegistry, falls back to Mid, and saves the result so later runs reuse it.
 * SetOptimization then switches the inspector-assigned lists cumulatively: each tier keeps its own
 * list and every lower one on, and Low turns all three off. On Ultra it also sets the camera on
 * this object to render a depth-and-normals texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class GraphicsOptimizer : MonoBehaviour
{
    /// <summary>
    /// The tier is stored as the GraphicsType's integer value.
    /// </summary>
    private const string GrapicsSettingsKey = "GrapicsSettings";

    private GraphicsLevelManager.GraphicsType m_graphicsType;

    /// <summary>
    /// Scripts listed here are enabled only on Ultra. The high and mid lists follow the same rule,
    /// enabled for their own tier and any above it.
    /// </summary>
    [SerializeField]
    private List<MonoBehaviour> m_ultraFXScripts = new List<MonoBehaviour>();

    [SerializeField]
    private List<MonoBehaviour> m_highFXScripts = new List<MonoBehaviour>();

    [SerializeField]
    private List<MonoBehaviour> m_midFXScripts = new List<MonoBehaviour>();




    /// <summary>
    /// These objects are activated or deactivated by the same tier rule as the script lists.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_ultraFXObjects = new List<GameObject>();

    [SerializeField]
    private List<GameObject> m_highFXObjects = new List<GameObject>();

    [SerializeField]
    private List<GameObject> m_midFXObjects = new List<GameObject>();

    [SerializeField]
    private bool m_Autodestroy = false;

	// Use this for initialization
	void Start ()
	{
        if (PlayerPrefs.HasKey(GrapicsSettingsKey))
        {
            int value = PlayerPrefs.GetInt(GrapicsSettingsKey);
            // The stored int is cast without a range check. A saved Auto (4) or any other value
            // outside Low to Ultra matches no branch in SetOptimization, leaving every listed item
            // as it was.
            m_graphicsType = (GraphicsLevelManager.GraphicsType)value;
        }
        else
        {
            if (MonoBehaviourRegistry.Instance != null)
            {
                GraphicsLevelManager graphicsLevelManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<GraphicsLevelManager>();
                // GetGraphicsType never returns Auto, so a detected tier always matches one
                // SetOptimization branch.
                m_graphicsType = graphicsLevelManager.GetGraphicsType();
            }
            else
            {
                Debug.Log("MonoBehaviourRegistry.Instance == null => Graphics Level Low");
                m_graphicsType = GraphicsLevelManager.GraphicsType.Mid;
            }

            // Because the tier is saved here, detection runs only until a value is stored. Later
            // starts read the saved tier instead.
            PlayerPrefs.SetInt(GrapicsSettingsKey, (int)m_graphicsType);
        }

        SetOptimization();
	}

    /// <summary>
    /// Uses the tier read in Start, so calling it again reapplies the same tier. Example: High
    /// disables the ultra lists and enables the high and mid lists.
    /// </summary>
    public void SetOptimization()
    {
        if (m_graphicsType == GraphicsLevelManager.GraphicsType.Ultra)
        {
            OptimizeComponents(m_ultraFXScripts, true);
            OptimizeComponents(m_highFXScripts, true);
            OptimizeComponents(m_midFXScripts, true);
        }

        if (m_graphicsType == GraphicsLevelManager.GraphicsType.High)
        {
            OptimizeComponents(m_ultraFXScripts, false);
            OptimizeComponents(m_highFXScripts, true);
            OptimizeComponents(m_midFXScripts, true);
        }

        if (m_graphicsType == GraphicsLevelManager.GraphicsType.Mid)
        {
            OptimizeComponents(m_ultraFXScripts, false);
            OptimizeComponents(m_highFXScripts, false);
            OptimizeComponents(m_midFXScripts, true);
        }

        if (m_graphicsType == GraphicsLevelManager.GraphicsType.Low)
        {
            OptimizeComponents(m_ultraFXScripts, false);
            OptimizeComponents(m_highFXScripts, false);
            OptimizeComponents(m_midFXScripts, false);
        }

        if (m_graphicsType == GraphicsLevelManager.GraphicsType.Ultra)
        {
            OptimizeObjects(m_ultraFXObjects, true);
            OptimizeObjects(m_highFXObjects, true);
            OptimizeObjects(m_midFXObjects, true);
        }

        if (m_graphicsType == GraphicsLevelManager.GraphicsType.High)
        {
            OptimizeObjects(m_ultraFXObjects, false);
            OptimizeObjects(m_highFXObjects, true);
            OptimizeObjects(m_midFXObjects, true);
        }

        if (m_graphicsType == GraphicsLevelManager.GraphicsType.Mid)
        {
            OptimizeObjects(m_ultraFXObjects, false);
            OptimizeObjects(m_highFXObjects, false);
            OptimizeObjects(m_midFXObjects, true);
        }

        if (m_graphicsType == GraphicsLevelManager.GraphicsType.Low)
        {
            OptimizeObjects(m_ultraFXObjects, false);
            OptimizeObjects(m_highFXObjects, false);
            OptimizeObjects(m_midFXObjects, false);
        }

        Camera cam = gameObject.GetComponent<Camera>();
        if (cam != null)
        {
            // Only Ultra changes depthTextureMode; other tiers leave the camera's setting as it
            // is.
            if (m_graphicsType == GraphicsLevelManager.GraphicsType.Ultra) 
            { 
                cam.depthTextureMode = DepthTextureMode.DepthNormals; 
            }
        }
    }

    private void OptimizeComponents(List<MonoBehaviour> _list, bool isEnabled)
    {
        for (int i = 0; i < _list.Count; i++)
	    {
            // Null entries, such as unassigned or destroyed references, are skipped.
            if (_list[i] != null)
            { 
                _list[i].enabled = isEnabled; 
            }
	    }
    }

    private void OptimizeObjects(List<GameObject> _list, bool isEnabled)
    {
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] != null)
            {
                _list[i].SetActive(isEnabled);
            }
        }
    }
}
