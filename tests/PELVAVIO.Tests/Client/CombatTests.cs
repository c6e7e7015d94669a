using System.Collections.Generic;
using Chimera.AssetManagement;
using Chimera.Library.Components.DotNet.Services;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    /// <summary>
    /// Client combat rules that run without a server: attack behaviours and attack effects built
    /// from balancing data, on characters in the engine stand-in.
    /// </summary>
    [Collection("EngineHost")]
    public class CombatTests
    {
        public CombatTests()
        {
            SetUpStage();
        }

        /// <summary>
        /// A fresh engine stand-in with what combat characters ask for when they wake.
        /// </summary>
        internal static void SetUpStage()
        {
            EngineHost.Reset();
            // The boot scene's scene-wide lookup, which the behaviours ask for the running combat.
            new GameObject("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();
            // Pigs load their hit popups from the HUD provider when they wake.
            GenericAssetProvider hud = EngineHost.CreateAsset("AssetProviderHUDElements").AddComponent<GenericAssetProvider>();
            EngineHost.AddResource("AssetProviders/AssetProviderHUDElements", hud);
            DIContainer.SetAssetManager(new GameObject("ContentLoader").AddComponent<AssetManager>());
        }

        internal static void UseBalancing(params AttackEffectBalancingData[] effects)
        {
            var balancing = new BalancingDataService();
            balancing.SetBalancingDataList(new List<AttackEffectBalancingData>(effects));
            balancing.SetBalancingDataList(new List<GlobalBalancingData>());
            DIContainerBalancing.Balancing = balancing;
        }

        [Fact]
        public void AFlockersAttackOnAPigDealsTheBalancedDamagePercentFrontAndBack()
        {
            UseBalancing(new AttackEffectBalancingData
            {
                NameId = "red_basic_damage",
                Component = "DamageDefault",
                Parameters = new Dictionary<string, float> { { "DamageInPercent", 150f }, { "DamageInPercentCritical", 300f } },
                Triggers = new List<AttackEffectTriggers>()
            });

            FlockerCharacterController flocker = new GameObject("Red").AddComponent<FlockerCharacterController>();
            // What SetModel gives every flocker before its skills are built.
            flocker.VFXTriggerGroup = new VisualEffectTriggerGroup();
            flocker.DamageReduction = 1f;

            PigCharacterController pig = new GameObject("Pig").AddComponent<PigCharacterController>();
            pig.transform.position = new Vector3(0f, 0f, 4f);

            var attack = new BaseAttackBehaviour();
            attack.Init(flocker, new CombatSkillBalancingData
            {
                NameId = "red_basic",
                Type = SkillTypes.Active,
                Effects = new List<string> { "red_basic_damage" },
                Parameters = new Dictionary<string, string>()
            });

            // The pig faces the flocker: a front hit deals 150 % of 100.
            pig.transform.rotation = Quaternion.LookRotation(Vector3.back);
            bool back = pig.GetIncomingAttackDirection(flocker.transform.position) == AttackDirectionType.Back;
            Assert.False(back);
            Assert.Equal(150f, attack.GetEstimatedDealtDamage(100f, back), 3);

            // The pig turned away: a back hit doubles the damage and deals 300 % of that.
            pig.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            back = pig.GetIncomingAttackDirection(flocker.transform.position) == AttackDirectionType.Back;
            Assert.True(back);
            Assert.Equal(600f, attack.GetEstimatedDealtDamage(100f, back), 3);
        }

        [Fact]
        public void ALastingDamageBoostEndsAfterItsTurns()
        {
            var rage = new AttackEffectBalancingData
            {
                NameId = "pig_rage",
                Component = "IncreaseDamage",
                // The boost lasts until its owner has finished two attacks.
                Parameters = new Dictionary<string, float> { { "IncreaseDamageInPercent", 50f }, { "RemoveTrigger:FinishUse", 2f } },
                Triggers = new List<AttackEffectTriggers> { AttackEffectTriggers.StartUse }
            };
            UseBalancing(rage);

            PigCharacterController pig = new GameObject("Pig").AddComponent<PigCharacterController>();
            pig.PigCombatant = new PigCombatantData();

            var effect = new IncreaseDamageAttackEffect();
            effect.Init(0, pig, new CombatSkillBalancingData { NameId = "pig_rage_skill", Parameters = new Dictionary<string, string>() }, rage, 1, null);
            var noTarget = new Dictionary<string, object>();

            effect.Trigger(AttackEffectTriggers.StartUse, noTarget);
            Assert.Equal(0.5f, pig.PigCombatant.SummedAdditiveDamageModifierFactor, 3);

            effect.Trigger(AttackEffectTriggers.FinishUse, noTarget);
            Assert.Equal(0.5f, pig.PigCombatant.SummedAdditiveDamageModifierFactor, 3);

            effect.Trigger(AttackEffectTriggers.FinishUse, noTarget);
            Assert.Equal(0f, pig.PigCombatant.SummedAdditiveDamageModifierFactor, 3);
        }
    }
}
