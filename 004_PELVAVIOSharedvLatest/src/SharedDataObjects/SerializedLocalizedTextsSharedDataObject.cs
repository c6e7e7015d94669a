using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class SerializedLocalizedTextsSharedDataObject
    {
        [ProtoMember(1)]
        public string LanguageId { get; set; }

        [ProtoMember(2)]
        public Dictionary<string, string> Texts { get; set; }
    }
}
