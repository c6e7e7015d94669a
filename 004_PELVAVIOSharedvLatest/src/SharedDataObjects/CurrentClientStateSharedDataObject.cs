using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class CurrentClientStateSharedDataObject
    {
        [ProtoMember(1)]
        public Dictionary<string, int> IntDictionary { get; set; }

        [ProtoMember(2)]
        public Dictionary<string, float> FloatDictionary { get; set; }

        [ProtoMember(3)]
        public Dictionary<string, string> StringDictionary { get; set; }
    }
}
