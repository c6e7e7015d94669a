/*
 * Converts a set of request, response and shared data objects to and from the protocol buffer wire
 * format through protobuf-net's ProtoWriter and ProtoReader, using Write and Read overloads chosen
 * by the static type of the object. Write checks the exact runtime type, then emits each non-null
 * or non-default member as a numbered field, nesting objects and dictionary entries as
 * length-delimited sub-messages handled by other overloads of the same name. Read loops over field
 * headers until the current message or sub-message ends, creates the object on demand, merges into
 * any instance it is given, appends repeated values to existing collections and skips unknown
 * field numbers. Enums cross the wire through explicit switches that pin each member to a fixed
 * integer and throw on anything else.
 */
namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
	{
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO obj, ProtoBuf.ProtoWriter dest)
		{
			// The exact-type check throws through ThrowUnexpectedSubtype for any subclass
			// instance, so a derived object cannot be written through this overload and silently
			// lose its extra members.
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO), obj.GetType()); }
			string val1 = obj.TutorialId;
			// A null TutorialId writes nothing and leaves an empty message. Example: TutorialId
			// "intro" produces tag byte 0x0A (field 1 shifted left three bits, ORed with wire type
			// 2 for length-delimited), a length byte 5, then the five UTF-8 bytes.
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
		}
		private static global::PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO obj, ProtoBuf.ProtoReader source)
		{
			int num;
			// ReadFieldHeader returns the next field number, or 0 once the message or the
			// enclosing sub-message's length is used up, which ends the loop.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						// When the caller passed null, the object is created only as the first
						// field arrives, and each new instance is registered with the reader
						// through NoteObject right after construction.
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val1 = source.ReadString();
						// A null result keeps the value the property already had, so reading into
						// an existing object never clears TutorialId.
						if (val1 != null) { obj.TutorialId = val1; }
						break;
					}
					default:
						// An unknown field number still brings the object into being, then
						// SkipField passes over that field's payload according to its wire type,
						// so a message carrying extra fields parses without error.
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			// A message with no fields at all still yields a fresh instance here, so Read never
			// returns null.
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO obj, ProtoBuf.ProtoWriter dest)
		{
			// Quest goes out as field 1 and Task as field 2, each as a length-delimited
			// sub-message: StartSubItem opens it, the Write overload matching the member's type
			// fills it, and EndSubItem closes it and settles its length. The three calls must stay
			// paired in this order. A null Quest or Task is left out entirely.
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO), obj.GetType()); }
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject val1 = obj.Quest;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val1, dest); Write(val1, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject val2 = obj.Task;
			if (val2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val2, dest); Write(val2, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
			}
		}
		private static global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject val1;
						// StartSubItem confines the reader to the nested message's length, so the
						// inner Read loop sees its end as header 0; EndSubItem then returns to the
						// outer message and must always follow.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						// Passing obj.Quest makes the nested Read merge into an existing Quest
						// instead of replacing it, so a second field-1 occurrence updates the same
						// object; only a non-null result is assigned back.
						val1 = Read(obj.Quest, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val1 != null) { obj.Quest = val1; }
						break;
					}
					case 2:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject val2;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						// Task follows the same merge rule: an existing Task receives the nested
						// fields, and a new one is created only when the property was null.
						val2 = Read(obj.Task, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val2 != null) { obj.Task = val2; }
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO obj, ProtoBuf.ProtoWriter dest)
		{
			// The only member, GoldmineName, goes out as length-delimited field 1 when not null;
			// otherwise the message is empty after the type check.
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO), obj.GetType()); }
			string val1 = obj.GoldmineName;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
		}
		private static global::PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val1 = source.ReadString();
						// Reading field 1 again later in the same message overwrites GoldmineName,
						// so the last occurrence wins.
						if (val1 != null) { obj.GoldmineName = val1; }
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO obj, ProtoBuf.ProtoWriter dest)
		{
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO), obj.GetType()); }
			// With a null Quest nothing follows the type check and the encoded message is empty,
			// which a reader turns into a DTO whose Quest is left as the constructor set it.
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject val1 = obj.Quest;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val1, dest); Write(val1, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
			}
		}
		private static global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject val1;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						// Merges into the Quest already on the object, the same as the task reward
						// request does for its Quest and Task.
						val1 = Read(obj.Quest, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val1 != null) { obj.Quest = val1; }
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO obj, ProtoBuf.ProtoWriter dest)
		{
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO), obj.GetType()); }
			// RefreshNews is written only when true, as tag byte 0x08 (field 1, varint) followed
			// by 0x01; false and absent look the same to a reader, which then leaves the property
			// at its initial value.
			bool val1 = obj.RefreshNews;
			if (val1 != default(bool))
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteBoolean(val1, dest);
			}
			string val2 = obj.EventSetupBalancing;
			if (val2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val2, dest);
			}
			// Repeated strings are written unpacked, one field-3 header per entry; an empty list
			// writes nothing, so on the wire it cannot be told from a null list.
			global::System.Collections.Generic.List<string> val3 = obj.OwnCompetitors;
			if (val3 != null)
			{
				foreach (string item in val3)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
					ProtoBuf.ProtoWriter.WriteString(item, dest);
				}
			}
			// OtherCompetiors goes out under field 4 with one header per entry, like field 3.
			global::System.Collections.Generic.List<string> val4 = obj.OtherCompetiors;
			if (val4 != null)
			{
				foreach (string item in val4)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
					ProtoBuf.ProtoWriter.WriteString(item, dest);
				}
			}
			string val5 = obj.LeagueSetupId;
			if (val5 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val5, dest);
			}
			string val6 = obj.LeagueIdentifier;
			if (val6 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val6, dest);
			}
			// LeagueCompetitors uses field 7 with one header per entry; fields 5 and 6 between the
			// lists are plain strings.
			global::System.Collections.Generic.List<string> val7 = obj.LeagueCompetitors;
			if (val7 != null)
			{
				foreach (string item in val7)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
					ProtoBuf.ProtoWriter.WriteString(item, dest);
				}
			}
			// Each job goes out as a varint under field 8, its number fixed by the switch below
			// rather than taken from the enum's underlying value, so reordering the enum's members
			// does not change the wire. Example: UpdateClans is written as 9 after header byte
			// 0x40; a value that matches no case reaches ThrowEnumException and the write fails.
			global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob> val8 = obj.IgnoreTimerFrequentUpdateJobs;
			if (val8 != null)
			{
				foreach (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob item in val8)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
					switch (item)
					{
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.SpawnScoutTargets: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateScouts: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchMessages: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateSpecialOfferEnvironment: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchEventCompetitors: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateEventCollectibles: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchLeagueCompetitors: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateAcceptedFriends: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateFriends: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
						case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateClans: ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
						default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, item); break;
					}
				}
			}
		}
		private static global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						// RefreshNews is assigned straight from the varint; an absent field 1
						// leaves the property untouched.
						obj.RefreshNews = source.ReadBoolean();
						break;
					}
					case 2:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val2 = source.ReadString();
						if (val2 != null) { obj.EventSetupBalancing = val2; }
						break;
					}
					case 3:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						// The existing list is reused, a new one is made only when the property is
						// null, entries are read while the next header carries the same field
						// number, and the property is set only when a new list was made. Example:
						// OwnCompetitors already holds ["a"] and the payload brings three
						// consecutive field-3 entries, so the list ends with four items; reading
						// into a populated object appends rather than replaces.
						global::System.Collections.Generic.List<string> coll = obj.OwnCompetitors;
						global::System.Collections.Generic.List<string> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.List<string>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							string entry = source.ReadString();
							coll.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						if ((object)coll != (object)oldColl) { obj.OwnCompetitors = coll; }
						break;
					}
					case 4:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						// OtherCompetiors is read with the same reuse-and-append rule as field 3.
						global::System.Collections.Generic.List<string> coll = obj.OtherCompetiors;
						global::System.Collections.Generic.List<string> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.List<string>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							string entry = source.ReadString();
							coll.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						if ((object)coll != (object)oldColl) { obj.OtherCompetiors = coll; }
						break;
					}
					case 5:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val5 = source.ReadString();
						if (val5 != null) { obj.LeagueSetupId = val5; }
						break;
					}
					case 6:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val6 = source.ReadString();
						if (val6 != null) { obj.LeagueIdentifier = val6; }
						break;
					}
					case 7:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						// LeagueCompetitors is read with the same reuse-and-append rule as field
						// 3.
						global::System.Collections.Generic.List<string> coll = obj.LeagueCompetitors;
						global::System.Collections.Generic.List<string> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.List<string>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							string entry = source.ReadString();
							coll.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						if ((object)coll != (object)oldColl) { obj.LeagueCompetitors = coll; }
						break;
					}
					case 8:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob> coll = obj.IgnoreTimerFrequentUpdateJobs;
						global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob entry = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob);
							// Each entry is read as an int32 and mapped back through the same
							// fixed numbers the write switch uses. Example: 2 becomes
							// FetchMessages, while 10 or any negative number reaches
							// ThrowEnumException and the read fails.
							int @int = source.ReadInt32();
							switch (@int)
							{
								case 0: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.SpawnScoutTargets; break;
								case 1: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateScouts; break;
								case 2: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchMessages; break;
								case 3: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateSpecialOfferEnvironment; break;
								case 4: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchEventCompetitors; break;
								case 5: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateEventCollectibles; break;
								case 6: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchLeagueCompetitors; break;
								case 7: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateAcceptedFriends; break;
								case 8: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateFriends; break;
								case 9: entry = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateClans; break;
								default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob), @int); break;
							}
							coll.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						// A newly made job list is attached to the object; an existing one already
						// holds the appended jobs.
						if ((object)coll != (object)oldColl) { obj.IgnoreTimerFrequentUpdateJobs = coll; }
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		/// <summary>
		/// Fields 1 to 3 are nested change objects merged into any the object already has, field 4
		/// is the error enum, and fields 5 and 6 are ErrorText and PlayerName; unknown fields are
		/// skipped.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val1;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						// InventoryChanges merges into the current value, so the nested object
						// survives when the property was already set.
						val1 = Read(obj.InventoryChanges, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val1 != null) { obj.InventoryChanges = val1; }
						break;
					}
					case 2:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val2;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						val2 = Read(obj.QuestChanges, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val2 != null) { obj.QuestChanges = val2; }
						break;
					}
					case 3:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val3;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						val3 = Read(obj.SocialChanges, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val3 != null) { obj.SocialChanges = val3; }
						break;
					}
					case 4:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError val4 = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError);
						// Error arrives as an int32 mapped through a switch covering 0 to 7.
						// Example: 2 gives ChangeTooOften and 4 gives InvalidName, while 8 throws
						// through ThrowEnumException.
						int @int = source.ReadInt32();
						switch (@int)
						{
							case 0: val4 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.None; break;
							case 1: val4 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.NotEnoughCurrency; break;
							case 2: val4 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.ChangeTooOften; break;
							case 3: val4 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.MissingBalancing; break;
							case 4: val4 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.InvalidName; break;
							case 5: val4 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.CommandNotAllow; break;
							case 6: val4 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.CouldnotRetrievePlayerData; break;
							case 7: val4 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.NameContainsInvalidCharacters; break;
							default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError), @int); break;
						}
						// Error is a value type, so it is assigned whenever field 4 is present,
						// with no null check.
						obj.Error = val4;
						break;
					}
					case 5:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val5 = source.ReadString();
						if (val5 != null) { obj.ErrorText = val5; }
						break;
					}
					case 6:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val6 = source.ReadString();
						// PlayerName keeps its previous value when ReadString yields null.
						if (val6 != null) { obj.PlayerName = val6; }
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject obj, ProtoBuf.ProtoWriter dest)
		{
			// The thirteen fields go out in number order, leaving out null references, false bools
			// and an Error equal to the enum's default.
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject), obj.GetType()); }
			string val1 = obj.CampaignBalancingID;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val2 = obj.InventoryChanges;
			if (val2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val2, dest); Write(val2, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val3 = obj.QuestChanges;
			if (val3 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
				{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val3, dest); Write(val3, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val4 = obj.SocialChanges;
			if (val4 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
				{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val4, dest); Write(val4, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError val5 = obj.Error;
			// Error is compared with the enum's default value and left out when equal, so a reader
			// that finds no field 5 keeps the Error the new object starts with.
			if (val5 != default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError))
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
				// The switch pins None to 0 and NoScouts to 1; any other Error value throws and
				// the write fails.
				switch (val5)
				{
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError.None: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError.NoScouts: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
					default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, val5); break;
				}
			}
			string val6 = obj.ErrorText;
			if (val6 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val6, dest);
			}
			// Each scout target becomes its own field-7 sub-message, so a list of three targets
			// produces three separate field-7 entries, each with its own length prefix.
			global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> val7 = obj.NewScoutTargets;
			if (val7 != null)
			{
				foreach (global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject item in val7)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
					{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest); Write(item, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
				}
			}
			// RemoveScoutTargets uses field 8 with the same one-sub-message-per-entry layout.
			global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> val8 = obj.RemoveScoutTargets;
			if (val8 != null)
			{
				foreach (global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject item in val8)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
					{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest); Write(item, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
				}
			}
			// NewCampaign and HoldCampaign are written only when true; false leaves the field out.
			bool val9 = obj.NewCampaign;
			if (val9 != default(bool))
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteBoolean(val9, dest);
			}
			string val10 = obj.OldCampaignId;
			if (val10 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val10, dest);
			}
			bool val11 = obj.HoldCampaign;
			if (val11 != default(bool))
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteBoolean(val11, dest);
			}
			// Each pair of NewScoutTargetHotspots becomes a field-12 sub-message written by the
			// KeyValuePair overload, with null given to StartSubItem in place of the pair. Pairs
			// go out in the dictionary's enumeration order.
			global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>> val12 = obj.NewScoutTargetHotspots;
			if (val12 != null)
			{
				foreach (global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>> item in val12)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, dest);
					{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest); Write(item, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
				}
			}
			string val13 = obj.CurrentEpisode;
			if (val13 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val13, dest);
			}
		}
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val1 = source.ReadString();
						if (val1 != null) { obj.CampaignBalancingID = val1; }
						break;
					}
					case 2:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val2;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						val2 = Read(obj.InventoryChanges, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val2 != null) { obj.InventoryChanges = val2; }
						break;
					}
					case 3:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val3;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						val3 = Read(obj.QuestChanges, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val3 != null) { obj.QuestChanges = val3; }
						break;
					}
					case 4:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val4;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						val4 = Read(obj.SocialChanges, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val4 != null) { obj.SocialChanges = val4; }
						break;
					}
					case 5:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						// The error enum is read as an int32 and mapped through the same two fixed
						// numbers the write switch uses; any other number throws.
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError val5 = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError);
						int @int = source.ReadInt32();
						switch (@int)
						{
							case 0: val5 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError.None; break;
							case 1: val5 = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError.NoScouts; break;
							default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError), @int); break;
						}
						obj.Error = val5;
						break;
					}
					case 6:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val6 = source.ReadString();
						if (val6 != null) { obj.ErrorText = val6; }
						break;
					}
					case 7:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> coll = obj.NewScoutTargets;
						global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject entry = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject);
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// Each list entry is read into a fresh object by passing null, so list
							// items never merge into earlier entries, unlike the single nested
							// fields such as InventoryChanges which merge into the current value.
							entry = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject)null, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							coll.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						if ((object)coll != (object)oldColl) { obj.NewScoutTargets = coll; }
						break;
					}
					case 8:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> coll = obj.RemoveScoutTargets;
						global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject entry = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject);
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							entry = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject)null, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							coll.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						// A new RemoveScoutTargets list is attached only when one had to be made;
						// otherwise the entries were appended to the existing list.
						if ((object)coll != (object)oldColl) { obj.RemoveScoutTargets = coll; }
						break;
					}
					case 9:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						// NewCampaign is assigned from the varint only when field 9 is present;
						// HoldCampaign in field 11 follows the same rule.
						obj.NewCampaign = source.ReadBoolean();
						break;
					}
					case 10:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val10 = source.ReadString();
						if (val10 != null) { obj.OldCampaignId = val10; }
						break;
					}
					case 11:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						obj.HoldCampaign = source.ReadBoolean();
						break;
					}
					case 12:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>> coll = obj.NewScoutTargetHotspots;
						global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>> entry = default(global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>>);
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// Each field-12 entry is read into a default pair and added through
							// ICollection.Add, which on a Dictionary throws when the key is
							// already present. A payload that repeats a key, or one read into an
							// object whose NewScoutTargetHotspots already holds that key, fails
							// rather than overwriting.
							entry = Read(entry, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>>>)coll).Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						if ((object)coll != (object)oldColl) { obj.NewScoutTargetHotspots = coll; }
						break;
					}
					case 13:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val13 = source.ReadString();
						// CurrentEpisode keeps its previous value when ReadString yields null.
						if (val13 != null) { obj.CurrentEpisode = val13; }
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject obj, ProtoBuf.ProtoWriter dest)
		{
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject), obj.GetType()); }
			// Each SpawnRules pair becomes a field-1 sub-message written by the pair overload;
			// UsedSessionSlotBalancingIds follows as repeated strings under field 2.
			global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>> val1 = obj.SpawnRules;
			if (val1 != null)
			{
				foreach (global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>> item in val1)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
					{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest); Write(item, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
				}
			}
			global::System.Collections.Generic.List<string> val2 = obj.UsedSessionSlotBalancingIds;
			if (val2 != null)
			{
				foreach (string item in val2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
					ProtoBuf.ProtoWriter.WriteString(item, dest);
				}
			}
		}
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>> coll = obj.SpawnRules;
						global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>> entry = default(global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>>);
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// SpawnRules entries are added with the same duplicate-key rule as the
							// other dictionaries: a key that is already present makes the Add
							// throw.
							entry = Read(entry, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>>>)coll).Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						if ((object)coll != (object)oldColl) { obj.SpawnRules = coll; }
						break;
					}
					case 2:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::System.Collections.Generic.List<string> coll = obj.UsedSessionSlotBalancingIds;
						global::System.Collections.Generic.List<string> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.List<string>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							string entry = source.ReadString();
							// Ids are appended to an existing UsedSessionSlotBalancingIds list
							// rather than replacing it.
							coll.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						if ((object)coll != (object)oldColl) { obj.UsedSessionSlotBalancingIds = coll; }
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject obj, ProtoBuf.ProtoWriter dest)
		{
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject), obj.GetType()); }
			// NameId and UniqueId are length-delimited strings; StartTimeStamp and DurationInSec
			// are varints written only when nonzero.
			string val1 = obj.NameId;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
			string val2 = obj.UniqueId;
			if (val2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val2, dest);
			}
			// A zero StartTimeStamp is left out, so a reader cannot tell zero from absent and
			// keeps the new object's initial value.
			long val3 = obj.StartTimeStamp;
			if (val3 != default(long))
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt64(val3, dest);
			}
			int val4 = obj.DurationInSec;
			// Example: DurationInSec 300 is written as tag byte 0x20 (field 4, varint) followed by
			// 0xAC 0x02; a negative duration is sign-extended to 64 bits and takes ten varint
			// bytes.
			if (val4 != default(int))
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
			}
		}
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val1 = source.ReadString();
						if (val1 != null) { obj.NameId = val1; }
						break;
					}
					case 2:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val2 = source.ReadString();
						if (val2 != null) { obj.UniqueId = val2; }
						break;
					}
					case 3:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						// StartTimeStamp is read as a 64-bit varint; DurationInSec in field 4 is
						// read as a 32-bit one.
						obj.StartTimeStamp = source.ReadInt64();
						break;
					}
					case 4:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						obj.DurationInSec = source.ReadInt32();
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3 obj, ProtoBuf.ProtoWriter dest)
		{
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3), obj.GetType()); }
			// Each component is written as a fixed 32-bit float, four little-endian bytes, and
			// left out when it compares equal to 0. Because -0.0f compares equal to 0, negative
			// zero is dropped too. Example: X 1.5 gives tag byte 0x0D (field 1, wire type 5) then
			// four bytes, and a vector with all three components at zero is an empty message.
			float val1 = obj.X;
			if (val1 != default(float))
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed32, dest);
				ProtoBuf.ProtoWriter.WriteSingle(val1, dest);
			}
			float val2 = obj.Y;
			if (val2 != default(float))
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, dest);
				ProtoBuf.ProtoWriter.WriteSingle(val2, dest);
			}
			float val3 = obj.Z;
			if (val3 != default(float))
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, dest);
				ProtoBuf.ProtoWriter.WriteSingle(val3, dest);
			}
		}
		private static global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3 Read(global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3 obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						// Components missing from the message keep the value the object already
						// holds or starts with.
						obj.X = source.ReadSingle();
						break;
					}
					case 2:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						obj.Y = source.ReadSingle();
						break;
					}
					case 3:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						obj.Z = source.ReadSingle();
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			// An empty message, such as the zero vector, comes back as a new instance whose
			// components are as the constructor leaves them.
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedGameData.MarkerPositionMapping obj, ProtoBuf.ProtoWriter dest)
		{
			if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedGameData.MarkerPositionMapping)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedGameData.MarkerPositionMapping), obj.GetType()); }
			// Each dictionary pair goes out as a field-1 sub-message through the pair overload, in
			// enumeration order; a null dict writes an empty message.
			global::System.Collections.Generic.Dictionary<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3> val1 = obj.dict;
			if (val1 != null)
			{
				foreach (global::System.Collections.Generic.KeyValuePair<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3> item in val1)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
					{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest); Write(item, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
				}
			}
		}
		private static global::PELVAVIO.Shared.vLatest.SharedGameData.MarkerPositionMapping Read(global::PELVAVIO.Shared.vLatest.SharedGameData.MarkerPositionMapping obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedGameData.MarkerPositionMapping(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::System.Collections.Generic.Dictionary<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3> coll = obj.dict;
						global::System.Collections.Generic.Dictionary<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.Dictionary<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::System.Collections.Generic.KeyValuePair<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3> entry = default(global::System.Collections.Generic.KeyValuePair<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3>);
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// The key and its CustomVector3 are read inside the pair overload;
							// adding a key already present in dict throws, so duplicate marker
							// keys make the read fail.
							entry = Read(entry, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3>>)coll).Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						if ((object)coll != (object)oldColl) { obj.dict = coll; }
						break;
					}
					default:
						if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedGameData.MarkerPositionMapping(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedGameData.MarkerPositionMapping(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckRequestDTO obj, ProtoBuf.ProtoWriter dest)
		{
			// The type has no serialized members, so after the exact-type check nothing is written
			// and the message is empty.
			if ((object)obj.GetType() != typeof(global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckRequestDTO)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckRequestDTO), obj.GetType()); }
		}
		private static global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckRequestDTO Read(global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckRequestDTO obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				// The switch has only a default branch, so every incoming field is skipped; the
				// result is a new instance whether or not fields arrived.
				switch (num)
				{
					default:
						if (obj == null) { obj = new global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckRequestDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckResponseDTO obj, ProtoBuf.ProtoWriter dest)
		{
			// Like the request, the response carries no fields: only the exact-type check runs and
			// nothing is written.
			if ((object)obj.GetType() != typeof(global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckResponseDTO)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckResponseDTO), obj.GetType()); }
		}
		private static global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckResponseDTO Read(global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckResponseDTO obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					default:
						// Any field in the response payload is skipped, and an instance is
						// returned either way.
						if (obj == null) { obj = new global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckResponseDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckResponseDTO(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		private static void Write(global::Chimera.Library.Components.Models.SerializedBalancingDataContainer obj, ProtoBuf.ProtoWriter dest)
		{
			if ((object)obj.GetType() != typeof(global::Chimera.Library.Components.Models.SerializedBalancingDataContainer)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Chimera.Library.Components.Models.SerializedBalancingDataContainer), obj.GetType()); }
			// Version is length-delimited field 1; each string-to-byte-array pair of
			// AllBalancingData becomes a field-2 sub-message written by the pair overload.
			string val1 = obj.Version;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
			global::System.Collections.Generic.Dictionary<string, byte[]> val2 = obj.AllBalancingData;
			if (val2 != null)
			{
				foreach (global::System.Collections.Generic.KeyValuePair<string, byte[]> item in val2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
					{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest); Write(item, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
				}
			}
		}
		private static global::Chimera.Library.Components.Models.SerializedBalancingDataContainer Read(global::Chimera.Library.Components.Models.SerializedBalancingDataContainer obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						if (obj == null) { obj = new global::Chimera.Library.Components.Models.SerializedBalancingDataContainer(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						string val1 = source.ReadString();
						// A null result keeps the Version already on the object.
						if (val1 != null) { obj.Version = val1; }
						break;
					}
					case 2:
					{
						if (obj == null) { obj = new global::Chimera.Library.Components.Models.SerializedBalancingDataContainer(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						global::System.Collections.Generic.Dictionary<string, byte[]> coll = obj.AllBalancingData;
						global::System.Collections.Generic.Dictionary<string, byte[]> oldColl = coll;
						if (coll == null) { coll = new global::System.Collections.Generic.Dictionary<string, byte[]>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::System.Collections.Generic.KeyValuePair<string, byte[]> entry = default(global::System.Collections.Generic.KeyValuePair<string, byte[]>);
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// The key and its byte array are read inside the pair overload; a key
							// already in AllBalancingData makes the Add throw, so reading twice
							// into the same container fails instead of refreshing it.
							entry = Read(entry, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, byte[]>>)coll).Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						// A newly made dictionary is attached to the container; an existing one
						// already holds the added pairs.
						if ((object)coll != (object)oldColl) { obj.AllBalancingData = coll; }
						break;
					}
					default:
						if (obj == null) { obj = new global::Chimera.Library.Components.Models.SerializedBalancingDataContainer(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
						source.SkipField();
						break;
				}
			}
			if (obj == null) { obj = new global::Chimera.Library.Components.Models.SerializedBalancingDataContainer(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
	}
}
