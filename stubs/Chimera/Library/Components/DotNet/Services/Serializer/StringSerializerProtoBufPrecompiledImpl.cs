// Stands in for the maker's library (Chimera): the protobuf-net serializer for values kept as strings (player prefs).
using ProtoBuf.Meta;

namespace Chimera.Library.Components.DotNet.Services.Serializer
{
    /// <summary>
    /// Built without a model, it uses protobuf-net's default model, which reads the
    /// [ProtoContract] attributes of the types it meets.
    /// </summary>
    public class StringSerializerProtoBufPrecompiledImpl : ProtoBufSerializerBase
    {
        public StringSerializerProtoBufPrecompiledImpl() : base(RuntimeTypeModel.Default)
        {
        }
    }
}
