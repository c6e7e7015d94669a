/*
 * Holds a reaction strategy as three kind-and-text pairs (start trigger, stop trigger, strategy
 * type), serialized with protobuf-net; the properties only get and set their fields.
 */
using System;

namespace PELVAVIO.Shared.vLatest.Generic
{
    /// <summary>
    /// ProtoContract makes protobuf-net serialize the tagged members below by number, not by name.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ReactionStrategy
    {
        ReactionStrategyTrigger startTrigger;
        /// <summary>
        /// Tags 1 to 6 are wire field numbers; renumbering or reusing one would misread data
        /// written earlier.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public ReactionStrategyTrigger StartTrigger
        {
            get { return startTrigger; }
            set { startTrigger = value; }
        }
        string startTriggerValue;
        [ProtoBuf.ProtoMember(2)]
        public string StartTriggerValue
        {
            get { return startTriggerValue; }
            set { startTriggerValue = value; }
        }
        ReactionStrategyTrigger stopTrigger;
        [ProtoBuf.ProtoMember(3)]
        public ReactionStrategyTrigger StopTrigger
        {
            get { return stopTrigger; }
            set { stopTrigger = value; }
        }
        string stopTriggerValue;
        [ProtoBuf.ProtoMember(4)]
        public string StopTriggerValue
        {
            get { return stopTriggerValue; }
            set { stopTriggerValue = value; }
        }
        ReactionStrategyType strategyType;
        [ProtoBuf.ProtoMember(5)]
        public ReactionStrategyType Type
        {
            get { return strategyType; }
            set { strategyType = value; }
        }
        /// <summary>
        /// Like the trigger values, this is a plain string that may be null; nothing here parses or
        /// checks it.
        /// </summary>
        string strategyValue;
        [ProtoBuf.ProtoMember(6)]
        public string Value
        {
            get { return strategyValue; }
            set { strategyValue = value; }
        }
    }
}
