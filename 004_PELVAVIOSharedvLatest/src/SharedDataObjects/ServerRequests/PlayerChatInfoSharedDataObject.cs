/*
 * Carries the server's reply to a player chat info request, serialized with protobuf-net. It holds
 * optional error text and a list of entries, each describing one message sender by chat id, id,
 * name, image, country and rank.
 */
#region Using
using System.Collections.Generic;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedGameData;
#endregion

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class PlayerChatInfoSharedDataObject : SharedDataBaseObject
    {
        #region Properties
        [ProtoMember(1)]
        public string ErrorText { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until it is assigned.
        /// </summary>
        [ProtoMember(2)]
        public List<PlayerChatInfoEntrySharedDataObject> PlayerChatInfoEntries { get; set; }
        #endregion

        /// <summary>
        /// This object has no error code, so the result is always Success, even when ErrorText is
        /// set.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
			return RESTResultEnum.Success;
        }

        [ProtoContract]
        public class PlayerChatInfoEntrySharedDataObject
        {
            [ProtoMember(1)]
            public string SenderChatID { get; set; }

            [ProtoMember(2)]
            public string SenderId { get; set; }

            [ProtoMember(3)]
            public string SenderName { get; set; }

            [ProtoMember(4)]
            public string ImageURL { get; set; }

            [ProtoMember(5)]
            public string Country { get; set; }

            [ProtoMember(6)]
            public int Rank { get; set; }
        }
    }
}
