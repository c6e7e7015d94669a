/*
 * Contract for a character's attack behaviour in combat. Init binds it to a character controller
 * and skill balancing, and Execute runs the attack as a coroutine. Health changes are collected
 * per hit character or arena prop through the CollectHealthChange overloads. OnStateReached
 * reports state changes, and front and back damage modifiers are adjusted through add, remove and
 * reset calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public interface ICombatBehaviour
{
    /// <summary>
    /// Handlers receive a behaviour and the state it reached.
    /// </summary>
    event Action<ICombatBehaviour, CombatBehaviourState> OnStateReached;

    string Guid { get; }
    string BehaviourTypeName { get; }

    float FrontDamageEffectModifier { get; set; }
    float BackDamageEffectModifier { get; set; }
    float FactorSpeedAmount { get; set; }
    CombatSkillBalancingData SkillBalancing { get; }

    BaseCharacterController CharacterController { get; set; }
    int MaxTurnCounter { get; }
    int TurnCounter { get; set; }
    List<IAttackEffect> Effects { get; set; }
    
    bool FirstVFXImpact { get; set; }
    bool FirstVFXKnockOut { get; set; }
    bool FirstVFXCollision { get; set; }

    /// <summary>
    /// Fills the caller's list through ref and hands back the ray hit through out.
    /// </summary>
    void GetCollisionPoints(float range, ref List<ShootingHUDCollisionInformationElement> list, out RaycastHit hitInfo);
    void UpdateCollision(RaycastHitInfo hitInfo);
    ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing);
    bool CheckIfCriticalAttack(Vector3 hitVector3, BaseCharacterController other);

    /// <summary>
    /// The overloads differ only in target kind: a character controller or an arena prop.
    /// </summary>
    float GetEstimatedDealtDamage(float damage, Vector3 hitVector, BaseCharacterController other);
    float GetEstimatedDealtDamage(float damage, Vector3 hitVector, ArenaProp other);

    bool HasDescription();
    bool IsAttackFinished();


    //get's called by the movement behaviour when end of attack is detected
    //@moved - indicades if the character has moved from our last detected position and clipping checks be done again  default=true
    //@callBase - Should the base methods be called or not - default=true
    void CleanUpAttackState(bool moved = true, bool callBase = true);
    void CollectHealthChange(BaseCharacterController hittedCharacter, Vector3 hitPosition);
    void CollectHealthChange(ArenaProp prop, Vector3 targetPos);
    void DisableHealthChange();
    void UpdateHealthChanges();
    void AddDamageEffectModifiers(float front, float back);
    void RemoveDamageEffectModifiers(float front, float back);
    void ResetDamageEffectModifiers();
    void AddSkillEffects(CombatSkillBalancingData skill);
    void UpdateTurnCounter();

    /// <summary>
    /// Nothing runs until the caller iterates the returned enumerator, for example through
    /// StartCoroutine.
    /// </summary>
    IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters);

    float ShootingMaxRange { get; }
    float ShootingMinRange { get; }
    Dictionary<string, object> GetVFXParameters();
    void KnockBack(BaseCharacterController other, bool critical);
    float GetPushMagnitude(BaseCharacterController other);

    /// <summary>
    /// Add and remove take the game object itself, so undoing an ignore needs the same instance.
    /// </summary>
    void AddIgnore(GameObject obj);
    void RemoveIgnore(GameObject obj);

    void Abort();

    List<BaseCharacterController> GetActiveCharacters();

}
