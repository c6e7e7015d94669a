/*
 * Repeatedly plays a visual effect, and optionally an animation trigger, on its character. Execute
 * first waits a random offset of up to half the minimum interval. It then waits a random time
 * between m_intervall.x and m_intervall.y each round. A round is skipped while the effect object
 * from the previous play, reported through the player's callback, still exists. SetParameters
 * reads the interval numbers from parameter values, and reads the VFX id, trigger and animation
 * names from key prefixes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Will repeatedly play the selected VFX, while the last one is not disposed.
    /// </summary>
    public class PlayVFXRealtimeBehaviour : BaseRealtimeBehaviour
    {
        [SerializeField]
        private VFXTrigger m_vfxTrigger = VFXTrigger.Start;

        [SerializeField]
        private Vector2 m_intervall = Vector2.one;

        [SerializeField]
        private string m_vfxId = string.Empty;

        [SerializeField]
        private string m_animation = string.Empty;

        private BaseCharacterController m_character = null;
        private VisualEffectPlayer m_vfxPlayer = null;
        private GameObject m_lastVFX = null;

        /// <inheritdoc />
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            string data = string.Empty;
            // TryParse writes straight into the vector component; a missing or unparsable
            // "Intervall" falls back to 1 second.
            if (!parameters.TryGetValue("Intervall", out data) || !float.TryParse(data, out m_intervall.x))
            {
                m_intervall.x = 1.0f;
            }

            if (!parameters.TryGetValue("IntervallMax", out data) || !float.TryParse(data, out m_intervall.y))
            {
                // Without a valid "IntervallMax" the wait is fixed; for example, "Intervall" = "2"
                // gives x = y = 2.
                m_intervall.y = m_intervall.x;
            }

            // Here the key itself carries the setting after its prefix, and the value is ignored.
            // Contains matches the prefix anywhere in the key, and Replace strips every occurrence
            // of it. If several keys match the same prefix, the last one enumerated wins.
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                if (pair.Key.Contains("VFX:"))
                {
                    m_vfxId = pair.Key.Replace("VFX:", string.Empty);
                }
                else if (pair.Key.Contains("Trigger:"))
                {
                    data = pair.Key.Replace("Trigger:", string.Empty);
                    try
                    {
                        // Enum.Parse throws on an unknown name, which the catch turns into a
                        // logged error and the Start trigger.
                        m_vfxTrigger = (VFXTrigger)System.Enum.Parse(typeof(VFXTrigger), data);
                    }
                    catch (System.Exception e)
                    {
                        DIContainer.Logger.Error("Unable to parse VFXTrigger from " + data + ", using " + VFXTrigger.Start.ToString(), e);
                        m_vfxTrigger = VFXTrigger.Start;
                    }
                }
                else if (pair.Key.Contains("Animation:"))
                {
                    m_animation = pair.Key.Replace("Animation:", string.Empty);
                }
            }
        }

        private void Awake()
        {
            m_character = GetComponent<BaseCharacterController>();
            m_vfxPlayer = DIContainer.GetVisualEffectPlayer();
        }

        /// <inheritdoc />
        protected override IEnumerator Execute()
        {
            // The random offset spreads out several instances that start on the same frame.
            yield return new WaitForSeconds(Random.Range(0.0f, m_intervall.x / 2));

            while (m_character != null)
            {
                // Unity's null check also treats a destroyed effect object as null, so a new
                // effect starts only once the last one is gone.
                if (m_lastVFX == null)
                {
                    TriggerVFX(m_vfxTrigger);
                    TriggerAnimation();
                }
                yield return new WaitForSeconds(Random.Range(m_intervall.x, m_intervall.y));
            }
        }

        /// <inheritdoc />
        protected override IEnumerator CleanUp()
        {
            yield break;
        }

        private void TriggerVFX(VFXTrigger trigger)
        {
            if (m_vfxPlayer == null)
            {
                return;
            }
            // The callback stores the spawned effect so Execute can test whether it still exists.
            VisualEffectPlayData playData = new VisualEffectPlayData(gameObject, null, obj => { m_lastVFX = obj; });
            m_vfxPlayer.TryPlayEffectSetting(playData, m_vfxId, trigger);
        }

        private void TriggerAnimation()
        {
            if (m_character == null || string.IsNullOrEmpty(m_animation))
            {
                return;
            }

            m_character.GetAssetController().SetTrigger(m_animation);
        }
    }
}
