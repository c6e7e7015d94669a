/*
 * Spawns new arena props when this prop is hit. The count comes from the truncated damage value
 * and the type from the prop's "spawn" parameter. Each spawn goes through the loot service with a
 * one-entry drop table. Every loot result is loaded, instantiated at a random spot under the arena
 * prop root, initialised as a level 1 prop and added to the game through a delayed coroutine.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class SpawnArenaPropArenaPropEffect : EmptyArenaPropEffect
    {
        public override void Hit(GameObject character)
        {
            CoreGamePlayBase coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

            if (coreGamePlay == null)
            {
                return;
            }

            // m_damage is truncated toward zero, so 2.7 spawns twice and anything below 1 spawns
            // nothing.
            for(int i=0; i < (int)m_damage; i++)
            {
                List<LootDropTable> drops = new List<LootDropTable>();
                LootDropTable drop = new LootDropTable();
                drop.NameId = m_prop.GetParameter("spawn");
                drop.Amount = 1;
                drops.Add(drop);

                // Loot is rolled for the player's progression level, and each result becomes one
                // prop.
                List<LootDropResult> loot = DIContainerLogic.LootService.GenerateLoot(drops, DIContainer.Player.GetProgressionLevel(DIContainerLogic.InventoryService), DIContainer.Player);

                foreach (LootDropResult loot2 in loot)
                {
                    PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData balancingData = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(loot2.NameId);

                    GameObject obj = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(balancingData.AssetId) as GameObject;
                    if (obj == null)
                    {
                        Debug.LogError("could not load resource at " + balancingData.AssetId);
                    }
                    obj = GameObject.Instantiate(obj) as GameObject;

                    obj.transform.parent = coreGamePlay.GetArenaPropRoot();
                    // Integer Random.Range excludes its upper bound, so x and z are whole numbers
                    // from -9 to 9.
                    obj.transform.localPosition = new Vector3(Random.Range(-9,10), 0f, Random.Range(-9, 10));

                    CombatParticipantSharedDataObject data = new CombatParticipantSharedDataObject();
                    data.NameId = loot2.NameId;
                    data.Level = 1;
                    data.PartType = PELVAVIO.Shared.vLatest.Generic.ParticipantType.Prop;
                    data.Defeated = false;
                    data.Loot = new List<LootDropResult>();

                    ArenaProp prop = obj.GetComponent<ArenaProp>();
                    // This prop's game object is passed as the last argument, along with the
                    // running combat's forced team power and difficulty level.
                    prop.Init(balancingData, data, coreGamePlay.m_persistentCombatContainer.ForcedTeamPower, coreGamePlay.m_persistentCombatContainer.CombatStartSharedDataObject.DifficultyLevel, m_prop.gameObject);

                    coreGamePlay.StartCoroutine(coreGamePlay.AddArenaPropDelayed(prop));
                }
            }
        }
    }
}
