using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class SerializedLocalizedTextsSharedDataObject
    {
        [ProtoMember(1)]
        public string LanguageId { get; set; }

        [ProtoMember(2)]
        public Dictionary<string, string> Texts { get; set; } = new Dictionary<string, string>();
    }
}
