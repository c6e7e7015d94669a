using UnityEngine;

/// <summary>
/// Holds the shiny effect settings of the two shiny kinds (gold and xp) and writes them into a
/// material that shows a shiny item.
/// </summary>
public class ShinyFXManager : MonoBehaviour
{
    [SerializeField]
    private Color m_GoldShinyColor = new Color(1f, 0.84f, 0f, 1f);
    [SerializeField]
    private float m_GoldShinyIntensity = 1f;
    [SerializeField]
    private float m_GoldShinySpeed = 1f;

    [SerializeField]
    private Color m_XpShinyColor = new Color(0.3f, 0.8f, 1f, 1f);
    [SerializeField]
    private float m_XpShinyIntensity = 1f;
    [SerializeField]
    private float m_XpShinySpeed = 1f;

    public void ApplyGoldShinyEffectSettings(Material material)
    {
        Apply(material, m_GoldShinyColor, m_GoldShinyIntensity, m_GoldShinySpeed);
    }

    public void ApplyXpShinyEffectSettings(Material material)
    {
        Apply(material, m_XpShinyColor, m_XpShinyIntensity, m_XpShinySpeed);
    }

    private static void Apply(Material material, Color color, float intensity, float speed)
    {
        if (material == null)
        {
            return;
        }
        material.SetColor("_ShinyColor", color);
        material.SetFloat("_ShinyIntensity", intensity);
        material.SetFloat("_ShinySpeed", speed);
    }
}
