// Stands in for the maker's library (Chimera): the container that balancing data is saved and shipped in.
using System.Collections.Generic;
using ProtoBuf;

namespace Chimera.Library.Components.Models
{
    /// <summary>
    /// All balancing data of one build in one object. Each entry holds the serialized list of one
    /// balancing type, keyed by that type's full name.
    /// </summary>
    [ProtoContract]
    public class SerializedBalancingDataContainer
    {
        [ProtoMember(1)]
        public string Version { get; set; }

        [ProtoMember(2)]
        public Dictionary<string, byte[]> AllBalancingData { get; set; }
    }
}
