using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class CurrentClientStateSharedDataObject
    {
        [ProtoMember(1)]
        public Dictionary<string, int> IntDictionary { get; set; } = new Dictionary<string, int>();

        [ProtoMember(2)]
        public Dictionary<string, float> FloatDictionary { get; set; } = new Dictionary<string, float>();

        [ProtoMember(3)]
        public Dictionary<string, string> StringDictionary { get; set; } = new Dictionary<string, string>();
    }
}
