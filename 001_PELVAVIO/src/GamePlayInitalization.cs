using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Combat.CharacterBehaviour;
using Chimera.AssetManagement;
using PELVAVIO.Combat;

public class GamePlayInitalization : MonoBehaviour
{
  /// <summary>
  /// Digital representation of the player flockers.
  /// </summary>
  public FlockerTeam PlayerFlockerTeam;

  /// <summary>
  /// Digital representation of the opponent flockers.
  /// </summary>
  public FlockerTeam OpponentFlockerTeam;

  /// <summary>
  /// Transform in scene which contains all game pigs.
  /// </summary>
  public Transform PigRoot;

  /// <summary>
  /// Transform in scene which contains all arena props.
  /// </summary>
  public Transform ArenaPropRoot;

  /// <summary>
  /// Transform in scene which contains all effect zones.
  /// </summary>
  public Transform EffectZoneRoot;

  /// <summary>
  /// Transform in scene which contains all arena border pigs.
  /// </summary>
  public Transform ArenaBorderRoot;

  /// <summary>
  /// Reference to the underlying shooting helper, which should be visible when tapping into the screen.
  /// </summary>
  public GameObject ShootingHelper;

  /// <summary>
  /// Reference to the underlying shooting middle line, which should be visible in combat.
  /// </summary>
  public GameObject MiddleLine;

  /// <summary>
  /// Input manager of the game scene.
  /// </summary>
  public InputManager InputMgr;

  /// <summary>
  /// Camera controller which handles dollying during combat.
  /// </summary>
  public CombatCameraController CameraController;

  /// <summary>
  /// The minimum time which the system should wait between pigs moving in the execution turns in seconds.
  /// </summary>
  public float m_MinTimeForPigTurnExecutionInSec;

  /// <summary>
  /// The required space a player should keep to a dead safe zone before the area will be shrinked.
  /// </summary>
  public float m_RequiredPlayerSpace = 7f;

  /// <summary>
  /// The required space left at a safe zone border.
  /// </summary>
  public float m_RequiredBorderSpace = 2f;

  /// <summary>
  /// Name id to the handler script, which should be used for spawning parachute arena props.
  /// </summary>
  public string m_ParachuteAssetName = "ArenaProp_Parachute";

  /// <summary>
  /// Recursion level which should be used when caching all necessary visual effects.
  /// In example for a level of 2 only the conditional triggers of skills will be preloaded.
  /// </summary>
  [Space(5)]
  public int m_VFXCacheRecursionLevel = 2;

  /// <summary>
  /// The pig PvP respawn VFX which should be spawned when new pigs are spawned on the field in a new turn.
  /// </summary>
  public GameObject m_PvPPigRespawnVFX;

  /// <summary>
  /// Awake method of monobehaviour
  /// </summary>
  public void Awake()
  {
    // Registers this instance so other code can look it up through the registry; OnDestroy removes
    // it again.
    MonoBehaviourRegistry.Instance.AddMonoBehaviour<GamePlayInitalization>(this);
  }

  public void OnDestroy()
  {
    // The registry may already be gone during scene teardown, so removal is guarded.
    if (MonoBehaviourRegistry.Instance != null)
    {
      MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<GamePlayInitalization>();
    }
  }

  /// <summary>
  /// Setup this combat for PvE given the combat data object.
  /// </summary>
  /// <param name="combatContainer">The combat data object.</param>
  /// <param name="coopPartner">The combat coop partner.</param>
  public virtual IEnumerator SetupCombatPvE(PersistentCombatContainer combatContainer, FriendSharedGameData coopPartner)
  {
    // Preloading is only an optimisation; a failure here is logged and combat setup still
    // continues.
    try
    {
      this.CacheNecessaryVisualEffects(combatContainer.CombatStartSharedDataObject, coopPartner);
    }
    catch (System.Exception e)
    {
      DIContainer.Logger.Error("An exception occurred while preloading visual effects!", e);
    }

    CoreGamePlayPvE core = this.gameObject.AddComponent<CoreGamePlayPvE>();
    int overrideTeamPower = 0;
    ScoutTargetHotspotBalancingData balancing = null;
    // Missions without hotspot balancing get 0, which overwrites any earlier forced power on the
    // container.
    if (DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.TryGetBalancingData(combatContainer.CombatStartSharedDataObject.MissionBalancingId, out balancing))
    {
      overrideTeamPower = balancing.ForcedTeamPower;
    }
    combatContainer.ForcedTeamPower = overrideTeamPower;
    yield return StartCoroutine(core.SetupCombat(combatContainer, coopPartner, this));

    // Remove the opponent flocker team prefab
    GameObject.Destroy(OpponentFlockerTeam.gameObject);
  }

