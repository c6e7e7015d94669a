/*
 * Protobuf message that bundles a player profile with a table name and access token under tags 1
 * to 3, which must stay unchanged for already-serialized data to read back.
 */
using PELVAVIO.Shared.vLatest.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class GachaRequestSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public PlayerSharedDataObject Profile
        {
            get;
            set;
        }

        /// <summary>
        /// Used in Level2 Server
        /// </summary>
        [ProtoMember(2)]
        public string TableName
        {
            get;
            set;
        }

        /// <summary>
        /// Used in Level2 Server
        /// </summary>
        [ProtoMember(3)]
        public string Level2AccessToken
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a fixed label with no field values, so the access token never appears in its
        /// string form.
        /// </summary>
        public override string ToString()
        {
            return "GachaRequestDataObject";
        }

        /// <summary>
        /// Always reports Success, whatever the fields hold.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            return RESTResultEnum.Success;
        }
    }
}
