/*
 * Attack effect that upgrades a hit power-up prop in place. Trigger accepts a GameObject target
 * holding an ArenaProp. StartUpgrade checks that the prop's balancing marks it upgradeable and
 * names an upgrade, then has the core gameplay object run ExecuteUpgrade as a coroutine. The
 * coroutine removes the old prop from the core game, waits for its upgrade animation, spawns the
 * upgraded prop at the same spot and can play collection effects.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Combat.ArenaProps;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class UpgradePowerUpAttackEffect : EmptyAttackEffect
    {
        private bool m_triggerCollectionVFX = false;

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            // Flag read from the effect or skill parameters that turns on the collection VFX after
            // the upgrade.
            m_triggerCollectionVFX = GetFlagFromParameters("TriggerCollectionVFX", balancingData.Parameters, skillBalancing.Parameters);
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> arguments)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object targetObject = null;
            if (!arguments.TryGetValue("target", out targetObject))
            {
                return false;
            }

            GameObject target = targetObject as GameObject;
            if (target == null)
            {
                return false;
            }

            ArenaProp prop = target.GetComponent<ArenaProp>();
            if (prop != null)
            {
                StartUpgrade(prop);
                // Returns true for any ArenaProp target, even when StartUpgrade then finds it not
                // upgradeable.
                return true;
            }

            return false;
        }

        private void StartUpgrade(ArenaProp prop)
        {
            string powerUpState = string.Empty;
            // The PowerUp parameter must read upgradeable in any letter case; e.g. Upgradeable
            // passes, and a missing entry stops here.
            if (!prop.BalancingData.Parameters.TryGetValue("PowerUp", out powerUpState) || !powerUpState.ToLower().Equals("upgradeable"))
            {
                return;
            }

            // The same variable is reused to hold the Upgrade parameter, which is the name of the
            // prop to spawn.
            if (!prop.BalancingData.Parameters.TryGetValue("Upgrade", out powerUpState))
            {
                return;
            }

            // Setup upgrade
            CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if (core == null)
            {
                return;
            }

            // Start upgrade process
            core.StartCoroutine(ExecuteUpgrade(core, prop, powerUpState));
        }

        private IEnumerator ExecuteUpgrade(CoreGamePlayBase core, ArenaProp prop, string upgrade)
        {
            // Remove prop from core, it no longer counts towards balls and will soon be destroyed
            core.RemoveProp(prop);

            // Remember position of the prop for when the pig eats it
            Vector3 position = prop.transform.position;

            // Play pig eat animation
            Animator anim = prop.GetAnimator();
            if (anim != null)
            {
                anim.SetTrigger("Upgrade");

                int layer = anim.GetLayerIndex("Base Layer");
                // The null checks end the waits if the animator is destroyed meanwhile. The first
                // wait lasts until the Upgrade_Start state is entered.
                while (anim != null && !anim.GetCurrentAnimatorStateInfo(layer).IsName("Upgrade_Start"))
                {
                    yield return null;
                }

                // Then wait until that state reaches 90% of its normalized time or is left.
                while (anim != null && anim.GetCurrentAnimatorStateInfo(layer).IsName("Upgrade_Start") && anim.GetCurrentAnimatorStateInfo(layer).normalizedTime < 0.9f)
                {
                    yield return null;
                }
            }
            else
            {
                // Without an animator the old prop is destroyed at once; with one, its object is
                // not destroyed in this coroutine.
                Object.Destroy(prop.gameObject);
            }

            // Create and display the upgraded powerup
            ArenaProp upgradedPowerUp = core.CreateArenaPropAtPosition(position, upgrade);
            // The new prop plays its own Upgrade trigger when it has an animator.
            anim = upgradedPowerUp.GetAnimator();
            if (anim != null)
            {
                anim.SetTrigger("Upgrade");
            }

            if (m_triggerCollectionVFX)
            {
                // The effect targets the new prop, with the new prop's position as the collision
                // point.
                VisualEffectPlayData data = new VisualEffectPlayData(Character.gameObject, new List<GameObject> { upgradedPowerUp.gameObject }, null) { CollisionPoints = new Dictionary<GameObject, Vector3>() { { upgradedPowerUp.gameObject, upgradedPowerUp.transform.position } } };
                data.AdditionalParameters = Skill.GetVFXParameters();
                PowerUpType powerupType = upgradedPowerUp.GetPowerUpType();
                // A power-up type other than None is passed to the effect as an int under the
                // powerup key.
                if (powerupType != PowerUpType.None)
                {
                    data.AdditionalParameters.Add("powerup", (int)powerupType);
                }
                Character.VFXTriggerGroup.Trigger(Skill, data, VFXTrigger.Special);
            }
        }
    }
}