  /// <summary>
  /// Setup this combat for PvP given the combat data object.
  /// </summary>
  /// <param name="combatContainer">The combat data object.</param>
  /// <param name="coopPartner">The combat coop partner.</param>
  public virtual IEnumerator SetupCombatPvP(CombatStartSharedDataObject combatContainer, FriendSharedGameData coopPartner)
  {
    try
    {
      this.CacheNecessaryVisualEffects(combatContainer, coopPartner);
    }
    catch (System.Exception e)
    {
      DIContainer.Logger.Error("An exception occurred while preloading visual effects!", e);
    }

    CoreGamePlayPvP core = this.gameObject.AddComponent<CoreGamePlayPvP>();
    yield return StartCoroutine(core.SetupCombat(combatContainer, coopPartner, this));
  }

  #region Visual Effect Caching (to minimize the framerate drops during combat)

  /// <summary>
  /// Cache necessary visual effects for the given combat start information.
  /// </summary>
  /// <param name="combatStartData">The combat start data.</param>
  /// <param name="coopPartner">The combat coop partner.</param>
  public void CacheNecessaryVisualEffects(CombatStartSharedDataObject combatStartData, FriendSharedGameData coopPartner)
  {
    // Cache pig visual effects
    foreach (CombatParticipantSharedDataObject participant in combatStartData.Wave.Participants)
    {
      switch (participant.PartType)
      {
        case ParticipantType.Pig:
          this.CacheNecessaryVisualEffectsForPig(participant);
          break;
        case ParticipantType.Prop:
          this.CacheNecessaryVisualEffectsForProp(participant);
          break;
      }
    }

    // Cache player or opponent flocker visual effects
    foreach (int flockerUniqueId in combatStartData.FlockerUniqueIds)
    {
      // Both loops look flockers up in the local player's inventory, including the coop partner's
      // selected ids; ids not found there give null and are skipped.
      FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flockerUniqueId);
      this.CacheNecessaryVisualEffectsForFlocker(flocker);
    }

