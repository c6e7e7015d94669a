/*
 * Parses ReactionStrategy objects from text. Records are separated by ';' with line breaks
 * removed, and each record has four comma fields: start trigger, stop trigger, strategy type and a
 * string value. A trigger field may carry a value after ':', which is split off into the matching
 * trigger-value property. Short or empty records are skipped, while unknown enum names throw.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    public class ReactionStrategySerializerHelper
    {
        public static List<ReactionStrategy> DeserializeReactionStrategiesFromString(string serialized)
        {
            List<ReactionStrategy> deserializedStrategies = new List<ReactionStrategy>();
            serialized = serialized.Replace("\r", "").Replace("\n", "");

            string[] subEntries = serialized.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < subEntries.Length; index++)
            {
                string subEntry = subEntries[index];
                ReactionStrategy strategy = DeserializeSingleReactionStrategyFromString(subEntry);
                if (strategy == null)
                    continue;

                deserializedStrategies.Add(strategy);
            }
            return deserializedStrategies;
        }

        public static ReactionStrategy DeserializeSingleReactionStrategyFromString(string serialized)
        {
            if (string.IsNullOrEmpty(serialized) == true)
                return null;

            ReactionStrategy strategy = new ReactionStrategy();
            string[] args = serialized.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length < 4)
                return null;

            string triggerValue = string.Empty;
            // triggerValue is reused for both triggers and each call overwrites it, so it must be
            // copied to StartTriggerValue before the stop trigger is parsed.
            strategy.StartTrigger = GetReactionStrategyTriggerFromString(args[0].Trim(), out triggerValue);
            strategy.StartTriggerValue = triggerValue;

            strategy.StopTrigger = GetReactionStrategyTriggerFromString(args[1].Trim(), out triggerValue);
            strategy.StopTriggerValue = triggerValue;

            strategy.Type = (ReactionStrategyType)Enum.Parse(typeof(ReactionStrategyType), args[2].Trim(), true);
            strategy.Value = args[3].Trim();

            return strategy;
        }

        /// <summary>
        /// Splits on ':' while dropping empty parts: "X:5" gives trigger X and value "5", and "X"
        /// gives an empty value. Parts after the second are ignored. A field of only spaces or
        /// colons leaves no parts, so indexing args[0] throws.
        /// </summary>
        private static ReactionStrategyTrigger GetReactionStrategyTriggerFromString(string serialized, out string value)
        {
            string[] args = serialized.Trim().Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length > 1)
                value = args[1].Trim();
            else
                value = string.Empty;

            return (ReactionStrategyTrigger)Enum.Parse(typeof(ReactionStrategyTrigger), args[0].Trim(), true);
        }
    }
}
