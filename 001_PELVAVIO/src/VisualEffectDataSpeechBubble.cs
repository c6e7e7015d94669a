using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data container for visual effects which show a speech bubble over the invoker or the targets.
/// </summary>
[Serializable]
public class VisualEffectDataSpeechBubble : VisualEffectDataBase
{
    /// <summary>
    /// Speech bubble asset to spawn; it carries a SpeechBubbleUI.
    /// </summary>
    public GameObject m_SpeechBubbleAsset;

    /// <summary>
    /// Loca id of the text shown.
    /// </summary>
    public string m_LocaId = string.Empty;

    /// <summary>
    /// Who the bubble is shown over.
    /// </summary>
    public VisualEffectTarget m_SpeechTarget;

    /// <summary>
    /// Seconds the bubble stays; with dynamic duration it follows the length of the text instead.
    /// </summary>
    public float m_Duration = 2f;

    public bool m_DynamicDuration;

    public bool m_Animate = true;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public VisualEffectDataSpeechBubble()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    public VisualEffectDataSpeechBubble(VisualEffectDataBase visualData) : base(visualData)
    {
    }

    /// <summary>
    /// Copies data from other source.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    protected override void CopyData(VisualEffectDataBase visualData)
    {
        // On a type mismatch only the base data is copied.
        base.CopyData(visualData);
        VisualEffectDataSpeechBubble bubbleData = visualData as VisualEffectDataSpeechBubble;
        if (bubbleData == null)
        {
            DIContainer.Logger.Log(GetType(), "Can't copy data!");
            return;
        }

        m_SpeechBubbleAsset = bubbleData.m_SpeechBubbleAsset;
        m_LocaId = bubbleData.m_LocaId;
        m_SpeechTarget = bubbleData.m_SpeechTarget;
        m_Duration = bubbleData.m_Duration;
        m_DynamicDuration = bubbleData.m_DynamicDuration;
        m_Animate = bubbleData.m_Animate;
    }

    /// <summary>
    /// Shows a speech bubble over each chosen target.
    /// </summary>
    /// <param name="data">Data to execute this visual effect</param>
    public override void Play(VisualEffectPlayData data)
    {
        // Validate data
        if (m_SpeechBubbleAsset == null || string.IsNullOrEmpty(m_LocaId))
        {
            return;
        }

        List<GameObject> targets = new List<GameObject>();
        if (m_SpeechTarget == VisualEffectTarget.Origin)
        {
            if (data.Invoker != null)
            {
                targets.Add(data.Invoker);
            }
        }
        else if (data.Targets != null)
        {
            foreach (GameObject target in data.Targets)
            {
                if (target != null)
                {
                    targets.Add(target);
                }
            }
        }

        string content = DIContainer.GetLocaService().Tr(m_LocaId);
        foreach (GameObject target in targets)
        {
            // Save as local variable to safe its value during anonymous call
            var go = target;
            ExecuteEffect(() => this.ShowSpeechBubble(data, go, content));
        }
    }

    private void ShowSpeechBubble(VisualEffectPlayData data, GameObject target, string content)
    {
        // The target may have been destroyed while the effect was delayed.
        if (target == null)
        {
            return;
        }

        GameObject bubble = UnityEngine.Object.Instantiate(m_SpeechBubbleAsset) as GameObject;
        SpeechBubbleUI speechBubble = bubble.GetComponent<SpeechBubbleUI>();
        if (speechBubble == null)
        {
            speechBubble = bubble.GetComponentInChildren<SpeechBubbleUI>();
        }

        if (speechBubble == null)
        {
            UnityEngine.Object.Destroy(bubble);
            return;
        }

        // The bubble lives in the combat interface; it is shown over the target and removes itself
        // when hidden.
        if (MonoBehaviourRegistry.Instance != null)
        {
            Chimera.UI.UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
            Chimera.UI.UIChild uiChild = uiRoot != null ? uiRoot.GetUiChildForState("Combat") : null;
            if (uiChild != null)
            {
                bubble.transform.SetParent(uiChild.transform, false);
                speechBubble.Initialize(uiChild);
            }
        }

        if (m_DynamicDuration)
        {
            speechBubble.ShowDynamic(target.transform, content, m_Animate);
        }
        else
        {
            speechBubble.Show(target.transform, content, m_Animate, m_Duration);
        }

        if (data.Callback != null)
        {
            data.Callback(bubble);
        }
    }
}
