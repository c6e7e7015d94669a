/*
 * Protobuf message holding one name under tag 1.
 */
#region Using Directives

using ProtoBuf;

#endregion

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class HelloRequestDTO
    {
        [ProtoMember(1)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// A null Name yields just the prefix.
        /// </summary>
        public override string ToString()
        {
            return "HelloRequestDTO: " + Name;
        }
    }
}
