using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class is a container to add color mat mappings
/// </summary>
[System.Serializable]
public class ColorMaterialMapping
{
    /// <summary>
    /// The identifier of the color
    /// </summary>
    public string m_Color;

    /// <summary>
    /// The corresponding mat
    /// </summary>
    public Material mat;
}
/// <summary>
/// This component is used to define colors of changeable objects. It can
/// exchange materials of given objects with others defined as an overwritable parameter colors.
/// </summary>
public class ArenaPropColorManagement : MonoBehaviour
{
    /// <summary>
    /// the optional parameter is not in the prefab but in serverside balancing data, possible colors needs to be added here
    /// </summary>
    [HideInInspector]
    public List<ColorMaterialMapping> m_colorMapping;

    public List<MeshRenderer> m_affectedObjects;

    /// <summary>
    /// Validates proper configuration of the prop
    /// </summary>
    public void Awake()
    {
        // Without an ArenaProp on the same object the renderers keep their prefab materials, since
        // the colour keys come only from the prop's optional parameters.
        ArenaProp arenaProp = gameObject.GetComponent<ArenaProp>();

        if (arenaProp == null)
        {
            Debug.LogError("could not find arena prop script on object : " + gameObject.name);
            return;
        }

        if (arenaProp.OptionalParameter != null)
        {
            // Every optional parameter is matched against the mapping. When several parameters
            // match, the last matching one decides, because each match overwrites the material on
            // all affected renderers.
            foreach (string optionalParameter in arenaProp.OptionalParameter)
            {
                foreach (ColorMaterialMapping colorList in m_colorMapping)
                {
                    if (colorList.m_Color.Equals(optionalParameter))
                    {
                        ChangeMaterial(colorList.mat);
                        break;
                    }
                }
            }
        }
    }

    private void ChangeMaterial(Material mat)
    {
        // Assigning .material gives each renderer its own material instance, so the shared
        // material asset is left unchanged.
        foreach (MeshRenderer affectedObject in m_affectedObjects)
        {
            affectedObject.material = mat;
        }
    }
}
