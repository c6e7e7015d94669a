/*
 * Reads a ManagedFrequentUpdateSharedDataObject from a protobuf-net stream and writes a
 * FuseFlockerResultSharedDataObject to one. Both are static members of the partial Serialization
 * type model. Read loops over field headers and sends field numbers 1 to 24 to cases that each
 * fill one property; any other number is skipped. Nested messages and repeated items are handled
 * by other Read overloads of the same class, each call wrapped in StartSubItem and EndSubItem. The
 * target object is created on the first field, or after the loop if none arrived, and is
 * registered with NoteObject. Write emits fields 1 to 6 in ascending order, leaves out null
 * references and the None error, and hands nested messages to other Write overloads.
 */
namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Merges the fields found in the reader into value, or into a new instance when value is
		/// null, and returns the object that received them. A property whose field is absent from
		/// the stream keeps its current value. Passing an already populated object therefore
		/// updates it in place instead of replacing it.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject value, global::ProtoBuf.ProtoReader reader)
		{
			// Holds the mapped enum for field 1. It starts at the enum default and is reassigned
			// each time field 1 is read.
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError error = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError);
			int fieldNumber;
			// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
			// the loop. Every numbered case ends in continue, so the next header is read straight
			// away.
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				// Scratch value shared by field 1 and fields 21 to 24. Each case assigns it before
				// using it.
				int intValue;
				switch (fieldNumber)
				{
					case 1:
						{
							// Every case, including the default, repeats this lazy creation. An
							// object supplied by the caller is reused and never replaced. A new
							// instance is registered with the reader through NoteObject before any
							// of its fields are set.
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Reads the varint payload as a 32-bit integer. The mapping below
							// turns it into a named enum member instead of casting it.
							intValue = reader.ReadInt32();
							// The wire values 0 to 7 map to None, AddFailed, RequestError,
							// SegregatedRegion, NotAllowed, CouldnotFindMyPlayerInformation,
							// CommandNotAllow and SendTooManyMessagesAtATime. Any other number
							// throws instead of being cast to an undefined enum value.
							if (intValue != 0)
							{
								if (intValue != 1)
								{
									if (intValue != 2)
									{
										if (intValue != 3)
										{
											if (intValue != 4)
											{
												if (intValue != 5)
												{
													if (intValue != 6)
													{
														if (intValue != 7)
															reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError), intValue);
														else
															error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SendTooManyMessagesAtATime;
													}
													else
														error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CommandNotAllow;
												}
												else
													error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CouldnotFindMyPlayerInformation;
											}
											else
												error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.NotAllowed;
										}
										else
											error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SegregatedRegion;
									}
									else
										error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.RequestError;
								}
								else
									error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.AddFailed;
							}
							else
								error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None;

							// If field 1 occurs more than once, the last occurrence wins, because
							// each pass overwrites Error.
							value.Error = error;
							continue;
						}
					case 2:
						{
							// Same lazy creation as field 1. Whichever field appears first in the
							// stream creates the object.
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							string text;
							// The property is assigned only when ReadString returns non-null. If
							// field 2 repeats, the last string wins.
							if ((text = reader.ReadString()) != null)
								value.ErrorText = text;

							continue;
						}
					case 3:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// The current nested object is passed to Read so the stream's fields
							// merge into it. If InventoryChanges is already set, its properties
							// that the stream does not mention survive.
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject existing = value.InventoryChanges;
							// StartSubItem limits the reader to the length-prefixed nested
							// message, so the nested Read's header loop stops at its end.
							// EndSubItem must follow, with the same token, to move the outer
							// reader past the nested message.
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject loaded = Read(existing, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject result;
							// The property is assigned only for a non-null result. Otherwise the
							// existing reference stays as it was.
							if ((result = loaded) != null)
								value.InventoryChanges = result;

							continue;
						}
					case 4:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Field 4 follows the same merge-into-existing pattern as field 3, for
							// QuestChanges.
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject existing = value.QuestChanges;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject loaded = Read(existing, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject result;
							if ((result = loaded) != null)
								value.QuestChanges = result;

							continue;
						}
					case 5:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Field 5 follows the same pattern for SocialChanges.
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject existing = value.SocialChanges;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject loaded = Read(existing, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject result;
							if ((result = loaded) != null)
								value.SocialChanges = result;

							continue;
						}
					case 6:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							string text;
							// Field 6 is a plain string. It is assigned only when non-null, and
							// the last occurrence wins.
							if ((text = reader.ReadString()) != null)
								value.EventOwnGroupId = text;

							continue;
						}
					case 7:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							string text;
							// Field 7 is handled the same way as field 6, for the other group's
							// id.
							if ((text = reader.ReadString()) != null)
								value.EventOtherGroupId = text;

							continue;
						}
					case 8:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							string text;
							// Field 8 is handled the same way, for LeagueGroupId.
							if ((text = reader.ReadString()) != null)
								value.LeagueGroupId = text;

							continue;
						}
					case 9:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Fields 9, 10 and 11 all hold LeaderboardScores and share one Read
							// overload. Each merges into its own existing property.
							global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores existing = value.LeagueGroupMembers;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores loaded = Read(existing, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores result;
							if ((result = loaded) != null)
								value.LeagueGroupMembers = result;

							continue;
						}
					case 10:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores existing = value.EventOwnGroupMembers;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores loaded = Read(existing, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores result;
							if ((result = loaded) != null)
								value.EventOwnGroupMembers = result;

							continue;
						}
					case 11:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores existing = value.EventOtherGroupMembers;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores loaded = Read(existing, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores result;
							if ((result = loaded) != null)
								value.EventOtherGroupMembers = result;

							continue;
						}
					case 12:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Field 12 merges ClanData the same way as the other single nested
							// messages.
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject existing = value.ClanData;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject loaded = Read(existing, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject result;
							if ((result = loaded) != null)
								value.ClanData = result;

							continue;
						}
					case 13:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// An existing list is appended to, not cleared. A new list is created
							// only when the property is null.
							global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject> list = value.PublicClanDatas;
							// Keeps the starting reference so the code can tell afterwards whether
							// the property needs assigning.
							global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject> original = list;
							if (list == null)
								list = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject>();

							// Captures the current field number, 13, so the loop below can consume
							// further items of the same field.
							int field = reader.FieldNumber;
							// A do-while loop is used because the header for the first item has
							// already been read. TryReadFieldHeader consumes the next header only
							// if it matches the field; otherwise it leaves that header for the
							// outer loop. For example, a stream with fields 13, 13, 15 adds two
							// items here, and 15 is then read by the outer loop. If field 13
							// appears again later, non-consecutively, this case runs again and
							// appends to the same list.
							do
							{
								global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject> target = list;
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								// Each element is read into a fresh object by passing null, so
								// items never share state with one another.
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject item = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								target.Add(item);
							} while (reader.TryReadFieldHeader(field));
							// If the list was the property's existing one, original becomes null
							// and no assignment happens. Example: PublicClanDatas is null, so a
							// new list is created; original (null) differs from list, so original
							// becomes the new list and is assigned below.
							original = (object)original == list ? null : list;

							if (original != null)
								value.PublicClanDatas = original;

							continue;
						}
					case 14:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Field 14 builds FriendPublicPlayerDatas with the same
							// append-or-create list pattern as field 13.
							global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject> list = value.FriendPublicPlayerDatas;
							global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject> original = list;
							if (list == null)
								list = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject>();

							int field = reader.FieldNumber;
							do
							{
								global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject> target = list;
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject item = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								target.Add(item);
							} while (reader.TryReadFieldHeader(field));
							original = (object)original == list ? null : list;

							if (original != null)
								value.FriendPublicPlayerDatas = original;

							continue;
						}
					case 15:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							string text;
							if ((text = reader.ReadString()) != null)
								value.JoinedClanId = text;

							continue;
						}
					case 16:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Field 16 is a repeated string. Each string is length-delimited on
							// its own, so no sub-item wrapping is needed.
							global::System.Collections.Generic.List<string> list = value.CompletedCampaignsToRemove;
							global::System.Collections.Generic.List<string> original = list;
							if (list == null)
								list = new global::System.Collections.Generic.List<string>();

							int field = reader.FieldNumber;
							do
							{
								// Unlike the single string fields, the value from ReadString is
								// added to the list without a null check.
								list.Add(reader.ReadString());
							} while (reader.TryReadFieldHeader(field));
							original = (object)original == list ? null : list;

							if (original != null)
								value.CompletedCampaignsToRemove = original;

							continue;
						}
					case 17:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Field 17 fills NewScoutTargets with the same list pattern as field
							// 13.
							global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> list = value.NewScoutTargets;
							global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> original = list;
							if (list == null)
								list = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>();

							int field = reader.FieldNumber;
							do
							{
								global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> target = list;
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject item = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								target.Add(item);
							} while (reader.TryReadFieldHeader(field));
							original = (object)original == list ? null : list;

							if (original != null)
								value.NewScoutTargets = original;

							continue;
						}
					case 18:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Field 18 uses the same element type as field 17 but fills
							// RemoveScoutTargets.
							global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> list = value.RemoveScoutTargets;
							global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> original = list;
							if (list == null)
								list = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>();

							int field = reader.FieldNumber;
							do
							{
								global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> target = list;
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject item = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								target.Add(item);
							} while (reader.TryReadFieldHeader(field));
							original = (object)original == list ? null : list;

							if (original != null)
								value.RemoveScoutTargets = original;

							continue;
						}
					case 19:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Field 19 is a map. Each entry arrives as its own nested message
							// holding a key and a value, and is read by the KeyValuePair overload
							// of Read.
							global::System.Collections.Generic.Dictionary<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool> dictionary = value.FrequentUpdateJobsToApply;
							global::System.Collections.Generic.Dictionary<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool> original = dictionary;
							if (dictionary == null)
								dictionary = new global::System.Collections.Generic.Dictionary<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool>();

							int field = reader.FieldNumber;
							do
							{
								global::System.Collections.Generic.Dictionary<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool> target = dictionary;
								// KeyValuePair is an immutable struct, so a default pair is passed
								// in and the overload returns the filled pair as a new value.
								global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool> emptyPair = default(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool>);
								global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool> pair = emptyPair;
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool> item = Read(pair, reader);
								// The pair is then added through ICollection<KeyValuePair>.Add.
								// Like Dictionary.Add, this throws ArgumentException when the key
								// is already present. A FrequentUpdateJob key repeated in the
								// stream, or already in an existing dictionary, therefore fails
								// the read instead of overwriting the entry.
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool>>)target).Add(item);
							} while (reader.TryReadFieldHeader(field));
							// Same reference test as for the lists. Only a newly created
							// dictionary is assigned back to the property.
							original = (object)original == dictionary ? null : dictionary;

							if (original != null)
								value.FrequentUpdateJobsToApply = original;

							continue;
						}
					case 20:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Read as a signed 64-bit varint and assigned as is. If the field
							// repeats, the last occurrence wins.
							long timestamp = reader.ReadInt64();
							value.MaintenanceStartTimestamp = timestamp;
							continue;
						}
					case 21:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// Fields 21 to 24 are plain 32-bit integers, assigned directly. A zero
							// on the wire is stored like any other value.
							intValue = reader.ReadInt32();
							value.TownItemsToAdd = intValue;
							continue;
						}
					case 22:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							intValue = reader.ReadInt32();
							value.TownItemsToRemove = intValue;
							continue;
						}
					case 23:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							intValue = reader.ReadInt32();
							value.IslandItemsToAdd = intValue;
							continue;
						}
					case 24:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							intValue = reader.ReadInt32();
							value.IslandItemsToRemove = intValue;
							continue;
						}
					// Field numbers with no case are skipped, so a stream that carries extra
					// fields still reads and those fields are dropped. The object is still created
					// first, so a message made only of unknown fields yields an empty instance
					// rather than null.
					default:
						{
							if ((object)value == null)
							{
								global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
								global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
								value = instance;
							}
							// SkipField uses the wire type from the header just read to consume
							// the payload. This break leaves only the switch; the while loop goes
							// on to the next header.
							reader.SkipField();
							break;
						}
				}
			}

			// Handles an empty message. If value was null and no field arrived, a new instance is
			// created here. As a result, Read never returns null.
			if ((object)value == null)
			{
				global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject instance = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject();
				global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
				value = instance;
			}

			return value;
		}
		/// <summary>
		/// Writes a FuseFlockerResultSharedDataObject as fields 1 to 6 in ascending order. value
		/// must be non-null, because GetType is called on it first.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject value, global::ProtoBuf.ProtoWriter writer)
		{
			// Only the exact declared type is accepted. An instance of a subclass is rejected by
			// ThrowUnexpectedSubtype before anything is written.
			if (((object)value).GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject))
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject), ((object)value).GetType());

			// Each nested message is written as a length-delimited field: the header with
			// WireType.String, then StartSubItem, the nested Write and EndSubItem. The token ties
			// EndSubItem back to its start so the length prefix covers exactly the nested bytes.
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
			if (inventoryChanges != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(inventoryChanges, writer);
				Write(inventoryChanges, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}

			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = value.QuestChanges;
			if (questChanges != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(questChanges, writer);
				Write(questChanges, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}

			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = value.SocialChanges;
			if (socialChanges != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(socialChanges, writer);
				Write(socialChanges, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}

			// Field 4 carries the UpdatedFlocker object. Like fields 1 to 3, it is skipped
			// entirely when null.
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject updatedFlocker = value.UpdatedFlocker;
			if (updatedFlocker != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(updatedFlocker, writer);
				Write(updatedFlocker, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}

			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult error = value.Error;
			// None is not written at all. A reader that finds no field 5 keeps its default, so
			// None must remain the zero value.
			if (error != global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.None)
			{

				// Each enum member is written as an explicit wire number rather than cast. For
				// example, NotEnoughCurrency produces the field 5 header with the Variant wire
				// type, followed by the varint 3.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				switch (error)
				{
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.None:
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
							break;
						}
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.NoFusionWithSelf:
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
							break;
						}
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.MaxLevel:
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
							break;
						}
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.NotEnoughCurrency:
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
							break;
						}
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.NotInEvolution:
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
							break;
						}
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.InvalidSourceOrTargetFlocker:
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
							break;
						}
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.SourceFlockerOnAdventure:
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
							break;
						}
					default:
						{
							// Any value outside the listed members reaches ThrowEnumException. By
							// then the field 5 header has already been written.
							global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, error);
							break;
						}
				}
			}

			// Field 6 is omitted only for null, so an empty string is still written.
			string errorText = value.ErrorText;
			if (errorText != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(errorText, writer);
			}
		}
	}
}
