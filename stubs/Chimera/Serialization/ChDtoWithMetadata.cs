// Stands in for the maker's library (Chimera): a DTO in serialized form with what is needed to send it later.
// Global namespace: the serializer names it unqualified.
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class ChDtoWithMetadata
{
    [ProtoMember(1)]
    public string BaseUrl { get; set; }

    [ProtoMember(2)]
    public HttpMethods HttpMethod { get; set; }

    [ProtoMember(3)]
    public Dictionary<string, string> Headers { get; set; }

    [ProtoMember(4)]
    public int Priority { get; set; }

    [ProtoMember(5)]
    public bool Persist { get; set; }

    [ProtoMember(6)]
    public byte[] DtoSerializedAsBytes { get; set; }

    [ProtoMember(8)]
    public string TypeOfDto { get; set; }
}
