/*
 * Serializable settings that write float or color shader properties onto a renderer's materials,
 * filtered by material name. MaterialSettingGroup.Apply runs each MaterialSetting. Each setting
 * applies every one of its parameters to every material on its renderer, and each
 * MaterialParameter then decides by name whether that material is its target.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    [System.Serializable]
    public class MaterialSetting
    {
        public Renderer m_Renderer;
        public List<MaterialParameter> m_Parameters = new List<MaterialParameter>();

        public void Apply()
        {
            if (m_Renderer == null || m_Renderer.materials == null || m_Renderer.materials.Length <= 0)
            {
                return;
            }

            // Renderer.materials returns per-renderer instances, so changes affect this renderer
            // only, and the names carry the " (Instance)" suffix checked below.
            foreach (var material in m_Renderer.materials)
            {
                foreach (var param in m_Parameters)
                {
                    param.Apply(material);
                }
            }
        }
    }

    [System.Serializable]
    public class MaterialParameter
    {
        public enum ParameterType
        {
            Float,
            Color
        }

        public string m_MaterialName;
        public ParameterType m_Type;

        public string m_Id;

        public float m_FloatValue;
        public Color m_ColorValue = Color.white;
        public int m_IntValue;

        public Material Apply(Material material)
        {
            // A missing name, property id or material makes the parameter a no-op that returns the
            // material unchanged.
            if (string.IsNullOrEmpty(m_MaterialName) || string.IsNullOrEmpty(m_Id) || material == null)
            {
                return material;
            }

            // Accepts both the plain material name and its instanced form: "Skin" matches "Skin"
            // and "Skin (Instance)" but not "Skin 2".
            if (!material.name.Equals(m_MaterialName))
            {
                var instance = m_MaterialName + " (Instance)";
                if (!material.name.Equals(instance))
                {
                    return material;
                }
            }

            switch (m_Type)
            {
                case ParameterType.Float:
                    material.SetFloat(m_Id, m_FloatValue);
                    break;
                case ParameterType.Color:
                    material.SetColor(m_Id, m_ColorValue);
                    break;
            }
            return material;
        }
    }

    [System.Serializable]
    public class MaterialSettingGroup
    {
        public string m_Name;
        public List<MaterialSetting> m_Settings = new List<MaterialSetting>();

        // Constructors

        public MaterialSettingGroup()
        {
            m_Name = string.Empty;
            m_Settings = new List<MaterialSetting>();
        }

        public MaterialSettingGroup(string name)
        {
            m_Name = name;
            m_Settings = new List<MaterialSetting>();
        }

        /// <summary>
        /// Settings are applied in list order, so a later setting overrides an earlier one for the
        /// same property on the same material.
        /// </summary>
        public void Apply()
        {
            foreach (var setting in m_Settings)
            {
                setting.Apply();
            }
        }
    }
}
