/*
 * Unit tests for client combat rules: arena prop effects, rolling props, healing, timed passive
 * skills, damage intake, entity and pig spawns, walking and damage spread. Each test builds its
 * game objects by hand. Where the code under test looks up data or assets, the test fills a
 * BalancingDataService and asset providers and sets them into the static DIContainer,
 * DIContainerBalancing and DIContainerLogic holders. It then calls the behaviour directly or
 * advances time with EngineHost.RunFrame, and asserts on the result. The "EngineHost" collection
 * makes xUnit run these tests one after another, not in parallel, which matters because they all
 * replace that shared static state.
 */
using System.Collections.Generic;
using System.Reflection;
using Bellanor.AssetManagement;
using Chimera.AssetManagement;
using Chimera.Library.Components.DotNet.Services;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Combat.ArenaProps;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Tests.Shared;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    /// <summary>
    /// Client combat rules that once gave wrong results: arena prop effects on what they
    /// touch, a rolling prop's push and bounce, a timed passive skill's extension, a damage intake
    /// rise, a spawn effect, a pig spawn, a walk started again or stopped by an obstacle, a
    /// flocker without default skill and the damage spread over time.
    /// </summary>
    [Collection("EngineHost")]
    public class CombatSlipTests
    {
        /// <summary>
        /// xUnit creates a new instance for every Fact, so this stage and balancing setup runs
        /// again before each test.
        /// </summary>
        public CombatSlipTests()
        {
            CombatTests.SetUpStage();
            CombatTests.UseBalancing();
        }

        /// <summary>
        /// Builds a prop whose balancing carries the given parameters and receive-hit effects, and
        /// initialises it as a level 1 participant. hitEffects stays null unless a test passes it.
        /// The moveable component is added before Init is called.
        /// </summary>
        private static ArenaProp CreateProp(string name, Dictionary<string, string> parameters, Dictionary<string, float> hitEffects = null, bool moveable = false)
        {
            ArenaProp prop = new GameObject(name).AddComponent<ArenaProp>();
            if (moveable)
                prop.gameObject.AddComponent<ArenaPropMoveable>();
            var balancing = new ArenaPropBalancingData { NameId = name, Parameters = parameters, RecieveHitEffects = hitEffects };
            prop.Init(balancing, new CombatParticipantSharedDataObject { NameId = name, Level = 1 }, 100, 1);
            return prop;
        }

        /// <summary>
        /// Builds a flocker with a BaseMovementBehaviour capped at 100 speed with deceleration 10.
        /// Tests cast MovementBehaviour back to BaseMovementBehaviour to read its
        /// DecelerationModifier.
        /// </summary>
        private static FlockerCharacterController CreateMovingFlocker()
        {
            FlockerCharacterController flocker = new GameObject("Red").AddComponent<FlockerCharacterController>();
            flocker.MovementBehaviour = new BaseMovementBehaviour();
            flocker.MovementBehaviour.Init(flocker, new MovementBehaviourBalancingData { NameId = "movement_test", ActiveMaxSpeed = 100f, Deceleration = 10f });
            return flocker;
        }

        /// <summary>
        /// Gives the owner a fresh VFXTriggerGroup before the skill's Init runs, replacing any
        /// group it had. The skill gets empty effect and parameter lists.
        /// </summary>
        private static BaseAttackBehaviour CreateSkill(BaseCharacterController owner, string name)
        {
            owner.VFXTriggerGroup = new VisualEffectTriggerGroup();
            var skill = new BaseAttackBehaviour();
            skill.Init(owner, new CombatSkillBalancingData { NameId = name, Effects = new List<string>(), Parameters = new Dictionary<string, string>() });
            return skill;
        }

        [Fact]
        public void SpeedAndSlowingPropsChangeWhatTouchesThemUntilTheyAreCleanedUp()
        {
            FlockerCharacterController flocker = CreateMovingFlocker();

            // A speed prop with one charge that is not refilled at the turn's end.
            ArenaProp booster = CreateProp("booster", new Dictionary<string, string> { { "charges", "1" }, { "blockchargerefill", "true" } });
            // A boost of 2 with one charge, from the booster prop that blocks charge refill.
            var boost = new ModifySpeedArenaPropEffect();
            boost.Init(booster, 2f, 1);

            // The boost is added along the current direction of travel, so -3 becomes -5 rather
            // than -1.
            flocker.MoveSpeed = new Vector3(-3f, 0f, 0f);
            boost.Hit(flocker.gameObject);
            Assert.Equal(-5f, flocker.MoveSpeed.x, 3);
            // TurnEnd would normally refill charges, but "blockchargerefill" keeps the single
            // spent charge at zero, so the second Hit leaves the speed at -5.
            boost.TurnEnd();
            boost.Hit(flocker.gameObject);
            Assert.Equal(-5f, flocker.MoveSpeed.x, 3);

            // A zone of 50 % deceleration halves it for a flocker and a moving prop inside, and
            // its cleanup gives both back their own.
            ArenaProp mud = CreateProp("mud", new Dictionary<string, string>());
            ArenaProp crate = CreateProp("crate", new Dictionary<string, string>(), moveable: true);
            var zone = new AdjustDecelerationArenaPropEffect();
            // A deceleration adjustment of 50 becomes a modifier of 0.5 on each thing hit: 1 × 50
            // / 100.
            zone.Init(mud, 50f, 1);

            zone.Hit(flocker.gameObject);
            // The zone must reach both a character's movement behaviour and a moveable prop, which
            // keep their modifiers in different components.
            zone.Hit(crate.gameObject);
            Assert.Equal(0.5f, ((BaseMovementBehaviour)flocker.MovementBehaviour).DecelerationModifier, 3);
            Assert.Equal(0.5f, crate.GetComponent<ArenaPropMoveable>().DecelerationModifier, 3);

            // Cleanup must undo the change on every object the zone touched, bringing both
            // modifiers back to 1.
            zone.Cleanup();
            Assert.Equal(1f, ((BaseMovementBehaviour)flocker.MovementBehaviour).DecelerationModifier, 3);
            Assert.Equal(1f, crate.GetComponent<ArenaPropMoveable>().DecelerationModifier, 3);
        }

        [Fact]
        public void ARollingPropPushesTheOneItHitsOnceAndBouncesOffAtItsTopSpeed()
        {
            ArenaProp barrel = CreateProp("barrel", new Dictionary<string, string>(), moveable: true);
            ArenaPropMoveable rolling = barrel.GetComponent<ArenaPropMoveable>();
            // Per the test's own comment and name, a throw at 10 makes the barrel roll at 20, and
            // its bounce equals the 15 given as its first value.
            rolling.SetParameters(15f, 2f, 10f, "default");
            ArenaProp crate = CreateProp("crate", new Dictionary<string, string>(), moveable: true);
            // The hit info below names the crate's Collider, so the crate needs one; without it
            // GetComponent<Collider> returns null.
            crate.gameObject.AddComponent<BoxCollider>();
            // The crate sits at z 2, and the simulated hit is at z 1 with a normal pointing back
            // at the barrel, which moves along +z.
            crate.transform.position = new Vector3(0f, 0f, 2f);
            crate.GetComponent<ArenaPropMoveable>().SetParameters(15f, 0.5f, 10f, "default");

            // Thrown at 10, the barrel rolls at 20 towards the crate.
            barrel.TrySetSpeed(new Vector3(0f, 0f, 10f));
            // A collision is fed to the barrel directly instead of being found by physics.
            rolling.UpdateCollision(new RaycastHitInfo { collider = crate.GetComponent<Collider>(), point = new Vector3(0f, 0f, 1f), normal = Vector3.back });

            // The crate takes a single push of 10 along +z, not the barrel's full 20. The barrel
            // turns round to -15, its top speed, and not -20.
            Assert.Equal(new Vector3(0f, 0f, 10f), crate.GetSpeed());
            Assert.Equal(new Vector3(0f, 0f, -15f), barrel.GetSpeed());
        }

        [Fact]
        public void AHealingPropHealsAPercentOfTheTouchedPropsMaximumAndNeverAboveIt()
        {
            ArenaProp healer = CreateProp("healer", new Dictionary<string, string>());
            var heal = new HealPercentageArenaPropEffect();
            // Heals 25 % of the touched prop's maximum health on each hit.
            heal.Init(healer, 25f, 1);

            // The "Health" receive-hit effect gives the tower a maximum of 200, which it starts
            // at, as the 140 after a 60 loss shows.
            ArenaProp tower = CreateProp("tower", new Dictionary<string, string>(), new Dictionary<string, float> { { "Health", 200f } });
            tower.ReduceHealth(60f);
            Assert.Equal(140f, tower.CurrentHealth, 3);

            // 25 % of 200 is 50, so 140 becomes 190.
            heal.Hit(tower.gameObject);
            Assert.Equal(190f, tower.CurrentHealth, 3);

            // 190 + 50 would be 240, but the result is held at the maximum of 200.
            heal.Hit(tower.gameObject);
            Assert.Equal(200f, tower.CurrentHealth, 3);
        }

        [Fact]
        public void ATimedPassiveSkillWithoutAnExtensionLimitIsExtendedInFull()
        {
            PigCharacterController pig = new GameObject("Pig").AddComponent<PigCharacterController>();
            // The false argument marks the skill as having no extension limit. It starts with 2
            // turns and ticks at the end of each turn.
            var skill = new TimedPassiveSkill(CreateSkill(pig, "pig_shield"), pig, false, 2, new List<BehaviourTriggers> { BehaviourTriggers.EndOfTurn });
            // Without a limit the whole extension is added: 2 + 3 = 5.
            skill.IncreaseRemainingDuration(3);
            Assert.Equal(5, skill.RemainingDuration);
        }

        [Fact]
        public void ASelfSkillUsedAgainBeforeItsFinishTriggerFinishesWithoutParameters()
        {
            FlockerCharacterController flocker = new GameObject("Red").AddComponent<FlockerCharacterController>();
            flocker.VFXTriggerGroup = new VisualEffectTriggerGroup();
            flocker.PassiveCombatBehaviours = new Dictionary<string, TimedPassiveSkill>();
            GameObject asset = new GameObject("RedAsset");
            asset.AddComponent<AssetController>();
            // The asset passed here carries only an AssetController, and no attack timer is given.
            flocker.SetAsset(asset, null);
            var skill = new AffectSelfExtendedBehaviour();
            skill.Init(flocker, new CombatSkillBalancingData { NameId = "red_guard", Effects = new List<string>(), Parameters = new Dictionary<string, string>() });

            // The second use starts before any finish trigger has arrived for the first. The skill
            // must still report itself finished after each use.
            for (int use = 0; use < 2; use++)
            {
                // The coroutine is drained by calling MoveNext until it ends, with no coroutine
                // runner and no frames.
                System.Collections.IEnumerator run = skill.Execute(Vector3.zero, false, null);
                while (run.MoveNext()) { }
                Assert.True(skill.IsAttackFinished());
            }
        }

        [Fact]
        public void ADamageIntakeRiseIsPutOnAPigByItsTriggerNotByItsRemoval()
        {
            // A 50 % damage intake rise, applied on ImpactPig. It is removed after 2 FinishUse
            // triggers.
            var soften = new AttackEffectBalancingData
            {
                NameId = "pig_soften",
                Component = "IncreaseDamageIntake",
                Parameters = new Dictionary<string, float> { { "Modifier", 50f }, { "RemoveTrigger:FinishUse", 2f } },
                Triggers = new List<AttackEffectTriggers> { AttackEffectTriggers.ImpactPig }
            };
            PigCharacterController chief = new GameObject("Chief").AddComponent<PigCharacterController>();
            PigCharacterController pig = new GameObject("Pig").AddComponent<PigCharacterController>();
            var effect = new IncreaseDamageIntakeAttackEffect();
            // The chief is the effect's owner, and the modifier is later read per attacker with
            // the chief as the key.
            effect.Init(0, chief, new CombatSkillBalancingData { NameId = "pig_soften", Parameters = new Dictionary<string, string>() }, soften, 1, null);

            // The first of two removals reaches a pig the effect has not hit yet.
            effect.Trigger(AttackEffectTriggers.FinishUse, new Dictionary<string, object> { { "target", pig.gameObject } });
            // The removal reaches a pig that never received the rise. It must not put a modifier
            // on it, so the pig still reads 0.
            Assert.Equal(0f, pig.GetDamageIntakeModifier(chief), 3);

            effect.Trigger(AttackEffectTriggers.ImpactPig, new Dictionary<string, object> { { "target", pig.gameObject } });
            // Only the ImpactPig trigger puts the rise on: 50 / 100 = 0.5 against the chief.
            Assert.Equal(0.5f, pig.GetDamageIntakeModifier(chief), 3);
        }

        /// <summary>
        /// The running combat, kept asleep, as its scene parts are not built here.
        /// </summary>
        private static CoreGamePlayBase CreateSleepingCombat()
        {
            var coreObject = new GameObject("Combat");
            // The object is switched off before the component is added, so Unity does not call
            // Awake, Start or Update on the combat.
            coreObject.SetActive(false);
            CoreGamePlayBase core = coreObject.AddComponent<CoreGamePlayBase>();
            // Tests that need the combat register it here. The spawn and damage-spread tests then
            // read their results back from this same instance.
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(core);
            return core;
        }

        [Fact]
        public void ASpawnEffectPlacesTheEntityItsBalancingNamesAsOftenAsItsCountSays()
        {
            // "Spawn:test_crate" names the entity and its count of 2. Radius 3 is the area the
            // spawns are placed in.
            var spawn = new AttackEffectBalancingData
            {
                NameId = "pig_build_crate",
                Component = "SpawnEntity",
                Parameters = new Dictionary<string, float> { { "Spawn:test_crate", 2f }, { "Radius", 3f } },
                Triggers = new List<AttackEffectTriggers> { AttackEffectTriggers.StartUse }
            };
            // The list types set here are the ones the spawn reads during this test, each left
            // empty except the spawn effect and the crate.
            var balancing = new BalancingDataService();
            balancing.SetBalancingDataList(new List<AttackEffectBalancingData> { spawn });
            balancing.SetBalancingDataList(new List<GlobalBalancingData>());
            balancing.SetBalancingDataList(new List<PigBalancingData>());
            balancing.SetBalancingDataList(new List<LootBalancingData>());
            // Maps the spawned name test_crate to the asset id TestCrate, which the provider below
            // resolves.
            balancing.SetBalancingDataList(new List<ArenaPropBalancingData>
            {
                new ArenaPropBalancingData { NameId = "test_crate", AssetId = "TestCrate", Parameters = new Dictionary<string, string>() }
            });
            DIContainerBalancing.Balancing = balancing;

            // The crate's placeholder art: a prop with a collider.
            GameObject crateAsset = EngineHost.CreateAsset("TestCrate");
            crateAsset.AddComponent<BoxCollider>();
            crateAsset.AddComponent<ArenaProp>();
            GenericAssetProvider props = EngineHost.CreateAsset("AssetProviderArenaProps").AddComponent<GenericAssetProvider>();
            // The crate asset is served from memory by a provider found at the resource path
            // below.
            props.m_AssetInfos.Add(new EditorAssetInfo { NameId = "TestCrate", AssetLoadingType = LoadingType.FromMemory, AssetLink = crateAsset });
            EngineHost.AddResource("AssetProviders/AssetProviderArenaProps", props);
            // A new AssetManager is created after the providers are registered, so it resolves the
            // test assets rather than ones from an earlier test.
            DIContainer.SetAssetManager(new GameObject("ContentLoader").AddComponent<AssetManager>());

            CoreGamePlayBase core = CreateSleepingCombat();
            // The spawn reads the running combat's container, so one is set here with a forced
            // team power.
            core.m_persistentCombatContainer = new PersistentCombatContainer(new CombatStartSharedDataObject()) { ForcedTeamPower = 100 };

            PigCharacterController pig = new GameObject("Pig").AddComponent<PigCharacterController>();
            pig.PigCombatant = new PigCombatantData();
            var effect = new SpawnEntityAttackEffect();
            // The spawn is rolled by a loot service on the balancing above, which is not left behind.
            DIContainerLogic.LootService = null;
            try
            {
                effect.Init(0, pig, new CombatSkillBalancingData { NameId = "pig_build", Parameters = new Dictionary<string, string>() }, spawn, 1, null);
            }
            finally
            {
                // This runs even if Init throws, so no loot service built on this test's balancing
                // reaches another test.
                DIContainerLogic.LootService = null;
            }

            // The trigger reports success, and the combat's prop list then holds exactly the 2
            // spawned crates.
            Assert.True(effect.Trigger(AttackEffectTriggers.StartUse, new Dictionary<string, object>()));
            Assert.Equal(2, core.GetArenaPropList().Count);
            Assert.All(core.GetArenaPropList(), crate => Assert.Equal("test_crate", crate.BalancingData.NameId));
        }

        /// <summary>A battle without the HUD and curves its Start loads.</summary>
        private class QuietCombat : CoreGamePlayBase
        {
            /// <summary>
            /// Left empty, so when frames run on the active test object nothing from the base Start
            /// is loaded.
            /// </summary>
            public override void Start() { }
        }

        /// <summary>A pig spawn skill whose roll is given.</summary>
        private class GivenPigSpawn : PigSpawnBehaviour
        {
            /// <summary>
            /// Puts a single loot result with the given name in place of a rolled spawn list.
            /// </summary>
            public void Roll(string nameId) { m_entities = new List<LootDropResult> { new LootDropResult { NameId = nameId } }; }
        }

        [Fact]
        public void APigSpawnOfAPigWithoutSpawnHandlerFinishes()
        {
            var balancing = new BalancingDataService();
            balancing.SetBalancingDataList(new List<AttackEffectBalancingData>());
            balancing.SetBalancingDataList(new List<GlobalBalancingData>());
            balancing.SetBalancingDataList(new List<ArenaPropBalancingData>());
            balancing.SetBalancingDataList(new List<CombatSkillBalancingData>
            {
                new CombatSkillBalancingData { NameId = "pig_hit", TargetingBehaviour = "PigAttack", MovementBehaviour = "movement_pig", Effects = new List<string>(), Parameters = new Dictionary<string, string>() }
            });
            // The minion's active skill uses this movement entry, built from the PigMovement
            // template.
            balancing.SetBalancingDataList(new List<MovementBehaviourBalancingData> { new MovementBehaviourBalancingData { NameId = "movement_pig", BehaviourTemplate = "PigMovement" } });
            // CombatPigFactory builds the pig from this entry: art PigMinion, active skill pig_hit
            // and no passives or tags.
            balancing.SetBalancingDataList(new List<PigBalancingData>
            {
                new PigBalancingData { NameId = "pig_minion", CharacterAssetId = "PigMinion", ActiveSkill = "pig_hit", PassiveSkill = new List<string>(), Tags = new List<string>() }
            });
            DIContainerBalancing.Balancing = balancing;

            // The pig's base object and its placeholder art, neither with a spawn handler.
            GameObject pigBase = EngineHost.CreateAsset("Pig");
            pigBase.AddComponent<PigCharacterController>();
            pigBase.AddComponent<TagHandler>();
            GameObject pigArt = EngineHost.CreateAsset("PigMinion");
            pigArt.AddComponent<Animator>();
            pigArt.AddComponent<AssetController>();
            pigArt.AddComponent<CapsuleCollider>();
            GenericAssetProvider pigs = EngineHost.CreateAsset("AssetProviderPigs").AddComponent<GenericAssetProvider>();
            pigs.m_AssetInfos.Add(new EditorAssetInfo { NameId = "Pig", AssetLoadingType = LoadingType.FromMemory, AssetLink = pigBase });
            pigs.m_AssetInfos.Add(new EditorAssetInfo { NameId = "PigMinion", AssetLoadingType = LoadingType.FromMemory, AssetLink = pigArt });
            EngineHost.AddResource("AssetProviders/AssetProviderPigs", pigs);
            // An attack timer HUD element is served too, under the name AttackTimer.
            GameObject timer = EngineHost.CreateAsset("AttackTimer");
            timer.AddComponent<PigAttackTimerDisplay>();
            GenericAssetProvider hud = EngineHost.CreateAsset("AssetProviderHUDElements").AddComponent<GenericAssetProvider>();
            hud.m_AssetInfos.Add(new EditorAssetInfo { NameId = "AttackTimer", AssetLoadingType = LoadingType.FromMemory, AssetLink = timer });
            EngineHost.AddResource("AssetProviders/AssetProviderHUDElements", hud);
            DIContainer.SetAssetManager(new GameObject("ContentLoader").AddComponent<AssetManager>());

            // Unlike the sleeping combat, this one is active so it can run the skill's coroutine,
            // but its empty Start loads nothing.
            QuietCombat core = new GameObject("Combat").AddComponent<QuietCombat>();
            core.m_persistentCombatContainer = new PersistentCombatContainer(new CombatStartSharedDataObject()) { ForcedTeamPower = 100 };
            var participant = new CombatParticipantSharedDataObject { NameId = "pig_minion", PartType = ParticipantType.Pig, Level = 1 };
            // The caller pig is built from the pig_minion balancing above.
            PigCharacterController caller = CombatPigFactory.CreatePig(participant, 100, 1);
            var spawn = new GivenPigSpawn();
            // TargetType "Pig" aims the spawn at pigs. SkipRotation is present with an empty
            // value.
            spawn.Init(caller, new CombatSkillBalancingData
            {
                NameId = "pig_call",
                Effects = new List<string>(),
                Parameters = new Dictionary<string, string> { { "TargetType", "Pig" }, { "SkipRotation", "" } }
            });
            // Makes the spawn produce one pig_minion without using a loot service.
            spawn.Roll("pig_minion");

            // Without a spawn handler the pig is only moved into place; the skill still finishes.
            core.StartCoroutine(spawn.Execute(Vector3.zero, false, null));
            // Five frames of 0.1 s advance 0.5 s of game time while the coroutine runs.
            for (int frame = 0; frame < 5; frame++)
                EngineHost.RunFrame(0.1f);

            Assert.True(spawn.IsAttackFinished());
        }

        private static FlockerCharacterController CreateWalkingFlocker()
        {
            // Walking reads acceleration and deceleration curves from the combat's curve manager,
            // so a sleeping combat is given one.
            CoreGamePlayBase core = CreateSleepingCombat();
            CurveManager curves = core.gameObject.AddComponent<CurveManager>();
            // The private m_CurveList and m_curveManager fields are set by reflection. Renaming
            // either field makes GetField return null, and the test then fails at run time rather
            // than at compile time.
            typeof(CurveManager).GetField("m_CurveList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(curves, new List<CurveEntry>
            {
                new CurveEntry { ID = "pig_acceleration", Curve = AnimationCurve.Linear(0f, 0f, 1f, 1f) },
                new CurveEntry { ID = "pig_deceleration", Curve = AnimationCurve.Linear(0f, 1f, 1f, 0f) }
            });
            typeof(CoreGamePlayBase).GetField("m_curveManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(core, curves);
            FlockerCharacterController flocker = CreateMovingFlocker();
            GameObject asset = new GameObject("RedAsset");
            asset.AddComponent<Animator>();
            asset.AddComponent<AssetController>();
            asset.AddComponent<CapsuleCollider>();
            // The asset gives the flocker an Animator, an AssetController and a CapsuleCollider.
            flocker.SetAsset(asset, null);
            // Walks are only tried on a flocker marked moveable.
            flocker.IsMoveable = true;
            return flocker;
        }

        [Fact]
        public void AWalkStartedWhileOneRunsReplacesIt()
        {
            FlockerCharacterController flocker = CreateWalkingFlocker();

            // Each walk ends 2.5 s after its start; the second starts at 1 s and still walks at 3 s.
            flocker.Walk(Vector3.forward, 10f, 3f, 0.5f);
            // Ten frames of 0.1 s bring time to 1 s before the second walk starts.
            for (int frame = 0; frame < 10; frame++)
                EngineHost.RunFrame(0.1f);
            flocker.Walk(Vector3.forward, 10f, 3f, 0.5f);
            // Twenty more frames run to 3 s. This passes the first walk's end at 2.5 s, which must
            // not stop the second walk, due to end at 3.5 s.
            for (int frame = 0; frame < 20; frame++)
                EngineHost.RunFrame(0.1f);

            Assert.True(flocker.IsWalking);
        }

        [Fact]
        public void AWalkStoppedByAnObstacleDoesNotEndAWalkStartedAfterIt()
        {
            FlockerCharacterController flocker = CreateWalkingFlocker();
            // Sets the private m_Init flag by reflection. A rename of the field shows up only when
            // the test runs.
            typeof(BaseCharacterController).GetField("m_Init", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(flocker, true);
            // The wall is put on the ArenaBorders layer at z 2, in the flocker's forward path.
            GameObject wall = new GameObject("Wall") { layer = LayerMask.NameToLayer("ArenaBorders") };
            wall.AddComponent<BoxCollider>();
            wall.transform.position = new Vector3(0f, 0f, 2f);

            // The first walk hits the wall; the one back from it starts at 1 s and still walks at 3 s,
            // after the first one's end (2.5 s).
            flocker.Walk(Vector3.forward, 10f, 3f, 0.5f);
            for (int frame = 0; frame < 10; frame++)
                EngineHost.RunFrame(0.1f);
            // By 1 s the first walk has met the wall and stopped.
            Assert.False(flocker.IsWalking);
            // The walk back starts at 1 s and ends at 3.5 s. The first walk's end time of 2.5 s
            // passes while the walk back is still running.
            flocker.Walk(Vector3.back, 10f, 3f, 0.5f);
            for (int frame = 0; frame < 20; frame++)
                EngineHost.RunFrame(0.1f);

            Assert.True(flocker.IsWalking);
        }

        /// <summary>A flocker's combat data whose default skill has no balancing.</summary>
        private class CombatantWithoutDefaultSkill : FlockerCombatantData
        {
            public CombatantWithoutDefaultSkill(FlockerSharedGameData flocker)
            {
                // Only the shared data object is set, and no default skill balancing is supplied.
                DataObject = flocker;
            }
        }

        [Fact]
        public void AFlockerWithoutDefaultSkillBalancingGetsTheBasicAttackWithoutEffects()
        {
            var balancing = new BalancingDataService();
            // SetBalancingDataList returns the service, so calls can be chained. The only movement
            // entry is the default flocker movement.
            balancing.SetBalancingDataList(new List<MovementBehaviourBalancingData> { new MovementBehaviourBalancingData { NameId = "movement_flocker_default", BehaviourTemplate = "BaseMovement" } })
                .SetBalancingDataList(new List<GlobalBalancingData>());
            DIContainerBalancing.Balancing = balancing;
            // The inventory service and player are replaced for this test and put back in the
            // finally block, even when an assertion fails.
            IInventoryService previousInventory = DIContainerLogic.InventoryService;
            PlayerSharedGameData previousPlayer = DIContainer.Player;
            // The inventory comes from shared services built on the same balancing, with a seeded
            // random source and a fixed clock.
            DIContainerLogic.InventoryService = new SharedServices(balancing, new System.Random(1), ErrorLog.Create(out ErrorLog _), new FixedClock()).Inventory;
            DIContainer.Player = new PlayerSharedGameData();
            try
            {
                FlockerCharacterController flocker = new GameObject("Red").AddComponent<FlockerCharacterController>();
                GameObject asset = new GameObject("RedAsset");
                asset.AddComponent<AssetController>();
                flocker.SetAsset(asset, new GameObject("Timer").AddComponent<PigAttackTimerDisplay>().gameObject);

                // With no skill balancing, SetData must still give the flocker an attack
                // behaviour.
                flocker.SetData(new CombatantWithoutDefaultSkill(new FlockerSharedGameData(new FlockerBalancingData { NameId = "flocker_red" }, new FlockerSharedDataObject { NameId = "flocker_red" })), false);

                // That behaviour is the basic attack with an empty effect list.
                Assert.Empty(((BaseAttackBehaviour)flocker.AttackBehaviour).Effects);
            }
            finally
            {
                DIContainerLogic.InventoryService = previousInventory;
                DIContainer.Player = previousPlayer;
            }
        }

        /// <summary>
        /// Takes the hits a damage spread deals, in place of a real target's reaction.
        /// </summary>
        private class HitTarget : BaseCharacterController
        {
            /// <summary>
            /// Damages in the order GetHit received them.
            /// </summary>
            public readonly List<float> Hits = new List<float>();

            /// <summary>
            /// Records only the damage, dropping the attacker, hit point and flags.
            /// </summary>
            public override void GetHit(BaseCharacterController attacker, float damage, Vector3 hitPoint, bool ignoreDirection = false, bool isCritical = false, bool addCombo = true)
            {
                Hits.Add(damage);
            }
        }

        [Fact]
        public void ADamageSpreadDealsItsTotalInAsManyHitsAsIntervalsFit()
        {
            // The combat's combo meter counts each spread once.
            CoreGamePlayBase core = CreateSleepingCombat();
            // The spread reaches the combat's current flocker team and its combo meter, so both
            // are added to the sleeping combat.
            core.m_CurrentFlockerTeam = core.gameObject.AddComponent<FlockerTeam>();
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(core.gameObject.AddComponent<ComboMeter>());

            HitTarget target = new GameObject("Target").AddComponent<HitTarget>();
            target.PassiveCombatBehaviours = new Dictionary<string, TimedPassiveSkill>();
            // Supplies the passive skills and attack behaviour the target's hit handling expects
            // to exist.
            target.AttackBehaviour = CreateSkill(target, "target_basic");
            // Spreads 100 damage over 1 s in 0.25 s intervals. That fits 1 / 0.25 = 4 intervals,
            // so each hit deals 100 / 4 = 25.
            target.StartCoroutine(target.SpreadDamageOverTimeSpan(null, 100f, 1f, 0.25f));
            // Thirty frames of 0.1 s give 3 s, well past the 1 s span, so every hit has landed and
            // any extra hit would show.
            for (int frame = 0; frame < 30; frame++)
                EngineHost.RunFrame(0.1f);

            // Exactly four equal hits, adding up to the total of 100.
            Assert.Equal(new List<float> { 25f, 25f, 25f, 25f }, target.Hits);
        }
    }
}
