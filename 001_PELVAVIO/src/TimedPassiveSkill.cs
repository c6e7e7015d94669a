/*
 * Wraps a combat behaviour as a passive skill with a turn-based lifetime and gating rules read
 * from the skill's balancing parameters. Both constructors parse the execution probability, the
 * execution limit with its reset triggers, and the extension limit. CanExecute combines the
 * execution cap, the team constraint, the trigger match, the turn counter, a finished attack and a
 * random roll. UpdateDuration counts down on matching triggers and reports expiry, and
 * IncreaseRemainingDuration extends the duration within the cap while shifting duration effects to
 * match. CreateCopy builds a fresh behaviour of the same type carrying the same settings and
 * execution state.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Combat.CharacterBehaviour;
using Shared = PELVAVIO.Shared.vLatest.BalancingData;

public class TimedPassiveSkill
{
    /// <summary>
    /// This is the permanent form. The empty countdown list and m_isPermanent together stop
    /// UpdateDuration from ever counting down.
    /// </summary>
    public TimedPassiveSkill(ICombatBehaviour combatBehaviour, BaseCharacterController originator, bool constrain)
    {
        CombatBehaviour = combatBehaviour;
        RemainingDuration = 0;
        // CombatBehaviour must be assigned before this and the parse below, because each reads its
        // SkillBalancing.Parameters.
        m_extensionLimit = ParseExtensionLimit();
        Originator = originator;
        m_isConstrained = constrain;
        m_countdownTriggers = new List<Shared.BehaviourTriggers>();
        m_isPermanent = true;

        m_executionProbability = ParseExecutionProbability();
        ParseAndSetExecutionLimit();
    }

    public TimedPassiveSkill(ICombatBehaviour combatBehaviour, BaseCharacterController originator, bool constrain, int duration, List<Shared.BehaviourTriggers> countdownTriggers)
    {
        CombatBehaviour = combatBehaviour;
        Duration = duration;
        RemainingDuration = Duration;
        m_extensionLimit = ParseExtensionLimit();
        Originator = originator;
        m_isConstrained = constrain;
        m_countdownTriggers = GetTriggers(countdownTriggers);
        // Only a negative duration makes the skill permanent. A duration of zero is not permanent,
        // so the first matching countdown trigger takes it to -1 and reports expiry.
        m_isPermanent = RemainingDuration < 0;

        m_executionProbability = ParseExecutionProbability();
        ParseAndSetExecutionLimit();
    }

    public ICombatBehaviour CombatBehaviour { get; private set; }
    public int Duration { get; private set; }
    public int RemainingDuration { get; private set; }
    public BaseCharacterController Originator { get; private set; }

    private bool m_isConstrained;
    private List<Shared.BehaviourTriggers> m_countdownTriggers;
    private bool m_isPermanent;

    /// <summary>
    /// Each input trigger becomes one or two triggers, with order and duplicates kept. For example,
    /// [FLOCKER_FOCUSED, X] becomes [MAIN, OPPONENT, X].
    /// </summary>
    private List<Shared.BehaviourTriggers> GetTriggers(List<Shared.BehaviourTriggers> baseTriggers)
    {
        // extend flocker focused triggers to main and opponent triggers
        var triggers = new List<Shared.BehaviourTriggers>();
        foreach (var trigger in baseTriggers)
        {
            switch (trigger)
            {
                // main + opponent
                case Shared.BehaviourTriggers.FLOCKER_FOCUSED:
                    triggers.Add(Shared.BehaviourTriggers.MAIN);
                    triggers.Add(Shared.BehaviourTriggers.OPPONENT);
                    break;

                // main + opponent turn
                case Shared.BehaviourTriggers.FLOCKER_TURN:
                    triggers.Add(Shared.BehaviourTriggers.BeginningOfTurn);
                    triggers.Add(Shared.BehaviourTriggers.EnemyTurnStart);
                    break;

                default:
                    triggers.Add(trigger);
                    break;
            }
        }

        return triggers;
    }

    public TimedPassiveSkill CreateCopy()
    {
        ICombatBehaviour combatBehaviour = null;
        // The type name is built from the namespace, the balancing TargetingBehaviour and
        // "Behaviour", and matched case-insensitively. Because throwOnError is true, an unknown
        // name throws. For example, "Foo" resolves to
        // PELVAVIO.Combat.CharacterBehaviour.FooBehaviour.
        var type = Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + CombatBehaviour.SkillBalancing.TargetingBehaviour + "Behaviour", true, true);
        combatBehaviour = Activator.CreateInstance(type) as ICombatBehaviour;
        combatBehaviour.Init(CombatBehaviour.CharacterController, CombatBehaviour.SkillBalancing);

        // The copy starts again at the full Duration, not at this instance's remaining count.
        // Running GetTriggers over the already expanded list leaves it unchanged.
        var copy = new TimedPassiveSkill(combatBehaviour, Originator, m_isConstrained, Duration, m_countdownTriggers);
        // This replaces the limit the copy parsed with this instance's limit, reset triggers and
        // current count, so executions already used carry over.
        copy.SetExecutionLimit(m_executionLimit, m_resetTriggers, m_executionCount);

        return copy;
    }

    public bool CanTrigger(Shared.BehaviourTriggers trigger, Dictionary<string, object> parameters)
    {
        if (CombatBehaviour == null)
            return false;

        if (!CombatBehaviour.SkillBalancing.Triggers.Contains(trigger))
            return false;

        // A positive turn counter on the behaviour blocks the trigger. TryGetSkillParameter and
        // HasSkillParameter apply the same rule.
        if (CombatBehaviour.TurnCounter > 0)
            return false;

        if (trigger == Shared.BehaviourTriggers.SpectatorCollision && !CanTriggerForSpectator(parameters))
            return false;

        return true;
    }

    /// <summary>
    /// Rejects only when both sides name a type and the names differ, compared in lower case. A
    /// missing SpectatorType parameter, a missing "spectator" entry, or an entry that is not a
    /// Spectator all allow the trigger.
    /// </summary>
    private bool CanTriggerForSpectator(Dictionary<string, object> parameters)
    {
        if (!CombatBehaviour.SkillBalancing.Parameters.ContainsKey("SpectatorType"))
            return true;

        if (!parameters.ContainsKey("spectator"))
            return true;

        var expected = parameters["spectator"] as Spectator;
        if (expected == null)
            return true;

        var triggerType = CombatBehaviour.SkillBalancing.Parameters["SpectatorType"].ToLower();
        var spectatorType = expected.Type.ToString().ToLower();
        return triggerType.Equals(spectatorType);
    }

    public bool UpdateDuration(Shared.BehaviourTriggers trigger)
    {
        // Only countdown triggers tick the duration. The method returns true once it reaches zero
        // or below, which means the skill has expired.
        if (m_isPermanent || !m_countdownTriggers.Contains(trigger))
            return false;

        --RemainingDuration;
        if (RemainingDuration <= 0)
            return true;

        return false;
    }

    public bool HasDefenseModifyingEffects(BaseCharacterController attacker, bool isCritical, AttackDirectionType direction)
    {
        if (CombatBehaviour == null || CombatBehaviour.Effects == null)
            return false;

        var dmgMod = 1f;
        // Each effect receives the running modifier, starting at 1, and returns the next value.
        // The skill counts as defence-modifying only when the final value is not exactly 1.
        foreach (var effect in CombatBehaviour.Effects)
            dmgMod = effect.GetDefensiveDamageModifier(dmgMod, attacker, isCritical, direction);

        return dmgMod != 1f;
    }

    #region Execution limit
    private float ParseExecutionProbability()
    {
        if (CombatBehaviour == null)
            return 0f;

        string executionProbabilityString;
        float executionProbabilityValue;
        // Balancing gives a percentage. A missing or unparsable value means 100, so "25" yields
        // 0.25 and the default yields 1, which always passes the roll in CanExecute.
        if (!CombatBehaviour.SkillBalancing.Parameters.TryGetValue("ExecutionProbability", out executionProbabilityString) || !float.TryParse(executionProbabilityString, out executionProbabilityValue))
            executionProbabilityValue = 100f;

        return executionProbabilityValue / 100f;
    }

    public float GetExecutionProbability()
    {
        return m_executionProbability;
    }

    private void ParseAndSetExecutionLimit()
    {
        string executionLimitString;
        int executionLimitValue;
        // A missing or non-integer limit becomes 0, which CanExecute and TryToResetExecutionCount
        // treat as no limit.
        if (!CombatBehaviour.SkillBalancing.Parameters.TryGetValue("ExecutionLimit", out executionLimitString) || !int.TryParse(executionLimitString, out executionLimitValue))
            executionLimitValue = 0;

        string executionLimitResetString;
        List<Shared.BehaviourTriggers> resetTriggers = null;
        if (CombatBehaviour.SkillBalancing.Parameters.TryGetValue("ExecutionLimitReset", out executionLimitResetString))
        {
            resetTriggers = new List<Shared.BehaviourTriggers>();
            // Reset trigger names are joined with '&' and parsed without ignoring case. Names that
            // fail to parse are logged and skipped.
            var resetTriggerStrings = executionLimitResetString.Split('&');
            foreach (var resetTriggerString in resetTriggerStrings)
            {
                try
                {
                    var resetTrigger = (Shared.BehaviourTriggers)Enum.Parse(typeof(Shared.BehaviourTriggers), resetTriggerString);
                    resetTriggers.Add(resetTrigger);
                }
                catch (Exception ex)
                {
                    DIContainer.Logger.Error("Unable to cast trigger '" + resetTriggerString + "' to BehaviourTriggers enum; ignoring it.", ex);
                }
            }
        }            

        // Set default trigger if none is given or none of the ones that were given are valid; None
        // is fired by no combat event, so the count then holds until the combat is over
        if (resetTriggers == null || resetTriggers.Count <= 0)
            resetTriggers = new List<Shared.BehaviourTriggers>() { Shared.BehaviourTriggers.None };

        SetExecutionLimit(executionLimitValue, resetTriggers);
    }

    public void SetExecutionLimit(int limit, List<Shared.BehaviourTriggers> resetTriggers, int count = 0)
    {
        m_executionLimit = limit;
        m_executionCount = count;

        // Reset triggers go through the same flocker expansion as countdown triggers.
        m_resetTriggers = GetTriggers(resetTriggers);
    }

    public void IncreaseExecutionCount(int amount)
    {
        m_executionCount += amount;
    }

    public void TryToResetExecutionCount(Shared.BehaviourTriggers trigger)
    {
        // A skill with no limit never resets its count. A limited skill resets to zero when one of
        // its reset triggers arrives.
        if (m_executionLimit <= 0 || !m_resetTriggers.Contains(trigger))
            return;

        m_executionCount = 0;
    }
    #endregion

    #region Extension limit
    private int ParseExtensionLimit()
    {
        if (CombatBehaviour == null)
            return 0;

        string extensionLimitString;
        int extensionLimitValue;
        if (!CombatBehaviour.SkillBalancing.Parameters.TryGetValue("ExtensionLimit", out extensionLimitString) || !int.TryParse(extensionLimitString, out extensionLimitValue))
            extensionLimitValue = 0;
        return extensionLimitValue;
    }

    public int GetExtensionLimit()
    {
        return m_extensionLimit;
    }
    #endregion

    public bool CanExecute(Shared.BehaviourTriggers trigger, FlockerTeam currentTeam, Dictionary<string, object> parameters)
    {
        // With a limit of 2 and two recorded executions, this returns false until a reset. The
        // count only rises through IncreaseExecutionCount.
        if (m_executionLimit > 0 && m_executionCount >= m_executionLimit)
            return false;

        // The checks short-circuit, so the random roll is drawn only after every other condition
        // has passed.
        return CanExecuteForTeam(currentTeam) && CanTrigger(trigger, parameters) && CombatBehaviour.IsAttackFinished() && UnityEngine.Random.Range(0f, 1f) <= m_executionProbability;
    }

    public bool CanExecuteForTeam(FlockerTeam team)
    {
        // Unconstrained skills, a missing team or originator, and originators that are not
        // flockers all pass. In every other case the skill runs only for the team that holds its
        // originator.
        if (!m_isConstrained || team == null || Originator == null || !(Originator is FlockerCharacterController))
            return true;

        return IsConstrained(team);
    }

    public bool IsConstrained(FlockerTeam team)
    {
        // The same exempt cases return false here, so true means a constrained flocker skill whose
        // originator is in the given team.
        if (!m_isConstrained || team == null || Originator == null || !(Originator is FlockerCharacterController))
            return false;

        return team.Contains(Originator);
    }

    public FlockerTeam GetOriginatingTeam(CoreGamePlayBase core)
    {
        if (core == null || Originator == null || !(Originator is FlockerCharacterController))
            return null;

        return core.GetTeamForFlocker(Originator as FlockerCharacterController);
    }

    public bool TryGetSkillParameter(string name, out string value, FlockerTeam owner)
    {
        value = string.Empty;
        // The same turn counter and team gates as CanTrigger and CanExecute hide every parameter,
        // and value stays empty on those early returns.
        if (CombatBehaviour.TurnCounter > 0 || !CanExecuteForTeam(owner))
            return false;
        return CombatBehaviour.SkillBalancing.Parameters.TryGetValue(name, out value);
    }

    public bool HasSkillParameter(string name, FlockerTeam owner)
    {
        return CombatBehaviour.TurnCounter <= 0 && CanExecuteForTeam(owner) && CombatBehaviour.SkillBalancing.Parameters.ContainsKey(name);
    }

    /// <summary>
    /// Capped so that RemainingDuration never goes past m_extensionLimit, when one is set (0 means
    /// no limit, as for the execution limit). If it is already above the cap the amount is
    /// negative and the duration shrinks, for example remaining 5 with limit 3 adds -2.
    /// </summary>
    public void IncreaseRemainingDuration(int increase)
    {
        var increaseAmount = increase;
        if (m_extensionLimit > 0 && RemainingDuration + increase > m_extensionLimit)
            increaseAmount = m_extensionLimit - RemainingDuration;

        RemainingDuration += increaseAmount;

        // Each duration effect receives the negated amount, so extending by 2 calls
        // IncreaseRemoveCount(-2).
        foreach (var effect in CombatBehaviour.Effects)
        {
            var durationEffect = effect as DurationAttackEffect;
            if (durationEffect == null)
                continue;

            durationEffect.IncreaseRemoveCount(-increaseAmount);
        }
    }

    #region Execution limit parsing
    /// <summary>
    /// This starting value is replaced by the parsed value in both constructors.
    /// </summary>
    private float m_executionProbability = 1f;
    private int m_executionLimit;
    private int m_executionCount;
    private List<Shared.BehaviourTriggers> m_resetTriggers;
    #endregion

    #region Extension limit parsing
    /// <summary>
    /// Replaced in both constructors by the parsed value, which defaults to 0: no limit.
    /// </summary>
    private int m_extensionLimit = int.MaxValue;
    #endregion
}
