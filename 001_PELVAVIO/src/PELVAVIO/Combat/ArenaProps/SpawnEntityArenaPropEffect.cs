/*
 * Turns a prop hit into spawned entities: Hit picks a loot table name (fixed in balancing data or
 * read per prop from its optional parameters), gets drops either from an ArenaPropContainer on the
 * prop or by rolling that table once, and hands them to SpawnEntity. Each drop whose NameId
 * matches pig balancing becomes a pig, and each that matches arena prop balancing becomes a prop;
 * both are placed at this prop and added to the current wave's participants. Drops that match
 * neither are recorded as extra combat loot and shown as visual loot.
 */
using System.Collections.Generic;
using UnityEngine;

using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

namespace PELVAVIO.Combat.ArenaProps
{
    public class SpawnEntityArenaPropEffect : EmptyArenaPropEffect
    {
        /// <summary>
        /// Set when the balancing parameters contain the "UseOptionalParameter" key; the loot table
        /// name is then taken on each hit from the prop's OptionalParameter list at
        /// m_optionalParameterIndex.
        /// </summary>
        protected bool m_useOptionalParameter;
        protected int m_optionalParameterIndex;
        protected string m_lootTableName = string.Empty;
        
        public SpawnEntityArenaPropEffect() : base()
        {}
        
        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            m_optionalParameterIndex = 0;

            m_useOptionalParameter = m_prop.BalancingData.Parameters.ContainsKey("UseOptionalParameter");
            string indexData = string.Empty;
            // The value stored under "UseOptionalParameter" is itself parsed as the list index;
            // int.TryParse writes 0 when parsing fails, so the index falls back to 0 as the
            // message says.
            if (!m_prop.BalancingData.Parameters.TryGetValue("UseOptionalParameter", out indexData) || !int.TryParse(indexData, out m_optionalParameterIndex))
            {
                DIContainer.Logger.Error(this.GetType(), "Unable to parse optional parameter index, using 0.");
            }

            // The "LootTable" parameter is only read in fixed-table mode; in optional-parameter
            // mode the name stays empty until Hit fills it.
            if (!m_useOptionalParameter && !m_prop.BalancingData.Parameters.TryGetValue("LootTable", out m_lootTableName))
            {
                m_lootTableName = string.Empty;
                DIContainer.Logger.Error(this.GetType(), "Unable to spawn entity since no loot table was specified!");
            }
        }

        public override void Hit(GameObject character)
        {
            //Get hold of gameplay class
            CoreGamePlayBase gamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if (gamePlay == null) return;

            // The Count check keeps the index in range, e.g. index 2 needs at least 3 entries;
            // otherwise the name from an earlier hit is kept.
            if (m_useOptionalParameter && m_prop.OptionalParameter != null && m_prop.OptionalParameter.Count > m_optionalParameterIndex)
            {
                m_lootTableName = m_prop.OptionalParameter[m_optionalParameterIndex];
            }

            // This check runs before the container lookup, so even a prop with a container spawns
            // nothing without a loot table name.
            if (string.IsNullOrEmpty(m_lootTableName))
            {
                DIContainer.Logger.Error(this.GetType(), "Unable to spawn entity since no valid loot table has been specified!");
                return;
            }

            List<LootDropResult> loot = null;

            var container = m_prop.GetComponent<ArenaPropContainer>();
            if (container != null)
            {
                loot = container.GetContainedDrops();
            }
            else
            {
                // If there's no container component, fall back to original approach and use the LootDropTable attribute
                var lootTable = new LootDropTable();
                lootTable.NameId = m_lootTableName;
                lootTable.Amount = 1;
                List<Requirement> outstanding = null;

                var tables = new List<LootDropTable>();
                tables.Add(lootTable);

                // The single table with Amount 1 is rolled for the player at their progression
                // level; requirements it reports as outstanding are not used.
                loot = DIContainerLogic.LootService.GenerateLoot(tables, DIContainer.Player.GetProgressionLevel(DIContainerLogic.InventoryService), DIContainer.Player, out outstanding);
            }

            //Spawn entity
            this.SpawnEntity(gamePlay, loot);
        }

