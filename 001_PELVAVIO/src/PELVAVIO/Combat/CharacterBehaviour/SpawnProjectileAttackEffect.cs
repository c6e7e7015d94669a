/*
 * Fires a projectile from a pig that was hit to a random other enemy, dealing a share of the
 * caster's damage. Init loads the projectile prefab, the spawn and target anchors, the damage
 * percentage and an optional impact VFX name. Trigger only proceeds for pig targets.
 * CreateProjectileForPig picks a victim, spawns the projectile at the pig's anchor and fixes the
 * damage at that moment. It lets an IndependentProjectileHandler fly it and call HitTarget on
 * arrival, or hits at once and removes the projectile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class SpawnProjectileAttackEffect : EmptyAttackEffect
    {
        private CoreGamePlayBase m_coreGame;
        private GameObject m_projectilePrefab;
        private AssetControllerAnchor m_spawnAnchor;
        private AssetControllerAnchor m_targetAnchor;
        private float m_damagePercentage;
        private string m_vfxName;

        public SpawnProjectileAttackEffect() : base() { }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            string id = "{projectile_damage}" + (obfuscate ? "_OBFUSCATE" : string.Empty);
            if(controller != null)
                tags.Add(id, DIContainer.NumberFormatProvider.GetBattleStatsFormat(controller.ModifiedDamage * m_damagePercentage * controller.DamageReduction));
            else if (Character != null)
                tags.Add(id, DIContainer.NumberFormatProvider.GetBattleStatsFormat(Character.ModifiedDamage * m_damagePercentage * Character.DamageReduction));
            else if (combatant != null)
                tags.Add(id, DIContainer.NumberFormatProvider.GetBattleStatsFormat(combatant.Damage * m_damagePercentage));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            // A missing Projectile parameter leaves the prefab null, which makes every Trigger
            // return false.
            if (TryGetStringFromParameters("Projectile", out string path, balancingData.Parameters)) m_projectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(path) as GameObject;
            else m_projectilePrefab = null;
            GetEnumFromParameters("SpawnAnchor", out m_spawnAnchor, AssetControllerAnchor.AnchorTop, balancingData.Parameters);
            GetEnumFromParameters("TargetAnchor", out m_targetAnchor, AssetControllerAnchor.AnchorFace, balancingData.Parameters);
            // The percentage defaults to 100 and is stored as a fraction, so 150 becomes 1.5 times
            // damage.
            if (!TryGetFloatFromParameters("DamageInPercent", out m_damagePercentage, balancingData.Parameters)) m_damagePercentage = 100f;
            m_damagePercentage /= 100f;
            if (!TryGetStringFromParameters("VFX", out m_vfxName, balancingData.Parameters)) m_vfxName = string.Empty;
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (m_projectilePrefab == null || !CanTrigger(trigger)) return false;

            if (!parameters.TryGetValue("target", out object target)) return false;
            GameObject targetObject = target as GameObject;
            if (targetObject == null) return false;
            
            BaseCharacterController targetController = targetObject.GetComponent<BaseCharacterController>();
            // The pig in "target" is the launch point, not the victim; a non-pig target returns
            // false.
            if(targetController != null && targetController is PigCharacterController)
            {
                CreateProjectileForPig(targetController);
                // True is returned even when CreateProjectileForPig finds no other enemy and
                // spawns nothing.
                return true;
            }
            return false;
        }

        void CreateProjectileForPig(BaseCharacterController origin)
        {
            // Enemies are searched within 50 units of the world origin; the pig itself is removed
            // so it cannot be its own target.
            List<BaseCharacterController> targets = m_coreGame.GetAllEnemiesWithinDistance(Vector3.zero, 50f, true);
            if (targets.Contains(origin)) targets.Remove(origin);
            if (targets.Count <= 0) return;
            // The integer Random.Range excludes its upper bound, so every index in the list can be
            // picked.
            BaseCharacterController target = targets[UnityEngine.Random.Range(0, targets.Count)];

            CharacterProjectileHandler charProjHandler = Character.GetComponent<CharacterProjectileHandler>();
            GameObject proj = SpawnProjectile(origin.GetAssetController().GetAnchor(m_spawnAnchor, true), charProjHandler);
            // Damage is fixed at launch from the caster's current damage and captured by the hit
            // callback. For example, 120 × 1.5 × 1 gives 180.
            float damage = Character.CurrentDamage * m_damagePercentage * Character.DamageReduction;
            Vector3 destination = target.GetAssetController().GetAnchor(m_targetAnchor, true).position;
            // The caster's projectile handler, when present, shifts the aim point by its target
            // offset.
            if (charProjHandler != null) destination += charProjHandler.m_TargetOffset;

            IndependentProjectileHandler indepProjHandler = proj.GetComponent<IndependentProjectileHandler>();
            if(indepProjHandler != null)
            {
                indepProjHandler.Init();
                // The hit is applied only when the handler's flight ends, through the callback.
                indepProjHandler.Execute(destination, () => { HitTarget(Character, target, damage, m_vfxName); });
            }
            else
            {
                // Without a flight handler the hit lands at once, and the spawned projectile is
                // destroyed.
                HitTarget(Character, target, damage, m_vfxName);
                GameObject.Destroy(proj);
            }
        }

        private GameObject SpawnProjectile(Transform anchor, CharacterProjectileHandler handler)
        {
            GameObject proj = GameObject.Instantiate(m_projectilePrefab);
            proj.transform.position = anchor.transform.position;
            proj.transform.rotation = anchor.transform.rotation;
            // The projectile copies the anchor's position and rotation with unit scale; the
            // handler's spawn offset and rotation are then added.
            proj.transform.localScale = Vector3.one;
            if (handler != null)
            {
                proj.transform.position += handler.m_SpawnOffset;
                proj.transform.eulerAngles += handler.m_SpawnRotation;
            }            
            return proj;
        }

        private void HitTarget(BaseCharacterController attacker, BaseCharacterController target, float damage, string vfx)
        {
            // The hit source position passed is the attacker's, not the projectile's.
            target.GetHit(attacker, damage, attacker.transform.position, false, false, true);
            if(!string.IsNullOrEmpty(vfx))
            {
                VisualEffectPlayer vfxPlayer = DIContainer.GetVisualEffectPlayer();
                if(vfxPlayer != null)
                {
                    // The impact effect runs from the attacker to the target, only when a VFX name
                    // was configured and an effect player exists.
                    VisualEffectPlayData vfxData = new VisualEffectPlayData(attacker.gameObject, new List<GameObject>() { target.gameObject }, null);
                    vfxPlayer.TryPlayEffectSetting(vfxData, vfx, VFXTrigger.Impact);
                }
            }
        }       
    }
}
