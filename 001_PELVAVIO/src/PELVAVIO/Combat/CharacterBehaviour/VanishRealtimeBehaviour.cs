/*
 * Periodically makes its character vanish and reappear. Vanishing moves the capsule collider's
 * object to the "Scenery" layer and applies the invisible material group. Emerging moves it back
 * to "Interactables" and applies the visible group. After a random start offset, Execute
 * alternates the two phases and plays a Start or Finish effect m_vfxDelay seconds before each
 * switch. CleanUp restores the visible state along with the Finish effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Will switch colliders and materials back and forth on a random interval or the given vfx delay.
    /// </summary>
    public class VanishRealtimeBehaviour : BaseRealtimeBehaviour
    {
        [SerializeField]
        private float m_switchIntervall = 1.0f;

        [SerializeField]
        private string m_vfxId = string.Empty;

        /// <summary>
        /// Lead time between an effect and its switch. For example, interval 2 and delay 0.5 give:
        /// wait 1.5, play the effect, wait 0.5, switch, so each phase lasts 2 seconds.
        /// </summary>
        [SerializeField]
        private float m_vfxDelay = 0.0f;

        [SerializeField]
        private string m_visibleSetting = string.Empty;

        [SerializeField]
        private string m_invisibleSetting = string.Empty;

        private BaseCharacterController m_character = null;
        private Collider m_collider = null;
        private VisualEffectPlayer m_vfxPlayer = null;
        private CharacterMaterialHandler m_materialHandler = null;

        /// <inheritdoc />
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            string value = string.Empty;
            // A missing or invalid "Intervall" is logged and replaced by 1 second.
            if (!parameters.TryGetValue("Intervall", out value) || !float.TryParse(value, out m_switchIntervall))
            {
                DIContainer.Logger.Error(GetType(), "Unable to get parameter 'Intervall', using default value 1.0");
                m_switchIntervall = 1.0f;
            }

            foreach (KeyValuePair<string, string> pair in parameters)
            {
                // "VFXDelay:" is the only prefix whose value is read; the others take the name
                // from the key after the prefix. Contains is case-sensitive, so
                // "InvisibleSetting:" does not also match the "VisibleSetting:" test.
                if (pair.Key.Contains("VFXDelay:"))
                {
                    float delay;
                    // An unparsable delay keeps the previous value.
                    if (float.TryParse(pair.Value, out delay))
                    {
                        m_vfxDelay = delay;
                    }
                }
                else if (pair.Key.Contains("VFX:"))
                {
                    m_vfxId = pair.Key.Replace("VFX:", string.Empty);
                }
                else if (pair.Key.Contains("InvisibleSetting:"))
                {
                    m_invisibleSetting = pair.Key.Replace("InvisibleSetting:", string.Empty);
                }
                else if (pair.Key.Contains("VisibleSetting:"))
                {
                    m_visibleSetting = pair.Key.Replace("VisibleSetting:", string.Empty);
                }
            }
        }

        private void Awake()
        {
            m_character = GetComponent<BaseCharacterController>();
            m_vfxPlayer = DIContainer.GetVisualEffectPlayer();

            // Without a BaseCharacterController, both the collider and the material handler stay
            // null, and Execute's loop never runs.
            m_materialHandler = null;
            if (m_character != null)
            {
                m_materialHandler = m_character.GetAssetController().GetComponent<CharacterMaterialHandler>();
            }

            m_collider = null;
            if (m_character != null)
            {
                m_collider = m_character.GetCapsuleCollider();
            }
        }

        /// <inheritdoc />
        protected override IEnumerator Execute()
        {
            // The random offset of up to one interval spreads out several instances.
            yield return new WaitForSeconds(Random.Range(0.0f, m_switchIntervall));

            while (m_collider != null)
            {
                yield return new WaitForSeconds(m_switchIntervall - m_vfxDelay);

                // The effect leads the vanish by m_vfxDelay seconds.
                TriggerVFX(VFXTrigger.Start);

                if (m_vfxDelay > 0.0f)
                {
                    yield return new WaitForSeconds(m_vfxDelay);
                }
                
                Vanish();

                yield return new WaitForSeconds(m_switchIntervall - m_vfxDelay);

                // The Finish effect leads the emerge in the same way.
                TriggerVFX(VFXTrigger.Finish);

                if (m_vfxDelay > 0.0f)
                {
                    yield return new WaitForSeconds(m_vfxDelay);
                }

                Emerge();
            }
        }

        /// <inheritdoc />
        protected override IEnumerator CleanUp()
        {
            // Cleanup always ends in the visible, "Interactables" state and plays the Finish
            // effect.
            Emerge(true);
            yield break;
        }

        private void Vanish(bool vfx = false)
        {
            if (m_collider != null)
            {
                // Only the layer of the collider's object changes; the collider itself stays
                // enabled.
                m_collider.gameObject.layer = LayerMask.NameToLayer("Scenery");
            }

            if (vfx)
            {
                TriggerVFX(VFXTrigger.Start);
            }

            if (m_materialHandler != null)
            {
                m_materialHandler.ApplyGroup(m_invisibleSetting);
            }
        }

        /// <summary>
        /// Mirrors Vanish, restoring the "Interactables" layer and the visible material group.
        /// </summary>
        private void Emerge(bool vfx = false)
        {
            if (m_collider != null)
            {
                m_collider.gameObject.layer = LayerMask.NameToLayer("Interactables");
            }
            if (vfx)
            {
                TriggerVFX(VFXTrigger.Finish);
            }
            if (m_materialHandler != null)
            {
                m_materialHandler.ApplyGroup(m_visibleSetting);
            }

        }

        private void TriggerVFX(VFXTrigger trigger)
        {
            if (m_vfxPlayer == null)
            {
                return;
            }

            // Without a callback the effect object is not tracked.
            VisualEffectPlayData playData = new VisualEffectPlayData(gameObject, null);
            m_vfxPlayer.TryPlayEffectSetting(playData, m_vfxId, trigger);
        }
    }
}
