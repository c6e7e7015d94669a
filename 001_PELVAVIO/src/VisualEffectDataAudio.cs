using System;
using UnityEngine;

/// <summary>
/// Data container for visual effects which consist of audio.
/// </summary>
[Serializable]
public class VisualEffectDataAudio : VisualEffectDataBase
{
    /// <summary>
    /// Audio asset to play.
    /// </summary>
    public GameObject m_AudioAsset;

    public AudioSourcePosition m_SourcePosition;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public VisualEffectDataAudio()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    public VisualEffectDataAudio(VisualEffectDataBase visualData) : base(visualData)
    {
    }

    /// <summary>
    /// Copies data from other source.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    protected override void CopyData(VisualEffectDataBase visualData)
    {
        base.CopyData(visualData);
        // On a type mismatch only the base data is copied.
        VisualEffectDataAudio audioData = visualData as VisualEffectDataAudio;
        if (audioData == null)
        {
            DIContainer.Logger.Log(GetType(), "Can't copy data!");
            return;
        }

        m_AudioAsset = audioData.m_AudioAsset;
        m_SourcePosition = audioData.m_SourcePosition;
    }

    /// <summary>
    /// Plays a visual effect using audio.
    /// </summary>
    /// <param name="data">Data to execute this visual effect</param>
    public override void Play(VisualEffectPlayData data)
    {
        // Validate data
        if (m_AudioAsset == null)
        {
            // Without an asset or an audio manager, the callback is skipped as well.
            return;
        }

        AudioManager manager = DIContainer.GetAudioManager();
        if (manager == null)
        {
            return;
        }

        // Execute
        if (m_SourcePosition == AudioSourcePosition.Global)
        {
            ExecuteEffect(() => this.PlayAudioAsset(null, manager));
        }

        // Play on self
        else if (m_SourcePosition == AudioSourcePosition.Origin)
        {
            ExecuteEffect(() => this.PlayAudioAsset(data.Invoker, manager));
        }

        // Play on targets
        else
        {
            foreach (var target in data.Targets)
            {
                if (target == null)
                {
                    continue;
                }

                // Save as local variable to safe its value during anonymous call
                var go = target;

                // Add audio effect to queue
                ExecuteEffect(() => this.PlayAudioAsset(go, manager));
            }
        }

        // Invoke callback
        data.Callback?.Invoke(null);
    }

    private void PlayAudioAsset(GameObject target, AudioManager manager)
    {
        if (target == null)
        {
            // A null target plays the sound globally. The asset is looked up by name only.
            manager.PlayFromAsset(m_AudioAsset.name);
        }
        else
        {
            manager.PlayFromAsset(m_AudioAsset.name, target);
        }        
    }
}
