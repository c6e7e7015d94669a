/*
 * Spawns pigs or arena props near the caster. Init finds the entity name and count in a parameter
 * key and rolls them once through the loot service, so every trigger spawns that same stored list.
 * SpawnEntities builds a participant record for each stored result and sorts it by which balancing
 * provider knows the name. It creates the pig or prop, then looks for a free spot within the spawn
 * radius. Pigs are also set up for turns, added to the current wave and given their OnAdd passive
 * skills; props are only registered with the game.
 */
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class SpawnEntityAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// The core gameplay object is looked up once in Init, and is then used for spawn roots,
        /// free-position search and registration.
        /// </summary>
        protected CoreGamePlayBase m_coreGame;
        protected float m_spawnRange;
        protected int m_spawnAmount;
        /// <summary>
        /// This holds the loot results rolled in Init; it stays empty when no entity was
        /// configured, and Trigger then refuses to fire.
        /// </summary>
        protected List<LootDropResult> m_entities = new List<LootDropResult>();

        public SpawnEntityAttackEffect() : base() { }
        
        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            // The {amount} tag shows the count parsed in Init, which is 0 before a spawn key has
            // been read.
            tags.Add("{amount}", m_spawnAmount.ToString());
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

            // A missing Radius key gives a search range of 10 for finding an unoccupied spawn
            // position.
            if (!balancingData.Parameters.TryGetValue("Radius", out m_spawnRange)) m_spawnRange = 10f;

            string entity = string.Empty;
            List<string> parameters = new List<string>(balancingData.Parameters.Keys);
            for(int i = 0; i < parameters.Count; i++) 
                if(parameters[i].Contains("Spawn"))
                {
                    // Every key containing "Spawn" overwrites the name and count, so the last
                    // match wins. The name is the text after the first colon, and the count is the
                    // key's value cast to int, so 2.7 becomes 2.
                    entity = parameters[i].Split(':')[1];
                    m_spawnAmount = (int)balancingData.Parameters[parameters[i]];
                }
            parameters.Clear();
            if (string.IsNullOrEmpty(entity)) return;
            LootDropTable table = new LootDropTable
            {
                Amount = 1,
                NameId = entity,
            };
            // One request per entity to spawn, so each is rolled and placed on its own.
            List<LootDropTable> tables = new List<LootDropTable>();
            for (int i = 0; i < m_spawnAmount; i++) tables.Add(table);
            List<Requirement> failedRequirements = new List<Requirement>();
            // Loot is rolled once here at the caster's level, and failed requirements are
            // discarded. Each later trigger spawns these same results rather than rolling again.
            m_entities = DIContainerLogic.LootService.GenerateLoot(tables, Character.Level, DIContainer.Player, out failedRequirements);
            
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> arguments)
        {
            // The loot list and the count must both be non-empty, or nothing is spawned and false
            // is returned.
            if (!CanTrigger(trigger) || m_entities.Count <= 0 || m_spawnAmount <= 0) return false;

            SpawnEntities(Character.transform.position);
            return true;
        }

        protected void SpawnEntities(Vector3 center)
        {
            foreach(LootDropResult entity in m_entities)
            {
                CombatParticipantSharedDataObject part = new CombatParticipantSharedDataObject();
                // Pig balancing is checked before prop balancing, so a name known to both
                // providers spawns as a pig.
                if (DIContainerBalancing.PigBalancingDataProvider.GetBalancingData(entity.NameId) != null) part.PartType = ParticipantType.Pig;
                else if (DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(entity.NameId) != null) part.PartType = ParticipantType.Prop;

                part.NameId = entity.NameId;
                part.Defeated = false;
                part.Level = Character.Level;
                part.Loot = new List<LootDropResult>();
                // Each entity gets a random yaw and starts at the centre; the final position is
                // chosen below.
                part.Rotation = new SerializedVector3(0f, UnityEngine.Random.Range(0f, 360f), 0f);
                part.Position = new SerializedVector3(center.x, center.y, center.z);

                if (part.PartType == ParticipantType.Pig)
                {
                    PigCharacterController pig = CombatPigFactory.CreatePig(part, m_coreGame.m_persistentCombatContainer.ForcedTeamPower, m_coreGame.m_persistentCombatContainer.CombatStartSharedDataObject.DifficultyLevel);
                    pig.transform.parent = m_coreGame.GetPigRoot();
                    pig.transform.localEulerAngles = new Vector3(part.Rotation.X, part.Rotation.Y, part.Rotation.Z);
                    Vector3 newPos = center;
                    // The search uses the pig's capsule radius as its footprint. On failure the
                    // pig is destroyed and the whole method returns, so any later entities in the
                    // list are not spawned either.
                    if (!m_coreGame.GetUnoccupiedPosition(center, m_spawnRange, pig.GetCapsuleCollider().radius, out newPos))
                    {
                        GameObject.Destroy(pig.gameObject);
                        return;
                    }
                    pig.transform.localPosition = newPos;
                    // The start position is taken after placement so it matches the world position
                    // just set. The turn counter is then rebuilt and shifted by the pig's
                    // balancing delta.
                    pig.StartPos = pig.transform.position;
                    pig.ReInitalizeTurnCounter();
                    pig.SetTurnCounter(pig.TurnCounter + pig.GetBalancing().InitialTurnCounterDelta);
                    pig.UpdateTurnCounterOnTurnSwitched(false);
                    m_coreGame.AddPig(pig);

                    // Adding the pig to the wave's participant list and firing OnAdd passives
                    // makes it act like a wave member.
                    m_coreGame.m_persistentCombatContainer.CombatStartSharedDataObject.Wave.Participants.Add(pig.CombatParticipantData);
                    pig.TriggerPassiveSkills(BehaviourTriggers.OnAdd, m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object>());
                }
                else if (part.PartType == ParticipantType.Prop)
                {
                    ArenaPropBalancingData prop = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(part.NameId);
                    if (prop != null)
                    {
                        ArenaProp arenaProp = CombatArenaPropFactory.CreateArenaProp(part);
                        arenaProp.transform.parent = m_coreGame.GetArenaPropRoot();
                        arenaProp.transform.localEulerAngles = new Vector3(part.Rotation.X, part.Rotation.Y, part.Rotation.Z);
                        Bounds arenaPropRootColliderBounds = arenaProp.GetComponent<Collider>().bounds;
                        // The footprint is the larger horizontal side of the prop's collider
                        // bounds. For example, 2 by 3 gives 3.
                        float arenaPropSize = arenaPropRootColliderBounds.size.x > arenaPropRootColliderBounds.size.z ? arenaPropRootColliderBounds.size.x : arenaPropRootColliderBounds.size.z;
                        Vector3 newPos = center;
                        if (!m_coreGame.GetUnoccupiedPosition(center, m_spawnRange, arenaPropSize, out newPos))
                        {
                            GameObject.Destroy(arenaProp.gameObject);
                            // As with pigs, a failed search ends the whole loop, not just this
                            // entity.
                            return;
                        }
                        arenaProp.transform.localPosition = newPos;

                        m_coreGame.AddArenaProp(arenaProp);
                    }
                }
            }
        }
	}
}
