using UnityEngine;

/// <summary>
/// makes a sound when a particle system changes its particle count. 
/// could be used to play a creation sound or a destruction sound,
/// depending on the effect.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleSound : MonoBehaviour
{
    [SerializeField] private string m_creationSound = null;

    private int m_numberOfParticles;
    private ParticleSystem m_particleSystem;

    void Start()
    {
        m_particleSystem = GetComponent<ParticleSystem>();
    }
    
    void Update()
    {
        if (m_particleSystem == null)
            return;

        var p = m_particleSystem.particleCount;

        if (p > m_numberOfParticles)
        {
            DIContainer.GetAudioManager().PlayFromAsset(m_creationSound);
        }

        // The count starts at zero, so the first frame that has particles already plays the sound.
        m_numberOfParticles = p;
    }
}