    // cache visual effects of the coop partner, if present
    if (coopPartner != null)
    {
      foreach (int flockerUniqueId in coopPartner.Data.SelectedFlockers)
      {
        FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flockerUniqueId);
        this.CacheNecessaryVisualEffectsForFlocker(flocker);
      }
    }
  }

  /// <summary>
  /// Cache necessary visual effects for the given participant.
  /// </summary>
  /// <param name="participant">The combat participant data.</param>
  private void CacheNecessaryVisualEffectsForPig(CombatParticipantSharedDataObject participant)
  {
    PigBalancingData pigBalancingData = DIContainerBalancing.PigBalancingDataProvider.GetBalancingData(participant.NameId);
    if (pigBalancingData == null)
    {
      return;
    }

    CombatSkillBalancingData combatSkillBalancingData = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(pigBalancingData.ActiveSkill);
    if (combatSkillBalancingData != null)
    {
      // cache vfx for all subsequent attack effects
      this.CacheNecessaryVisualEffectsForSkill(combatSkillBalancingData);
    }

    if (pigBalancingData.PassiveSkill == null)
    {
      return;
    }

    foreach (string passiveSkillId in pigBalancingData.PassiveSkill)
    {
      combatSkillBalancingData = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(passiveSkillId);
      if (combatSkillBalancingData != null)
      {
        // cache vfx for all subsequent attack effects
        this.CacheNecessaryVisualEffectsForSkill(combatSkillBalancingData);
      }
    }
  }

  /// <summary>
  /// Cache necessary visual effects for the given flocker.
  /// </summary>
  private void CacheNecessaryVisualEffectsForFlocker(FlockerSharedGameData flocker)
  {
    if (flocker == null)
    {
      return;
    }

    CombatSkillBalancingData combatSkillBalancingData = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(flocker.BalancingData.CombatSkill);
    if (combatSkillBalancingData != null)
    {
      this.CacheNecessaryVisualEffectsForSkill(combatSkillBalancingData);
    }

    combatSkillBalancingData = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(flocker.BalancingData.CombatLeaderSkill);
    if (combatSkillBalancingData != null)
    {
      this.CacheNecessaryVisualEffectsForSkill(combatSkillBalancingData);
    }
  }

  /// <summary>
  /// Cache necessary visual effects for the given participant.
  /// </summary>
  /// <param name="skill">The combat skill data.</param>
  private void CacheNecessaryVisualEffectsForSkill(CombatSkillBalancingData skill, int recursion = 0)
  {
    // Depth counts skill-to-skill and prop-to-skill hops; with the default level of 2 at most
    // three levels are visited, which also stops cycles between skills.
    if (recursion > this.m_VFXCacheRecursionLevel)
    {
      return;
    }

    // A skill without its own effect id is skipped entirely, including the effects it lists.
    if (string.IsNullOrEmpty(skill.VisualEffectAssetId))
    {
      return;
    }

    // cache all previously found visual effect ids
    this.CacheVisualEffect(skill.VisualEffectAssetId);

    // look for hype visual effects which should be cached as well
    foreach (string effectId in skill.Effects)
    {
      AttackEffectBalancingData attackEffectBalancingData = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(effectId);
      if (attackEffectBalancingData == null)
      {
        continue;
      }

      // cache all skills by a passive skill attack effect
      if (attackEffectBalancingData.Component.Contains("PassiveSkill"))
      {
        this.CachePassiveSkillAttackEffectVFX(skill, attackEffectBalancingData, recursion);
      }
      // cache all props by a arena prop spawn attack effect
      else if (attackEffectBalancingData.Component.Contains("SpawnArenaProp"))
      {
        this.CacheSpawnArenaPropAttackEffectVFX(skill, attackEffectBalancingData, recursion);
      }
    }
  }

  /// <summary>
  /// Cache visual effects of PassiveSkill attack effects.
  /// </summary>
  /// <param name="skillBalancing">The combat skill balancing information.</param>
  /// <param name="effectBalancing">The attack effect balancing information.</param>
  private void CachePassiveSkillAttackEffectVFX(
    CombatSkillBalancingData skillBalancing,
    AttackEffectBalancingData effectBalancing,
    int recursion)
  {
    // instantiate matching attack effect
    AddPassiveSkillAttackEffect attackEffect = Activator.CreateInstance(Type.GetType(
      "PELVAVIO.Combat.CharacterBehaviour." + effectBalancing.Component + "AttackEffect", true)) as AddPassiveSkillAttackEffect;

    if (attackEffect == null)
    {
      return;
    }

    // pre-init attack effect to give it the necessary references
    attackEffect.Init(0, null, skillBalancing, effectBalancing, 0, null);

    // cache all skill visual effects
    List<string> skillNames = attackEffect.GetSkillNames();
    if (skillNames != null &&
        skillNames.Count > 0)
    {
      CombatSkillBalancingData skill;
      foreach (string skillName in skillNames)
      {
        skill = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(skillName);
        if (skill != null)
        {
          this.CacheNecessaryVisualEffectsForSkill(skill, recursion + 1);
        }
      }
    }
  }

  /// <summary>
  /// Cache visual effects of SpawnArenaProp attack effects.
  /// </summary>
  /// <param name="skillBalancing">The combat skill balancing information.</param>
  /// <param name="effectBalancing">The attack effect balancing information.</param>
  private void CacheSpawnArenaPropAttackEffectVFX(
    CombatSkillBalancingData skillBalancing,
    AttackEffectBalancingData effectBalancing,
    int recursion)
  {
    // instantiate matching attack effect
    SpawnArenaPropAttackEffect attackEffect = Activator.CreateInstance(Type.GetType(
      "PELVAVIO.Combat.CharacterBehaviour." + effectBalancing.Component + "AttackEffect", true)) as SpawnArenaPropAttackEffect;

    if (attackEffect == null)
    {
      return;
    }

    // pre-init attack effect to give it the necessary references
    attackEffect.Init(0, null, skillBalancing, effectBalancing, 0, null);

    // cache all prop visual effects
    List<string> propNames = attackEffect.GetPropNames();
    if (propNames != null &&
        propNames.Count > 0)
    {
      CombatParticipantSharedDataObject participant;
      ArenaPropBalancingData prop;
      foreach (string propName in propNames)
      {
        prop = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(propName);
        if (prop != null)
        {
          // A temporary participant is built because prop caching is keyed by participant name id
          // and type.
          participant = new CombatParticipantSharedDataObject();
          participant.NameId = prop.NameId;
          participant.PartType = ParticipantType.Prop;
          this.CacheNecessaryVisualEffectsForProp(participant, recursion + 1);
        }
      }
    }
  }

  /// <summary>
  /// Cache necessary visual effects of props.
  /// </summary>
  /// <param name="participant">The combat participant of type prop.</param>
  private void CacheNecessaryVisualEffectsForProp(CombatParticipantSharedDataObject participant, int recursion = 0)
  {
    if (recursion > this.m_VFXCacheRecursionLevel)
    {
      return;
    }

    // get related prop balancing
    ArenaPropBalancingData propBalancingData = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(participant.NameId);
    if (propBalancingData == null ||
        string.IsNullOrEmpty(propBalancingData.AssetId))
    {
      return;
    }

    // get related prop prefab
    GenericAssetProvider provider = DIContainer.GetAssetProvider("AssetProviderArenaProps");
    GameObject propPrefab = provider.GetObject(propBalancingData.AssetId) as GameObject;
    if (propPrefab == null)
    {
      return;
    }

    // cache all prop visual effects which might be triggered over time
    ArenaPropVFXHandler handler = propPrefab.GetComponent<ArenaPropVFXHandler>();
    if (handler == null)
    {
      return;
    }

    // Each effect is checked on its field but fetched through its getter.
    if (handler.ReceiveHitEffect != null)
    {
      this.CacheVisualEffect(handler.GetReceiveHitEffect());
    }

    if (handler.DealHitEffect != null)
    {
      this.CacheVisualEffect(handler.GetDealHitEffect());
    }

    if (handler.TurnEffect != null)
    {
      this.CacheVisualEffect(handler.GetTurnEndEffect());
    }

    if (handler.DeathEffect != null)
    {
      this.CacheVisualEffect(handler.GetDeathEffect());
    }

    // use skill id parameter for deeper recursive calls to other necessary vfx
    string skillId;
    // A prop may name a skill in its parameters; that skill's effects are cached one level deeper.
    if (propBalancingData.Parameters.TryGetValue("SkillName", out skillId) &&
        !string.IsNullOrEmpty(skillId))
    {
      CombatSkillBalancingData combatSkillBalancingData = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(skillId);
      if (combatSkillBalancingData != null)
      {
        // cache vfx for all subsequent attack effects
        this.CacheNecessaryVisualEffectsForSkill(combatSkillBalancingData, recursion + 1);
      }
    }
  }

  /// <summary>
  /// Cache visual effect with the given id.
  /// </summary>
  private void CacheVisualEffect(string effectId)
  {
    VisualEffectReferenceData referenceData;
    // Unknown effect ids are ignored.
    if (!VisualEffectSettingAccessor.TryGetData(effectId, out referenceData))
    {
      return;
    }

    System.Collections.Generic.List<VisualEffectDataBase> list = referenceData.GetFullList();
    for (int i = 0; i < list.Count; i++)
    {
      if (list[i] is VisualEffectDataSpawn)
      {
        var effectData = list[i] as VisualEffectDataSpawn;

        var gap = DIContainer.GetAssetProvider(effectData.m_SpawnEffectAssetProvider);
        if (gap == null)
        {
          continue;
        }

        // The fetched object is discarded; the call is made only so the provider loads it ahead of
        // combat.
        gap.GetObject(effectData.m_SpawnEffect);

      }
      else if (list[i] is VisualEffectDataAudio)
      {
        var effectData = list[i] as VisualEffectDataAudio;

        if (effectData.m_AudioAsset == null)
        {
          continue;
        }

        var gap = DIContainer.GetAssetProvider("AssetProviderAudio");
        if (gap == null)
        {
          continue;
        }
        // Audio is fetched by the clip's asset name from the audio provider.
        gap.GetObject(effectData.m_AudioAsset.name);
      }
    }
  }
  #endregion
}
