/*
 * Protobuf-net contract for a tutorial step template: its step type, two flags, an int width and a
 * list of parameter names.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.Generic
{
    [ProtoContract]
    public class TutorialStepTemplate
    {
        [ProtoMember(1)]
        public TutorialStepType StepTemplate { get; set; }

        [ProtoMember(2)]
        public bool AutoStartStep { get; set; }

        [ProtoMember(3)]
        public bool NonBlocking { get; set; }

        [ProtoMember(4)]
        public int StepBackWidth { get; set; }

        /// <summary>
        /// This list has no initializer, so a fresh instance holds null here.
        /// </summary>
        [ProtoMember(5)]
        public List<string> PossibleParameters { get; set; }
    }
}
