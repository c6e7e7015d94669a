/*
 * Plays, pauses or stops particle systems held in m_ParticleSystems. Each is chosen by a string
 * that is either a list index or an exact name. HandlePfx parses the string once and dispatches on
 * ParticleEventType, acting on one indexed entry or on every entry with the matching name. Null or
 * empty strings, bad indices, null slots and unmatched names are all ignored without a warning.
 */
using System.Collections.Generic;
using UnityEngine;

//*************************************************************************

[AddComponentMenu("")]
[DisallowMultipleComponent]
public class AnimationEventControlParticleSystems : AnimationEventBase
{
    [SerializeField]
    public List<ParticleSystem> m_ParticleSystems = new List<ParticleSystem>();

    private enum ParticleEventType
    {
        Play,
        Pause,
        Stop
    }

    //*************************************************************************

    public void PlayPfx(string name)
    {
        this.HandlePfx(name, ParticleEventType.Play);
    }

    public void PausePfx(string name)
    {
        this.HandlePfx(name, ParticleEventType.Pause);
    }

    public void StopPfx(string name)
    {
        this.HandlePfx(name, ParticleEventType.Stop);
    }

    private void HandlePfx(string name, ParticleEventType type)
    {
        if (string.IsNullOrEmpty(name) == false)
        {
            int index = 0;
            // A digits-only string is always read as an index, never as a name.
            bool isNumber = int.TryParse(name, out index);

            if (isNumber)
            {
                if (index >= 0 && index < m_ParticleSystems.Count && m_ParticleSystems[index] != null)
                {
                    // Play, Pause and Stop are called with their default arguments, which include
                    // child particle systems.
                    switch (type)
                    {
                        case ParticleEventType.Play:
                            m_ParticleSystems[index].Play();
                            break;
                        case ParticleEventType.Pause:
                            m_ParticleSystems[index].Pause();
                            break;
                        case ParticleEventType.Stop:
                            m_ParticleSystems[index].Stop();
                            break;
                    }
                }
            }
            else
            {
                // name given, search pfx system with exactly that name
                for (int i = 0; i < m_ParticleSystems.Count; ++i)
                {
                    // The loop does not stop at the first match, so every system with this name is
                    // affected.
                    if (m_ParticleSystems[i] != null && m_ParticleSystems[i].name == name)
                    {
                        switch (type)
                        {
                            case ParticleEventType.Play:
                                m_ParticleSystems[i].Play();
                                break;
                            case ParticleEventType.Pause:
                                m_ParticleSystems[i].Pause();
                                break;
                            case ParticleEventType.Stop:
                                m_ParticleSystems[i].Stop();
                                break;
                        }
                    }
                }
            }
        }
    }
}
