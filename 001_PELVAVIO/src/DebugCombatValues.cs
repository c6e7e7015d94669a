/*
 * Holds label font and size settings and a private flag, starting false, that ToggleDebugValues
 * flips on each call.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public class DebugCombatValues : MonoBehaviour
{
    public Font m_LabelFont;
    public int m_HealthLabelSize = 15;
    public int m_TeamHealthLabelSize = 20;
    public int m_InfoLabelSize = 15;

    private bool m_showDebugValueGUI = false;
    //used to display gui things
    private GUIStyle m_labelStyle;
    private Texture2D m_boxTexture;

    private int m_battlePoints;

    public void ToggleDebugValues()
    {
        m_showDebugValueGUI = !m_showDebugValueGUI;
    }
}
