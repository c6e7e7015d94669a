using UnityEngine;
using PELVAVIO.Client.AssetManagement;
using System.Collections;

/// <summary>
/// For easier debugging we allow switching between playing test combat scenes and editing the values in the inspector
/// </summary>
[ExecuteInEditMode]
public class DebugCombatPlayModeSwitcher : MonoBehaviour
{
    public GameObject m_CombatTemplateEditor;
    public GameObject m_CombatStarter;
    private bool m_waitingForAction = false;

    void Awake()
    {
    }

    void OnDestroy()
    {
    }

    private void ChangePlayMode()
    {
        if (m_waitingForAction == true)
            return;
        m_waitingForAction = true;
    }

    private IEnumerator PreparePlayMode()
    {
        m_waitingForAction = false;
        yield break;
    }
    private IEnumerator WaitForEditMode()
    {
        m_waitingForAction = false;
        yield break;
    }

}
