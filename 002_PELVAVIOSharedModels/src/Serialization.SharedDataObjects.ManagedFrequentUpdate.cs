/*
 * Serializes a ManagedFrequentUpdateSharedDataObject into protobuf wire format with protobuf-net's
 * ProtoWriter, as one part of the partial Serialization type model. Fields are written in
 * ascending tag order from 1 to 24. A null reference, a zero number or an Error of None is left
 * out, so those values cost no bytes and read back as their defaults. Nested objects go out as
 * length-delimited sub-messages: StartSubItem, then the Write overload of this class for that
 * type, then EndSubItem. Each list element and each dictionary entry gets its own field header.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : TypeModel
	{
		/// <summary>
		/// The item must not be null, since its GetType() is called first. Null members are
		/// skipped, so a partly filled update writes only the parts that are set.
		/// </summary>
		private static void Write(ManagedFrequentUpdateSharedDataObject item, ProtoWriter dest)
		{
			// The comparison is on the exact type, so an instance of a subclass is rejected
			// instead of being written with only these fields.
			if (item.GetType() != typeof(ManagedFrequentUpdateSharedDataObject))
			{
				ThrowUnexpectedSubtype(typeof(ManagedFrequentUpdateSharedDataObject), item.GetType());
			}
			// One token is shared by all sub-items. This works because each StartSubItem is closed
			// by its EndSubItem before the next one opens, which also gives every nested message
			// its length prefix.
			SubItemToken token;
			GenericSharedError error = item.Error;
			// None is the default and is not written, so a reader sees no field 1 and gets None
			// back.
			if (error != GenericSharedError.None)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				// Each member is mapped to a fixed wire number, for example
				// SendTooManyMessagesAtATime becomes 7. A value outside the listed members goes to
				// ThrowEnumException after the field header has already been written.
				switch (error)
				{
					default:
						ProtoWriter.ThrowEnumException(dest, error);
						break;
					case GenericSharedError.None:
						ProtoWriter.WriteInt32(0, dest);
						break;
					case GenericSharedError.AddFailed:
						ProtoWriter.WriteInt32(1, dest);
						break;
					case GenericSharedError.RequestError:
						ProtoWriter.WriteInt32(2, dest);
						break;
					case GenericSharedError.SegregatedRegion:
						ProtoWriter.WriteInt32(3, dest);
						break;
					case GenericSharedError.NotAllowed:
						ProtoWriter.WriteInt32(4, dest);
						break;
					case GenericSharedError.CouldnotFindMyPlayerInformation:
						ProtoWriter.WriteInt32(5, dest);
						break;
					case GenericSharedError.CommandNotAllow:
						ProtoWriter.WriteInt32(6, dest);
						break;
					case GenericSharedError.SendTooManyMessagesAtATime:
						ProtoWriter.WriteInt32(7, dest);
						break;
				}
			}
			string errorText = item.ErrorText;
			// Only null is skipped. An empty string is still written as a zero-length field 2.
			if (errorText != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				ProtoWriter.WriteString(errorText, dest);
			}
			InventoryChangesSharedDataObject inventoryChanges = item.InventoryChanges;
			if (inventoryChanges != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				// The sub-item token marks where the length of the nested message is filled in.
				// The Write between Start and End must produce only the inventory changes' own
				// fields.
				token = ProtoWriter.StartSubItem(inventoryChanges, dest);
				Write(inventoryChanges, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			QuestChangesSharedDataObject questChanges = item.QuestChanges;
			if (questChanges != null)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				token = ProtoWriter.StartSubItem(questChanges, dest);
				Write(questChanges, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			SocialChangesSharedDataObject socialChanges = item.SocialChanges;
			if (socialChanges != null)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
				token = ProtoWriter.StartSubItem(socialChanges, dest);
				Write(socialChanges, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			string eventOwnGroupId = item.EventOwnGroupId;
			if (eventOwnGroupId != null)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
				ProtoWriter.WriteString(eventOwnGroupId, dest);
			}
			string eventOtherGroupId = item.EventOtherGroupId;
			if (eventOtherGroupId != null)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
				ProtoWriter.WriteString(eventOtherGroupId, dest);
			}
			string leagueGroupId = item.LeagueGroupId;
			if (leagueGroupId != null)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
				ProtoWriter.WriteString(leagueGroupId, dest);
			}
			// Tags 9, 10 and 11 all carry LeaderboardScores and use the same Write overload. Only
			// the tag number tells the reader which group a block belongs to.
			LeaderboardScores leagueGroupMembers = item.LeagueGroupMembers;
			if (leagueGroupMembers != null)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
				token = ProtoWriter.StartSubItem(leagueGroupMembers, dest);
				Write(leagueGroupMembers, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			LeaderboardScores eventOwnGroupMembers = item.EventOwnGroupMembers;
			if (eventOwnGroupMembers != null)
			{
				ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
				token = ProtoWriter.StartSubItem(eventOwnGroupMembers, dest);
				Write(eventOwnGroupMembers, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			LeaderboardScores eventOtherGroupMembers = item.EventOtherGroupMembers;
			if (eventOtherGroupMembers != null)
			{
				ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
				token = ProtoWriter.StartSubItem(eventOtherGroupMembers, dest);
				Write(eventOtherGroupMembers, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			ClanSharedDataObject clanData = item.ClanData;
			if (clanData != null)
			{
				ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
				token = ProtoWriter.StartSubItem(clanData, dest);
				Write(clanData, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			List<PublicClanSharedDataObject> publicClanDatas = item.PublicClanDatas;
			if (publicClanDatas != null)
			{
				// The tag is repeated for each clan, so an empty list writes nothing and reads
				// back the same way as an absent one.
				foreach (PublicClanSharedDataObject publicClanData in publicClanDatas)
				{
					ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
					token = ProtoWriter.StartSubItem(publicClanData, dest);
					Write(publicClanData, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			List<PublicPlayerSharedDataObject> friendPublicPlayerDatas = item.FriendPublicPlayerDatas;
			if (friendPublicPlayerDatas != null)
			{
				foreach (PublicPlayerSharedDataObject friendPublicPlayerData in friendPublicPlayerDatas)
				{
					ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
					token = ProtoWriter.StartSubItem(friendPublicPlayerData, dest);
					Write(friendPublicPlayerData, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			string joinedClanId = item.JoinedClanId;
			if (joinedClanId != null)
			{
				ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
				ProtoWriter.WriteString(joinedClanId, dest);
			}
			List<string> completedCampaignsToRemove = item.CompletedCampaignsToRemove;
			if (completedCampaignsToRemove != null)
			{
				// Each campaign id is a separate field 16 entry, written in list order.
				foreach (string completedCampaign in completedCampaignsToRemove)
				{
					ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
					ProtoWriter.WriteString(completedCampaign, dest);
				}
			}
			List<ScoutTargetSharedDataObject> newScoutTargets = item.NewScoutTargets;
			if (newScoutTargets != null)
			{
				foreach (ScoutTargetSharedDataObject newScoutTarget in newScoutTargets)
				{
					ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
					token = ProtoWriter.StartSubItem(newScoutTarget, dest);
					Write(newScoutTarget, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			List<ScoutTargetSharedDataObject> removeScoutTargets = item.RemoveScoutTargets;
			if (removeScoutTargets != null)
			{
				foreach (ScoutTargetSharedDataObject removeScoutTarget in removeScoutTargets)
				{
					ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
					token = ProtoWriter.StartSubItem(removeScoutTarget, dest);
					Write(removeScoutTarget, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			Dictionary<FrequentUpdateJob, bool> frequentUpdateJobsToApply = item.FrequentUpdateJobsToApply;
			if (frequentUpdateJobsToApply != null)
			{
				// Entries are written in the dictionary's enumeration order. A KeyValuePair is a
				// value type, so null is passed to StartSubItem as the instance, and the pair
				// overload writes the job and its flag inside the sub-message.
				foreach (KeyValuePair<FrequentUpdateJob, bool> jobToApply in frequentUpdateJobsToApply)
				{
					ProtoWriter.WriteFieldHeader(19, WireType.String, dest);
					token = ProtoWriter.StartSubItem(null, dest);
					Write(jobToApply, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			long maintenanceStartTimestamp = item.MaintenanceStartTimestamp;
			// A value of zero is omitted, so a reader cannot tell an absent timestamp from zero.
			// Non-zero values are written as a 64-bit varint.
			if (maintenanceStartTimestamp != 0L)
			{
				ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
				ProtoWriter.WriteInt64(maintenanceStartTimestamp, dest);
			}
			// Tags 21 to 24 are plain Int32 varints that are skipped at zero. A negative count is
			// still written, and protobuf sign-extends it to ten bytes.
			int townItemsToAdd = item.TownItemsToAdd;
			if (townItemsToAdd != 0)
			{
				ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
				ProtoWriter.WriteInt32(townItemsToAdd, dest);
			}
			int townItemsToRemove = item.TownItemsToRemove;
			if (townItemsToRemove != 0)
			{
				ProtoWriter.WriteFieldHeader(22, WireType.Variant, dest);
				ProtoWriter.WriteInt32(townItemsToRemove, dest);
			}
			int islandItemsToAdd = item.IslandItemsToAdd;
			if (islandItemsToAdd != 0)
			{
				ProtoWriter.WriteFieldHeader(23, WireType.Variant, dest);
				ProtoWriter.WriteInt32(islandItemsToAdd, dest);
			}
			int islandItemsToRemove = item.IslandItemsToRemove;
			if (islandItemsToRemove != 0)
			{
				ProtoWriter.WriteFieldHeader(24, WireType.Variant, dest);
				ProtoWriter.WriteInt32(islandItemsToRemove, dest);
			}
		}
	}
}
