using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
    [ProtoContract]
    public class JoinClanSharedDataObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public JoinClanRequestError Error { get; set; }

        [ProtoMember(5)]
        public string ErrorText { get; set; }

        [ProtoMember(6)]
        public ClanSharedDataObject ClanData { get; set; }
    }
}
