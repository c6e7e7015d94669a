/*
 * Reaction strategy for a character: Init binds the strategy data and character, and Execute takes
 * a trigger and a string value.
 */
using UnityEngine;

using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public interface IReactionStrategy
    {
        ReactionStrategy StrategyData { get; }

        ReactionStrategyType StrategyType { get; }

        void Init(ReactionStrategy strategy, BaseCharacterController character);
        
        void Execute(ReactionStrategyTrigger trigger, string value);
    }
}
