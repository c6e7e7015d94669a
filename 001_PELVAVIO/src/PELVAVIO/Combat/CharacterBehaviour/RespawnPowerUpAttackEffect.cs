using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Respawns a power-up at the position of a hit power-up prop, optionally as its upgrade, after
    /// an optional wait and delay. A limited number of respawns is allowed per attack.
    /// </summary>
    public class RespawnPowerUpAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Delay in seconds after skill and before respawn.
        /// </summary>
        private float m_respawnDelay;
        /// <summary>
        /// How often this attack effect already triggered.
        /// </summary>
        private int m_respawned;
        /// <summary>
        /// Amount of times this attack effect can trigger.
        /// </summary>
        private int m_respawnAmount = 1;
        /// <summary>
        /// If true, the respawn will wait for other attacks to finish.
        /// </summary>
        private bool m_waitForAttackFinish;
        /// <summary>
        /// VFX that should be played in addition to the default VFX, when a power-up is respawned.
        /// </summary>
        private string m_respawnVFX = string.Empty;
        /// <summary>
        /// If true, a powerups next level will be spawned instead of a previous collected type.
        /// </summary>
        private bool m_upgrade;
        /// <summary>
        /// If true, the power-up will trigger the collection VFX on spawn.
        /// </summary>
        private bool m_triggerCollectionVFX;

        public RespawnPowerUpAttackEffect() : base()
        {

        }

        /// <summary>
        /// Used internally to initialize the attack effect.
        /// Reads the parameters from the balancing data.
        /// </summary>
        /// <param name="index">Index of attack effect.</param>
        /// <param name="characterController">Character that executes this skill.</param>
        /// <param name="skillBalancing">Balancing data of skill.</param>
        /// <param name="balancingData">Balancing data of attack effect.</param>
        /// <param name="skillLevel">Level of skill that uses this attack effect.</param>
        /// <param name="skill">Skill that uses this attack effect.</param>
        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            if (!TryGetFloatFromParameters("RespawnDelay", out m_respawnDelay, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_respawnDelay = 0;
            }

            // Zero, which is also the default when the key is missing, means the number of
            // respawns is unlimited. The field initializer of 1 is always overwritten here.
            if (!TryGetIntFromParameters("RespawnAmount", out m_respawnAmount, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_respawnAmount = 0;
            }

            m_waitForAttackFinish = GetFlagFromParameters("WaitForAttackFinish", balancingData.Parameters, skillBalancing.Parameters);
            m_upgrade = GetFlagFromParameters("RespawnUpgrade", balancingData.Parameters, skillBalancing.Parameters);
            m_triggerCollectionVFX = GetFlagFromParameters("TriggerCollectionVFX", balancingData.Parameters, skillBalancing.Parameters);

            if (!TryGetStringFromParameters("PowerUpSpawnVFX", out m_respawnVFX, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_respawnVFX = string.Empty;
            }
        }

        /// <summary>
        /// Prepares the skill for attack.
        /// A skill can have multiple attacks, but nearly all skills have only one.
        /// In this case the attack position is the current character position, not the target position.
        /// </summary>
        /// <param name="speed">Speed of attack.</param>
        /// <param name="lastAttackInTurn">If true, this is the last attack in skill.</param>
        public override void Prepare(Vector3 speed, bool lastAttackInTurn)
        {
            base.Prepare(speed, lastAttackInTurn);
            // The respawn count is reset on each Prepare, so the limit applies per attack rather
            // than per battle.
            m_respawned = 0;
        }

        /// <summary>
        /// Attack Effect logic. Change variables, trigger other attack effects, change trigger states, etc.<br/>
        /// Changes should not be in <see cref="Init(int, BaseCharacterController, CombatSkillBalancingData, AttackEffectBalancingData, int, ICombatBehaviour)"/> or <see cref="Prepare(Vector3, bool)"/>, as those methods are only called once and all AttackEffects have to be initialized first.
        /// </summary>
        /// <param name="trigger">Attack effect trigger.</param>
        /// <param name="arguments">Additional parameters for trigger.</param>
        /// <returns>True if attack effect logic was executed, false if conditions weren't met or an error occured.</returns>
        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> arguments)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object targetObj = null;
            if (!arguments.TryGetValue("target", out targetObj))
            {
                return false;
            }

            var go = targetObj as GameObject;
            if (go == null)
            {
                return false;
            }

            var arenaProp = go.GetComponent<ArenaProp>();
            if(arenaProp != null)
            {
                TriggerPowerUpRespawn(arenaProp);
                return true;
            }

            return false;
        }

        private void TriggerPowerUpRespawn(ArenaProp prop)
        {
            // Written without parentheses as (amount > 0 && reached) || not a power-up, because &&
            // binds tighter than ||. Only power-up props ever respawn.
            if (m_respawnAmount > 0 && m_respawned >= m_respawnAmount || !prop.IsPowerUp)
            {
                return;
            }

            // The respawn is counted before the core lookup, so it still uses up a respawn if no
            // core is found.
            m_respawned++;
            var core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if (core == null)
            {
                return;
            }

            var name = prop.BalancingData.NameId;
            if (m_upgrade)
            {
                var upgradingName = string.Empty;
                // An upgrade happens only for props whose "PowerUp" parameter reads "upgradeable",
                // compared case-insensitively, and that name their "Upgrade". Otherwise the same
                // NameId respawns.
                if (prop.BalancingData.Parameters.TryGetValue("PowerUp", out upgradingName) && upgradingName.ToLower().Equals("upgradeable"))
                {
                    if (prop.BalancingData.Parameters.TryGetValue("Upgrade", out upgradingName))
                    {
                        name = upgradingName;
                    }
                }
            }

            if (m_triggerCollectionVFX)
            {
                Character.TriggerVisualEffect(VFXTrigger.Special, Skill);
            }

            // The position is captured now, so the respawn appears where the prop was hit, even if
            // that prop is gone by then.
            core.StartCoroutine(RespawnPowerUp(
                                m_waitForAttackFinish,
                                m_respawnDelay,
                                core,
                                prop.transform.position,
                                0f,
                                name));
        }

        private IEnumerator RespawnPowerUp(bool waitForAttackFinish, float delay, CoreGamePlayBase core, Vector3 position, float radius, string name)
        {
            // The invoker is captured before any wait, so the VFX source stays this character's
            // object.
            var invoker = Character.gameObject;
            // This checks the field rather than the parameter; both hold the same value from
            // TriggerPowerUpRespawn.
            if (m_waitForAttackFinish && (!Character.MovementBehaviour.IsMovementFinished() || !Character.AttackBehaviour.IsAttackFinished()))
            {
                yield return new WaitUntil(() =>
                {
                    return Character.MovementBehaviour.IsMovementFinished() && Character.AttackBehaviour.IsAttackFinished();
                });

                // After the attacker is done, the loop also waits until no pig is still being
                // pushed. It yields at least one frame before the first check, and missing pigs
                // are skipped.
                bool allMoved = false;
                var pigs = core.GetPigList();
                while(!allMoved)
                {
                    yield return null;
                    allMoved = true;
                    foreach (var pig in pigs)
                    {
                        if(pig != null && pig.MovementBehaviour.IsPushRunning)
                        {
                            allMoved = false;
                            break;
                        }
                    }
                }
            }
            // The delay starts only after the optional wait for the attack to finish, so the two
            // add up.
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            var prop = core.CreatePowerUp(position, radius, name);
            if(!string.IsNullOrEmpty(m_respawnVFX))
            {
                VisualEffectPlayData data = new VisualEffectPlayData(invoker, new List<GameObject>() { prop.gameObject }, null);
                DIContainer.GetVisualEffectPlayer().TryPlayEffectSetting(data, m_respawnVFX, VFXTrigger.Start, string.Empty, 0f, false);
            }
        }
    }
}
