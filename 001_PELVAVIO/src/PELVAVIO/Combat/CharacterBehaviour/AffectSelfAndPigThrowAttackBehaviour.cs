/*
 * Runs a pig throw attack that first applies an effect to the thrower itself. Init reads two
 * timing values, then hands off to the base throw setup. Execute starts the throw animation and
 * attaches the projectile spawn and start handlers. It waits SpawnDelay seconds, fires the
 * AffectSelf attack effects with the character as target, waits out the rest of AffectDuration,
 * then turns the character towards the throw target. The handlers attached in Execute stay
 * attached until CleanUpAttackState removes them.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AffectSelfAndPigThrowAttackBehaviour : PigThrowAttackBehaviour
    {
        #region Protected attributes

        /// <summary>
        /// Total seconds measured from the start of Execute, not from the self-affect; the second
        /// wait is this minus m_spawnDelay, so AffectDuration 1.5 with SpawnDelay 0.5 gives waits
        /// of 0.5 and then 1.0.
        /// </summary>
        protected float m_affectDuration;
        protected float m_spawnDelay;

        #endregion

        #region Lifecycle

        public AffectSelfAndPigThrowAttackBehaviour() : base() { }

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            // Get body spawn duration
            string param = string.Empty;
            // A missing key and text that float.TryParse rejects under the current culture both
            // end at 0.
            if (!skillBalancing.Parameters.TryGetValue("AffectDuration", out param) || !float.TryParse(param, out m_affectDuration)) {
                m_affectDuration = 0f;
            }

            // Get impact spawn delay
            if (!skillBalancing.Parameters.TryGetValue("SpawnDelay", out param) || !float.TryParse(param, out m_spawnDelay)) {
                m_spawnDelay = 0f;
            }

            // Both timing fields are set before base.Init runs, and whatever the base returns is
            // passed on.
            return base.Init(characterController, skillBalancing);
        }

        #endregion

        #region Overrides

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters = null)
        {
            PrepareExecution();

            m_lastAttackInTurn = lastAttackInTurn;
            
            TriggerVisualEffect(VFXTrigger.Start);
            
            // A null argument gets a fresh dictionary, but a caller's dictionary is changed in
            // place, and Dictionary.Add throws if it already holds "speed" or "lastAttackInTurn".
            if (parameters == null) {
                parameters = new Dictionary<string, object>();
            }
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);
            
            // Proceed with projectile effects
            PrepareAttackEffects(speed, lastAttackInTurn, parameters);

            // Link projectile spawn event
            CharacterController.GetAssetController().OnProjectileSpawn -= this.SpawnProjectile;
            // Each handler is removed before it is added, so calling Execute again without a
            // cleanup still leaves one subscription per event.
            CharacterController.GetAssetController().OnProjectileStart -= this.StartProjectile;
            CharacterController.GetAssetController().OnProjectileSpawn += this.SpawnProjectile;
            CharacterController.GetAssetController().OnProjectileStart += this.StartProjectile;

            // Set trigger
            CharacterController.GetAssetController().SetTrigger(string.IsNullOrEmpty(SkillBalancing.AnimStart) ? "Throw_OneHanded" : SkillBalancing.AnimStart);

            // Wait until impact spawn time
            yield return new WaitForSeconds(m_spawnDelay);

            // Add target to parameters
            parameters["target"] = CharacterController.gameObject;

            // The "target" entry just above is set with the indexer, so it overwrites any target
            // the caller passed; because the dictionary goes by ref, the call can replace it
            // before AffectSelf sees it.
            this.AddAdditionalParameters(ref parameters);
            TriggerAttackEffects(AttackEffectTriggers.AffectSelf, parameters);
            TriggerVisualEffect(VFXTrigger.Special);

            // Wait a while
            yield return new WaitForSeconds(m_affectDuration - m_spawnDelay);

            // Orient character towards target
            if (m_projectileHandler == null) {
                // The handler is searched on the character, then in its children, and is added as
                // a new component only if both fail, so it is never null after this block.
                m_projectileHandler = CharacterController.GetComponent<CharacterProjectileHandler>();
                if (m_projectileHandler == null) {
                    m_projectileHandler = CharacterController.GetComponentInChildren<CharacterProjectileHandler>();
                }
                if (m_projectileHandler == null) {
                    m_projectileHandler = CharacterController.gameObject.AddComponent<CharacterProjectileHandler>();
                }
            }
            // The return value is discarded; the rotation below reads m_target, so it depends on
            // GetTarget having set that field.
            GetTarget();
            yield return CharacterController.StartCoroutine(CharacterController.RotateToDirection(Quaternion.LookRotation((m_target.position - CharacterController.transform.position).normalized), 0.2f, "default"));
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // Perform default clean up just in case it is not already done
            if (callBase) {
                // The base cleanup always gets moved = false whatever the caller passed; callBase
                // only decides whether it runs, while the event unlinking below runs either way.
                base.CleanUpAttackState(false, true);
            }
            // Unlink events
            CharacterController.GetAssetController().OnProjectileSpawn -= this.SpawnProjectile;
            CharacterController.GetAssetController().OnProjectileStart -= this.StartProjectile;
        }

        #endregion
    }
}
