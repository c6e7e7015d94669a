// Stands in for the maker's library (Chimera): the protobuf-net serializer over a precompiled type model.
using ProtoBuf.Meta;

namespace Chimera.Library.Components.DotNet.Services.Serializer
{
    public class BinarySerializerProtoBufPrecompiledImpl : ProtoBufSerializerBase
    {
        public BinarySerializerProtoBufPrecompiledImpl(TypeModel model) : base(model)
        {
        }
    }
}
