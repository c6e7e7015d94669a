/*
 * Login reply message that carries a user token with its ValidDuration, the Jabber account and
 * server settings a client needs for chat, the server version and an Error string. It also carries
 * the fetched player data at tag 12, which SharedDataObject returns as an untyped object.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Authentication
{
    [ProtoContract]
    public class LoginResponseDTO : TNTBaseResponse
    {
        /// <summary>
        /// Protobuf tags 1 to 12 identify these fields on the wire, so renumbering any of them
        /// breaks messages exchanged with peers that use the current numbering.
        /// </summary>
        [ProtoMember(1)]
        public string UserToken { get; set; }

        [ProtoMember(2)]
        public int ValidDuration { get; set; }

        [ProtoMember(3)]
        public string JabberId { get; set; }

        [ProtoMember(4)]
        public string JabberPassword { get; set; }

        [ProtoMember(5)]
        public string JabberHost { get; set; }

        [ProtoMember(6)]
        public int JabberPort { get; set; }

        [ProtoMember(7)]
        public string JabberConferenceHost { get; set; }

        [ProtoMember(8)]
        public string JabberDomain { get; set; }

        [ProtoMember(9)]
        public string GlobalChatRoomName { get; set; }

        [ProtoMember(10)]
        public string ServerVersion { get; set; }

        [ProtoMember(11)]
        public string Error { get; set; }

        [ProtoMember(12)]
        public FetchPlayerSharedDataObject FetchPlayerSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FetchPlayerSharedData; }
        }
    }
}
