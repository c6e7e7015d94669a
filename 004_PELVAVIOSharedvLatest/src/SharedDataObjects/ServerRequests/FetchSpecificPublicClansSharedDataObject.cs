using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class FetchSpecificPublicClansSharedDataObject
    {
        [ProtoMember(1)]
        public FetchClanRequestError Error { get; set; }

        [ProtoMember(2)]
        public string ErrorText { get; set; }

        [ProtoMember(3)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(4)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(5)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(6)]
        public List<PublicClanSharedDataObject> PublicClanDatas { get; set; }
    }
}
