/*
 * Developer console panel that shows frame-rate statistics and version headers. Start makes sure a
 * MonoBehaviourRegistry exists and registers this panel. It then waits until the player object is
 * set and fills the client and server version labels. Update adds up per-frame rates over
 * m_updateInterval seconds. Each interval it shows that interval's mean, the lowest mean seen so
 * far and the mean of up to 60 recent values in a ring buffer. OnDestroy unregisters the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bellanor.UI;


public class DeveloperConsoleUIElement : BaseUIElement
{
    // Update every X seconds
    public float m_updateInterval = 0.5F;

    // Accumulated FPS for current interval
    private float m_accum;

    // Frames drawn over the interval
    private int m_frames;

    // Time left for current interval
    private float m_timeleft;

    [SerializeField] private TMPro.TextMeshProUGUI m_curFPSText;
    [SerializeField] private TMPro.TextMeshProUGUI m_worstFPSText;
    [SerializeField] private TMPro.TextMeshProUGUI m_avrFPSText;
    [SerializeField] private TMPro.TextMeshProUGUI m_headerLabel;
    [SerializeField] private TMPro.TextMeshProUGUI m_serverHeaderLabel;


    /// <summary>
    /// Names that SetSubstateInstant walks; passing any other name turns all three off.
    /// </summary>
    private List<string> m_substates = new List<string>
    {
        "Map",
        "Combat",
        "Town"
    };
    /// <summary>
    /// Starts high so that the first interval below 1000 fps replaces it.
    /// </summary>
    private float m_worstFPS = 1000.0F;
    private bool m_TrackFPSLong;
    private float m_fpsTrackingTimePassed;
    private float m_fpsTrackingFramesAccumulated;

    /// <summary>
    /// Ring buffer of 60 interval values; -1 marks a slot not yet written, and AvrFPSArray skips
    /// any value not above 0.
    /// </summary>
    private float[] m_avrFPSArray = new float[]
    {
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
        -1, -1, -1, -1, -1,
    };

    private int m_avrFPSIndex;

    /// <summary>
    /// Mean of the filled slots only. Example: after intervals of 60, 50 and 40 fps the sum is 150
    /// over count 3, giving 50, and the 57 remaining -1 slots are ignored.
    /// </summary>
    private float AvrFPSArray()
    {
        float avr = 0;
        int count = 0;
        for (int i = 0; i < m_avrFPSArray.Length; i++)
        {
            if (m_avrFPSArray[i] > 0)
            {
                avr += m_avrFPSArray[i];
                count += 1;
            }
        }

        return avr / count;
    }

    public override bool AlwaysShow => true;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Runs as a coroutine because the header needs DIContainer.Player, which may be set only after
    /// this object starts.
    /// </summary>
    private IEnumerator Start()
    {
        m_timeleft = m_updateInterval;
        CheckForMonoBehaviourRegistry();
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<DeveloperConsoleUIElement>(this);
        }

        yield return new WaitUntil(() => DIContainer.Player != null);

        m_headerLabel.text = "DevCon " + " ClientVersion:" + VersionNumberDisplay.FullVersionString + " Tag: " + DIContainerBalancing.ClientConfig.BalancingGroupName;
        m_serverHeaderLabel.text = "ServerVersion:"+(string.IsNullOrEmpty(VersionNumberDisplay.m_ServerVersion) ? "unknown" : VersionNumberDisplay.m_ServerVersion) + "    ServerAPIVersion:"+(string.IsNullOrEmpty(DIContainer.StaticClientVersions.ServerApiVersion) ? "unknown" : DIContainer.StaticClientVersions.ServerApiVersion) + "    StoreVersion:"+(string.IsNullOrEmpty(DIContainer.StaticClientVersions.StoreVersion) ? "unknown" : DIContainer.StaticClientVersions.StoreVersion);

    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<DeveloperConsoleUIElement>();
        }
    }

    /// <summary>
    /// When no registry exists, creates one that survives scene loads, so the registration in Start
    /// has a target.
    /// </summary>
    private void CheckForMonoBehaviourRegistry()
    {
        if (MonoBehaviourRegistry.Instance == null)
        {
            GameObject gameObject = new GameObject();
            gameObject.name = "MonoBehaviourRegistry";
            gameObject.AddComponent<MonoBehaviourRegistry>();
            DontDestroyOnLoad(gameObject);
        }
    }

    public void SetSubstateInstant(string substate)
    {
        foreach (string state in m_substates)
        {
           // Every known substate is set, and only the one equal to the argument is switched on.
           SetSubstate(state, state == substate);
        }
    }

    public override void Update()
    {
        base.Update();
        m_timeleft -= Time.deltaTime;
        // This frame's rate scaled by time scale; at timeScale 1 and a 0.02 s frame this adds 50.
        m_accum += Time.timeScale / Time.deltaTime;
        m_frames++;
        if (m_TrackFPSLong)
        {
            m_fpsTrackingTimePassed += Time.timeScale / Time.deltaTime;
            m_fpsTrackingFramesAccumulated++;
        }

        // Interval ended - update GUI text and start new interval
        if (m_timeleft <= 0.0)
        {
            // Mean of per-frame rates, not frames over elapsed time. Example: frames of 0.01 s and
            // 0.03 s give (100 + 33.3) / 2 ≈ 66.7, while 2 frames in 0.04 s would be 50.
            float fps = m_accum / m_frames;
            if (fps < m_worstFPS)
            {
                m_worstFPS = fps;
            }

            m_avrFPSArray[m_avrFPSIndex] = fps;
            m_avrFPSIndex++;
            // Wraps after 60 entries so the oldest value is overwritten next.
            if (m_avrFPSIndex >= m_avrFPSArray.Length)
            {
                m_avrFPSIndex = 0;
            }

            m_curFPSText.text = fps.ToString("0.##");
            m_avrFPSText.text = AvrFPSArray().ToString("0.##");
            m_worstFPSText.text = m_worstFPS.ToString("0");


            // Resets to the full interval instead of carrying over the overshoot, so each interval
            // lasts at least m_updateInterval.
            m_timeleft = m_updateInterval;
            m_accum = 0.0F;
            m_frames = 0;
        }
    }

}