        protected void SpawnEntity(CoreGamePlayBase core, List<LootDropResult> results)
        {
            if (results == null || results.Count <= 0) return;

            // Walks backwards so RemoveAt(i) only shifts entries that were already visited.
            for (int i = results.Count - 1; i >= 0; i--)
            {
                // Pig balancing is checked first, so a NameId known to both providers spawns a
                // pig; each spawned result is removed, leaving only plain loot in the list.
                PigBalancingData pigBalancing = DIContainerBalancing.PigBalancingDataProvider.GetBalancingData(results[i].NameId);
                if (pigBalancing != null)
                {
                    this.SpawnPig(pigBalancing, core);
                    results.RemoveAt(i);
                    continue;
                }

                ArenaPropBalancingData arenaPropBalancing = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(results[i].NameId);
                if (arenaPropBalancing != null)
                {
                    this.SpawnProp(arenaPropBalancing, core);
                    results.RemoveAt(i);
                    continue;
                }
            }

            //Create visual loot
            if(results != null && results.Count > 0)
                this.SpawnLoot(results, core);
        }

        protected void SpawnPig(PigBalancingData pigBalancing, CoreGamePlayBase core)
        {
            if (pigBalancing == null || core == null) return;

            CombatParticipantSharedDataObject partData = new CombatParticipantSharedDataObject();
            partData.NameId = pigBalancing.NameId;
            partData.Level = m_prop.Level;
            partData.PartType = ParticipantType.Pig;
            partData.Defeated = false;
            partData.Loot = new List<LootDropResult>();
            // The pig is built with the combat's forced team power and difficulty level; its level
            // is copied from this prop.
            PigCharacterController controller = CombatPigFactory.CreatePig(partData, core.m_persistentCombatContainer.ForcedTeamPower, core.m_persistentCombatContainer.CombatStartSharedDataObject.DifficultyLevel);
            controller.transform.parent = core.GetPigRoot();
            // Adding 180 degrees to the prop's yaw makes the pig face the opposite way to the
            // prop.
            controller.transform.localEulerAngles = new Vector3(0, m_prop.transform.localEulerAngles.y + 180f, 0);
            controller.transform.localPosition = m_prop.transform.position;
            controller.StartPos = controller.transform.position;
            controller.ReInitalizeTurnCounter();
            // The turn counter is reset and then shifted by the pig's InitialTurnCounterDelta
            // before the turn-switch update runs.
            controller.SetTurnCounter(controller.TurnCounter + controller.GetBalancing().InitialTurnCounterDelta);
            controller.UpdateTurnCounterOnTurnSwitched(false);

            core.AddPig(controller);
            // Registering in both the core and the wave's participant list makes the pig part of
            // the running wave; OnAdd passive skills fire only after that.
            core.m_persistentCombatContainer.CombatStartSharedDataObject.Wave.Participants.Add(controller.CombatParticipantData);

            controller.TriggerPassiveSkills(PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnAdd, core.m_CurrentFlockerTeam, new Dictionary<string, object>());
        }
        
        protected void SpawnProp(ArenaPropBalancingData propBalancing, CoreGamePlayBase core)
        {
            if (propBalancing == null || core == null) return;
           
            CombatParticipantSharedDataObject resultData = new CombatParticipantSharedDataObject();
            resultData.NameId = propBalancing.NameId;
            resultData.Level = m_prop.Level;
            resultData.PartType = ParticipantType.Prop;
            resultData.Defeated = false;
            resultData.Loot = new List<LootDropResult>();
            
            // The new prop is created with this prop's GameObject and keeps its position and yaw
            // but not its tilt.
            ArenaProp prop = CombatArenaPropFactory.CreateArenaProp(resultData, m_prop.gameObject);
            prop.transform.parent = core.GetArenaPropRoot();
            prop.transform.position = m_prop.transform.position;
            prop.transform.localEulerAngles = new Vector3(0, m_prop.transform.localEulerAngles.y, 0);
            core.AddArenaProp(prop);
            
            core.m_persistentCombatContainer.CombatStartSharedDataObject.Wave.Participants.Add(resultData);
        }

        protected void SpawnLoot(List<LootDropResult> loot, CoreGamePlayBase core)
        {
            if (loot == null || loot.Count <= 0 || core == null) return;
            
            // The drops are added to the combat's AdditionalDroppedLoot before the item check, so
            // they are recorded even when no visible items come from them.
            core.m_persistentCombatContainer.CombatStartSharedDataObject.AdditionalDroppedLoot.AddRange(loot);
            var lootItems = DIContainerLogic.LootService.GetItemsFromLoot(loot, false, EquipmentSource.NoValue);
            if (lootItems == null || lootItems.Count <= 0) return;
            core.CreateVisualLoot(m_prop.transform.position, 0f, lootItems, false);
        }
    }
}
