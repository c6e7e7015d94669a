/*
 * Attaches a turn counter display to an ArenaProp. Awake instantiates the AttackTimer HUD prefab,
 * registers it with CombatUI at the prop's top anchor or its own transform, and subscribes to
 * OnTurnCounterChanged. Each change then updates and shows the counter, and OnDestroy unsubscribes
 * and destroys the instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ArenaPropShowAttackTimer : MonoBehaviour
{
    private ArenaProp m_prop;
    private PigAttackTimerDisplay m_turnTimer;


    private void Awake()
    {
        m_prop = gameObject.GetComponent<ArenaProp>();
        if (m_prop == null)
        {
            Debug.LogError("could not get ArenaProp");
            return;
        }

        GameObject timerGameObject = DIContainer.GetAssetProvider("AssetProviderHUDElements").GetObject("AttackTimer") as GameObject;
        if (timerGameObject == null)
        {
            Debug.LogError("could not load AttackTimer");
            return;
        }
        // The loaded asset is only a template; the clone is what gets shown and later destroyed.
        timerGameObject = GameObject.Instantiate<GameObject>(timerGameObject);
        m_turnTimer = timerGameObject.GetComponent<PigAttackTimerDisplay>();

        m_prop.OnTurnCounterChanged -= OnTurnTimerUpdate;
        m_prop.OnTurnCounterChanged += OnTurnTimerUpdate;

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().AddAttackTimer(m_turnTimer, m_prop.m_AnchorTop != null ? m_prop.m_AnchorTop : m_prop.transform);
    }

    public void OnDestroy()
    {
        if (m_prop != null)
            m_prop.OnTurnCounterChanged -= OnTurnTimerUpdate;
        // Covers the paths where Awake returned early and no timer was created.
        if(m_turnTimer)
            GameObject.Destroy(m_turnTimer.gameObject);
    }


    public void OnTurnTimerUpdate(int turnTimer)
    {
        m_turnTimer.SetTurnCounter(turnTimer, false);
        m_turnTimer.ShowTurnCounter(true);
    }
}
