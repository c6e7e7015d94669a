/*
 * Runs a pig skill that summons pigs and arena props around the caster. Init rolls the spawn loot
 * table once, so every Execute spawns that same list of entities. Execute turns toward the target,
 * starts the animation and spawns after the impact delay. It then waits for the attack animation
 * and for every pig's spawn coroutine. Each coroutine fills one slot in m_spawnCoroutines and
 * clears it when done, which is how Execute knows all spawns are over.
 */
using System;
using Chimera.Library.Components.DotNet;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigSpawnBehaviour : PigAttackBehaviour
    {
        #region protected members
        /// <summary>
        /// Search radius around the caster for free spawn spots; defaults to 20.
        /// </summary>
        protected float m_spawnRadius;
        /// <summary>
        /// Largest number of living pigs allowed after spawning; 0 means no limit.
        /// </summary>
        protected int m_pigLimit;
        /// <summary>
        /// Set by the mere presence of the SkipRotation key, whatever its value.
        /// </summary>
        protected bool m_skipRotation;

        protected List<LootDropResult> m_entities = new List<LootDropResult>();

        /// <summary>
        /// One slot per pig, indexed by spawn order; null marks a finished spawn.
        /// </summary>
        protected List<Coroutine> m_spawnCoroutines = new List<Coroutine>();
        #endregion

        #region public methods
        public PigSpawnBehaviour() : base()
        {
        }

        public override ICombatBehaviour Init(BaseCharacterController characterController, PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);
            string content = string.Empty;

            // The spawn delay is stored in the inherited impact delay, which Execute waits before
            // spawning.
            if (!skillBalancing.Parameters.TryGetValue("SpawnDelay", out content) || !float.TryParse(content, out m_impactDelay))
            {
                m_impactDelay = 0;
            }

            if (!skillBalancing.Parameters.TryGetValue("SpawnRadius", out content) || !float.TryParse(content, out m_spawnRadius))
            {
                m_spawnRadius = 20;
            }

            if (!skillBalancing.Parameters.TryGetValue("SpawnTable", out content))
            {
                m_entities = new List<LootDropResult>();
            }
            else
            {
                LootDropTable table = new LootDropTable();
                table.Amount = 1;
                table.NameId = content;

                List<Requirement> requirements = new List<Requirement>();
                // The table is rolled here with Amount 1, not per Execute, and the returned
                // requirements are unused.
                m_entities = DIContainerLogic.LootService.GenerateLoot(new List<LootDropTable> { table }, characterController.Level, DIContainer.Player, out requirements);
            }

            if (!skillBalancing.Parameters.TryGetValue("PigLimit", out content) || !int.TryParse(content, out m_pigLimit))
            {
                m_pigLimit = 0;
            }

            m_skipRotation = skillBalancing.Parameters.ContainsKey("SkipRotation");

            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            this.PrepareExecution();

            // The rotation below faces m_target; without a target the pig does not turn.
            this.GetTarget();

            if (!m_skipRotation && m_target != null)
            {
                Vector3 forward = m_target.transform.position - this.CharacterController.transform.position;
                // The vertical part is dropped so the pig turns only around its up axis.
                forward.y = 0;
                forward.Normalize();

                Quaternion rotation = Quaternion.LookRotation(forward, Vector3.up);
                yield return this.CharacterController.StartCoroutine(this.CharacterController.RotateToDirection(rotation, 0.5f));
            }

            this.TriggerVisualEffect(VFXTrigger.Start);

            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);

            this.PrepareAttackEffects(speed, lastAttackInTurn, parameters);

            this.CharacterController.GetAssetController().SetTrigger(this.SkillBalancing.AnimStart);

            if (m_attackDuration > 0)
            {
                // With a positive duration, the end animation is left to TriggerAnimationEnd, and
                // the loop below waits for m_attackEndRoutine to become null.
                m_attackEndRoutine = this.CharacterController.StartCoroutine(this.TriggerAnimationEnd(m_attackDuration));
            }

            yield return new WaitForSeconds(m_impactDelay);

            this.SpawnEntities();

            if (m_attackDuration <= 0)
            {
                this.CharacterController.GetAssetController().SetTrigger(this.SkillBalancing.AnimEnd);
            }
            else
            {
                while (m_attackEndRoutine != null)
                {
                    yield return null;
                }
            }

            // Each SpawnPigAnimation nulls its own slot, so this waits for every pig spawned by
            // this call.
            while (m_spawnCoroutines.Exists(spawn => spawn != null))
            {
                yield return null;
            }

            this.TriggerVisualEffect(VFXTrigger.Finish);

            this.FinishAttackEffects(parameters);

            this.CleanUpExecution();
        }

        private void SpawnEntities()
        {
            // Props spawn immediately, and only pigs get coroutines.
            m_spawnCoroutines.Clear();

            Vector3 spawnPosition = this.CharacterController.transform.position;

            int currentPigAmount = m_coreGame.GetAlivePigAmount();

            int spawnPigAmount = 0;
            foreach (LootDropResult result in m_entities)
            {
                CombatParticipantSharedDataObject participant = new CombatParticipantSharedDataObject();

                if (DIContainerBalancing.PigBalancingDataProvider.GetBalancingData(result.NameId) != null)
                {
                    participant.PartType = Shared.vLatest.Generic.ParticipantType.Pig;

                    // Example: limit 5 with 3 pigs alive lets two pigs through; the third gives 3
                    // + 2 + 1 = 6 > 5 and is skipped, while props are still spawned.
                    if (m_pigLimit > 0 && currentPigAmount + spawnPigAmount + 1 > m_pigLimit)
                    {
                        DIContainer.Logger.Warn(base.GetType(), "Pig limit of " + m_pigLimit + " reached, not spawning additional pig.");
                        continue;
                    }
                }
                else if (DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(result.NameId) != null)
                {
                    participant.PartType = Shared.vLatest.Generic.ParticipantType.Prop;
                }

                participant.NameId = result.NameId;
                participant.Defeated = false;
                participant.Level = this.CharacterController.Level;
                participant.Loot = new List<LootDropResult>();
                participant.Rotation = new SerializedVector3(0, UnityEngine.Random.Range(0f, 360f), 0f);
                // Parked at local height 1000 until the spawn animation, or its fallback, moves
                // the pig to its final position.
                participant.Position = new SerializedVector3(0f, 1000f, 0f);

                if (participant.PartType == Shared.vLatest.Generic.ParticipantType.Pig)
                {
                    PigCharacterController pig = CombatPigFactory.CreatePig(participant, m_coreGame.m_persistentCombatContainer.ForcedTeamPower, m_coreGame.m_persistentCombatContainer.CombatStartSharedDataObject.DifficultyLevel);
                    pig.transform.parent = m_coreGame.GetPigRoot();
                    pig.transform.localPosition = new Vector3(participant.Position.X, participant.Position.Y, participant.Position.Z);
                    pig.transform.localEulerAngles = new Vector3(participant.Rotation.X, participant.Rotation.Y, participant.Rotation.Z);

                    Vector3 position = spawnPosition;

                    if (!m_coreGame.GetUnoccupiedPosition(spawnPosition, m_spawnRadius, pig.GetCapsuleCollider().radius, out position))
                    {
                        GameObject.Destroy(pig.gameObject);
                        // Without a free spot the pig is destroyed and the method returns, so no
                        // later entries in the list are spawned either.
                        return;
                    }

                    // spawnPigAmount counts only pigs added to m_spawnCoroutines, so it equals
                    // this coroutine's slot index.
                    m_spawnCoroutines.Add(m_coreGame.StartCoroutine(this.SpawnPigAnimation(spawnPigAmount, pig, position)));

                    spawnPigAmount++;
                }
                else if (participant.PartType == Shared.vLatest.Generic.ParticipantType.Prop)
                {
                    ArenaPropBalancingData arenaBalance = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(participant.NameId);
                    if (arenaBalance != null)
                    {
                        ArenaProp prop = CombatArenaPropFactory.CreateArenaProp(participant);
                        prop.transform.parent = m_coreGame.GetArenaPropRoot();
                        prop.transform.localEulerAngles = new Vector3(participant.Rotation.X, participant.Rotation.Y, participant.Rotation.Z);

                        Bounds bounds = prop.GetComponent<Collider>().bounds;
                        // The larger of the X and Z extents of the collider bounds is used as the
                        // radius: bounds 2 by 3 give 3.
                        float radius = bounds.size.x > bounds.size.z ? bounds.size.x : bounds.size.z;

                        Vector3 position = spawnPosition;

                        if (!m_coreGame.GetUnoccupiedPosition(spawnPosition, m_spawnRadius, radius, out position))
                        {
                            GameObject.Destroy(prop.gameObject);
                            return;
                        }

                        prop.transform.localPosition = position;

                        m_coreGame.GetArenaPropList().Add(prop);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the final spot under a fresh id while the pig appears and frees it at the end.
        /// With a spawn handler, the pig joins the game, the wave's participants and its OnAdd
        /// passives only after the handler's animation; without one it is just placed.
        /// </summary>
        private IEnumerator SpawnPigAnimation(int index, PigCharacterController pig, Vector3 finalPosition)
        {
            string guid = System.Guid.NewGuid().ToString();
            m_coreGame.SpaceManager.Reserve(guid, finalPosition, pig.GetCapsuleCollider().radius);

            // Only the first spawned pig raises the Impact state.
            if (index == 0)
            {
                // This runs before the coroutine's first yield, inside the StartCoroutine call in
                // SpawnEntities.
                this.FireStateReachedEvent(Shared.vLatest.BalancingData.CombatBehaviourState.Impact);
            }

            PigSpawnHandler handler = pig.GetComponent<PigSpawnHandler>();
            if (handler != null)
            {
                yield return m_coreGame.StartCoroutine(handler.PlayAnimation(this.CharacterController.gameObject, pig, finalPosition, this.CharacterController.VFXTriggerGroup.GetEffect(Guid)));

                m_coreGame.AddPig(pig);
                m_coreGame.m_persistentCombatContainer.CombatStartSharedDataObject.Wave.Participants.Add(pig.CombatParticipantData);

                pig.TriggerPassiveSkills(Shared.vLatest.BalancingData.BehaviourTriggers.OnAdd, m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object>());
            }
            else
            {
                pig.transform.localPosition = finalPosition;
                // Waits a frame, so the spawn ends after SpawnEntities has added its entry.
                yield return null;
            }

            // The Finish state fires once, from whichever spawn has the last index.
            if (index == m_spawnCoroutines.Count - 1)
            {
                this.FireStateReachedEvent(Shared.vLatest.BalancingData.CombatBehaviourState.Finish);
            }

            m_coreGame.SpaceManager.Free(guid);
            // The slot exists because the coroutine always yields before reaching this point, and
            // by then SpawnEntities has added the entry.
            m_spawnCoroutines[index] = null;
        }
        #endregion
    }
}
