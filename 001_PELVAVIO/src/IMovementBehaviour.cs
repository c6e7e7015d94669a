/*
 * Contract for a character's movement in combat, extending the reflect and stop events of
 * IMovementInformer. It is set up through Init with a character and movement balancing, advanced
 * by Move and Push with a delta time, and exposes push state, string-keyed deceleration modifiers
 * and turn-end checks.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public interface IMovementBehaviour : IMovementInformer
{
    string BehaviourTypeName { get; }
    MovementBehaviourBalancingData BehaviourBalancing { get; set; }
    float MaxActiveSpeed { get; }
    BaseCharacterController CharacterController { get; set; }

    void UpdateCharacterSpeed();

    void Init(BaseCharacterController character, MovementBehaviourBalancingData behaviourBalancing);
    void PrepareMovement();
    void FinishMovement();
    bool IsMovementFinished();
    void TurnEnd();
    bool HasDefaultMovement { get; }

    // Push handling
    Vector3 ActiveSpeed { get; set; }
    Vector3 PushSpeed { get; set; }
    bool IgnorePush { get; set; }
    bool IsPushRunning { get; }
    /// <summary>
    /// Redeclares the informer's CurrentSpeed, so one implementation satisfies both interfaces.
    /// </summary>
    Vector3 CurrentSpeed { get; }
    float PushHeightMin { get; set; }
    float PushHeightMax { get; set; }
    float MaxPushFlightDuration { get; }
    string PushFlightCurve { get; }
    float CollisionSpeedReduction { get; set; }

    bool AdditionalTurnEndConditions();
    bool IsSlowMotionValid { get; }


    void Move(float deltaTime);
    void Push(float deltaTime);

    void ReflectIfNeeded(RaycastHitInfo hitInfo);
    float MinimumStartSpeed { get; }
    void AddDecelerationModifier(string key, float modifier);
    void RemoveDecelerationModifier(string key);
}
