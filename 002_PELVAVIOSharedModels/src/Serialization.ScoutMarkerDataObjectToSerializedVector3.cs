/*
 * Converts scout and clan data types to and from the protobuf wire format, using protobuf-net's
 * ProtoWriter and ProtoReader inside a TypeModel subclass. Each Write rejects subclasses and then
 * emits fields in ascending number order, leaving out null references and zero numbers. Each Read
 * loops over field headers, creates its object on the first field, assigns values by field number
 * and skips numbers it does not know. Nested messages go through the matching Read or Write
 * overload wrapped in StartSubItem and EndSubItem, so each Read must consume exactly its own
 * sub-item. A field number used by a Write must mean the same field in the matching Read, or
 * values land in the wrong property.
 */
using System;
using ProtoBuf.Meta;
using ProtoBuf;
namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Fills value, or a new instance when value is null, from the reader until ReadFieldHeader
		/// returns 0, which marks the end of the current message or sub-item. Fields may arrive in
		/// any order, and a repeated scalar field simply overwrites the earlier value.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.ScoutMarkerDataObject Read(global::PELVAVIO.Shared.vLatest.DTO.ScoutMarkerDataObject value, global::ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				// The object is created on the first field rather than up front, so a passed-in
				// instance is reused and later fields are merged into it.
				if (value == null)
				{
					value = new global::PELVAVIO.Shared.vLatest.DTO.ScoutMarkerDataObject();
					// Registers the new instance with the reader before its fields are filled.
					global::ProtoBuf.ProtoReader.NoteObject(value, reader);
				}
				switch (field)
				{
					case 1:
						{
							var balancingId = reader.ReadString();
							// Only a non-null string replaces the property, so the property's
							// existing value survives when the field yields no string.
							if (balancingId != null)
							{
								value.ScoutMarkerBalancingId = balancingId;
							}
							break;
						}
					case 2:
						value.PositionX = reader.ReadSingle();
						break;
					// For this type, field 3 is PositionZ and field 8 is PositionY, unlike the
					// mission type below, where 3 is PositionY and 4 is PositionZ.
					case 3:
						value.PositionZ = reader.ReadSingle();
						break;
					case 4:
						// The DateTime is decoded with protobuf-net's BclHelpers format, so the
						// writer must use the matching BclHelpers encoding.
						value.TimeToDestroy = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
						break;
					case 5:
						{
							// Incoming missions are appended to an existing list rather than
							// replacing it. For example, an object that already holds two missions
							// and reads three more ends up with five.
							var existing = value.ScoutMissions;
							var missions = existing ?? new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject>();
							var fieldNumber = reader.FieldNumber;
							// Each element is its own length-delimited sub-item. The do-while
							// keeps reading while TryReadFieldHeader finds the same field number
							// next, and leaves any other header for the outer loop to handle.
							do
							{
								var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								var mission = Read(default(global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject), reader);
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								missions.Add(mission);
							}
							while (reader.TryReadFieldHeader(fieldNumber));
							// The property is assigned only when a new list was created here. An
							// existing list has already been filled in place.
							if (!ReferenceEquals(existing, missions))
							{
								value.ScoutMissions = missions;
							}
							break;
						}
					case 6:
						value.IsScouted = reader.ReadBoolean();
						break;
					case 7:
						value.ZoneIndex = reader.ReadInt32();
						break;
					case 8:
						value.PositionY = reader.ReadSingle();
						break;
					// Unknown field numbers are skipped rather than rejected, so data carrying
					// extra fields still reads.
					default:
						reader.SkipField();
						break;
				}
			}
			// A message with no fields at all, such as one whose values were all zero when
			// written, still yields a fresh object. This means Read never returns null.
			if (value == null)
			{
				value = new global::PELVAVIO.Shared.vLatest.DTO.ScoutMarkerDataObject();
				global::ProtoBuf.ProtoReader.NoteObject(value, reader);
			}
			return value;
		}

		/// <summary>
		/// Writes a scout mission as a string in field 1 and X, Y and Z as fixed 32-bit floats in
		/// fields 2, 3 and 4. It must stay in step with the mission Read below.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject value, global::ProtoBuf.ProtoWriter writer)
		{
			// Only the exact type is accepted. A derived instance throws instead of being written
			// without its extra data.
			if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject), value.GetType());
			}
			var balancingId = value.ScoutMarkerBalancingId;
			if (balancingId != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(balancingId, writer);
			}
			var positionX = value.PositionX;
			// Zero values are omitted, and the comparison treats -0f as equal to 0f, so -0f is not
			// written either. NaN is not equal to 0f, so a NaN position is written.
			if (positionX != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
				global::ProtoBuf.ProtoWriter.WriteSingle(positionX, writer);
			}
			var positionY = value.PositionY;
			if (positionY != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
				global::ProtoBuf.ProtoWriter.WriteSingle(positionY, writer);
			}
			var positionZ = value.PositionZ;
			if (positionZ != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
				global::ProtoBuf.ProtoWriter.WriteSingle(positionZ, writer);
			}
		}

		/// <summary>
		/// Reads the mission fields written above. Field numbers 1 through 4 map to the same
		/// properties the mission Write uses, and an empty sub-item returns a new default mission.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject Read(global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject value, global::ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (value == null)
				{
					value = new global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject();
					global::ProtoBuf.ProtoReader.NoteObject(value, reader);
				}
				switch (field)
				{
					case 1:
						{
							var balancingId = reader.ReadString();
							if (balancingId != null)
							{
								value.ScoutMarkerBalancingId = balancingId;
							}
							break;
						}
					case 2:
						value.PositionX = reader.ReadSingle();
						break;
					case 3:
						value.PositionY = reader.ReadSingle();
						break;
					case 4:
						value.PositionZ = reader.ReadSingle();
						break;
					default:
						reader.SkipField();
						break;
				}
			}
			if (value == null)
			{
				value = new global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject();
				global::ProtoBuf.ProtoReader.NoteObject(value, reader);
			}
			return value;
		}

		/// <summary>
		/// Writes each dictionary entry as a repeated field 1 of nested messages. A null dictionary
		/// writes nothing, and an empty one also writes nothing, so both read back as no entries.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ClanContainer value, global::ProtoBuf.ProtoWriter writer)
		{
			if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.Generic.ClanContainer))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.ClanContainer), value.GetType());
			}
			var clans = value.Clans;
			if (clans != null)
			{
				foreach (var clan in clans)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					// The entry is passed to StartSubItem as null, whereas ClanRankEntry passes
					// its clan object. The entry's contents are written by the KeyValuePair
					// overload of Write.
					var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
					Write(clan, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}

		/// <summary>
		/// Rebuilds the clan dictionary from repeated field 1, with one key/value sub-item per
		/// entry. Any other field number is skipped.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.ClanContainer Read(global::PELVAVIO.Shared.vLatest.Generic.ClanContainer value, global::ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (value == null)
				{
					value = new global::PELVAVIO.Shared.vLatest.Generic.ClanContainer();
					global::ProtoBuf.ProtoReader.NoteObject(value, reader);
				}
				if (field == 1)
				{
					var existing = value.Clans;
					// Entries are added to the existing dictionary when there is one. Otherwise a
					// new Dictionary is created and assigned after the loop.
					var clans = existing ?? new global::System.Collections.Generic.Dictionary<global::System.String, global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject>();
					var fieldNumber = reader.FieldNumber;
					do
					{
						// Each entry is read through the collection interface's Add. On the
						// Dictionary created here, a key already present makes that Add throw, so
						// duplicate keys in the data are not merged.
						var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						var entry = Read(default(global::System.Collections.Generic.KeyValuePair<global::System.String, global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject>), reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<global::System.String, global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject>>)clans).Add(entry);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					// The property is set only when a new dictionary was made here.
					if (!ReferenceEquals(existing, clans))
					{
						value.Clans = clans;
					}
				}
				else
				{
					reader.SkipField();
				}
			}
			if (value == null)
			{
				value = new global::PELVAVIO.Shared.vLatest.Generic.ClanContainer();
				global::ProtoBuf.ProtoReader.NoteObject(value, reader);
			}
			return value;
		}

		/// <summary>
		/// Writes the rank as an unsigned varint in field 1 and the clan as a nested message in
		/// field 2. For example, rank 5 becomes a field-1 varint header followed by the byte 5,
		/// while rank 0 is omitted.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ClanRankEntry value, global::ProtoBuf.ProtoWriter writer)
		{
			if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.Generic.ClanRankEntry))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.ClanRankEntry), value.GetType());
			}
			var clanRank = value.ClanRank;
			if (clanRank != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(clanRank, writer);
			}
			var clan = value.Clan;
			if (clan != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				// The clan object is handed to StartSubItem along with the writer before its own
				// Write runs.
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(clan, writer);
				Write(clan, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads the rank and nested clan. A missing field leaves the corresponding property as the
		/// constructor set it.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.ClanRankEntry Read(global::PELVAVIO.Shared.vLatest.Generic.ClanRankEntry value, global::ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (value == null)
				{
					value = new global::PELVAVIO.Shared.vLatest.Generic.ClanRankEntry();
					global::ProtoBuf.ProtoReader.NoteObject(value, reader);
				}
				switch (field)
				{
					case 1:
						value.ClanRank = reader.ReadUInt32();
						break;
					case 2:
						{
							var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// The existing clan is passed in, so a second field 2 merges into the
							// same object instead of replacing it. The result is assigned back
							// only when it is non-null.
							var clan = Read(value.Clan, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if (clan != null)
							{
								value.Clan = clan;
							}
							break;
						}
					default:
						reader.SkipField();
						break;
				}
			}
			if (value == null)
			{
				value = new global::PELVAVIO.Shared.vLatest.Generic.ClanRankEntry();
				global::ProtoBuf.ProtoReader.NoteObject(value, reader);
			}
			return value;
		}

		/// <summary>
		/// Writes the three banner ids as signed varints in fields 1 to 3, omitting any id equal to
		/// 0.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ClanBanner value, global::ProtoBuf.ProtoWriter writer)
		{
			if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.Generic.ClanBanner))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.ClanBanner), value.GetType());
			}
			var iconId = value.IconID;
			// Because zero ids are not written, a banner with all ids at 0 becomes an empty
			// message and reads back as a new ClanBanner.
			if (iconId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(iconId, writer);
			}
			var patternId = value.PatternID;
			if (patternId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(patternId, writer);
			}
			var borderId = value.BorderID;
			if (borderId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(borderId, writer);
			}
		}

		/// <summary>
		/// Reads the banner ids by field number. Reading a field twice keeps the later value.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.ClanBanner Read(global::PELVAVIO.Shared.vLatest.Generic.ClanBanner value, global::ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (value == null)
				{
					value = new global::PELVAVIO.Shared.vLatest.Generic.ClanBanner();
					global::ProtoBuf.ProtoReader.NoteObject(value, reader);
				}
				switch (field)
				{
					case 1:
						value.IconID = reader.ReadInt32();
						break;
					case 2:
						value.PatternID = reader.ReadInt32();
						break;
					case 3:
						value.BorderID = reader.ReadInt32();
						break;
					default:
						reader.SkipField();
						break;
				}
			}
			if (value == null)
			{
				value = new global::PELVAVIO.Shared.vLatest.Generic.ClanBanner();
				global::ProtoBuf.ProtoReader.NoteObject(value, reader);
			}
			return value;
		}

		/// <summary>
		/// Writes the social id in field 1, the title as a varint in field 2, and the two XP
		/// counters in fields 3 and 4.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ClanMember value, global::ProtoBuf.ProtoWriter writer)
		{
			if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.Generic.ClanMember))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.ClanMember), value.GetType());
			}
			var socialId = value.SocialId;
			if (socialId != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(socialId, writer);
			}
			// A title whose enum value is zero is not written at all, and the reader then leaves
			// Title at the new object's default.
			var title = value.Title;
			if (title != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				// The title is written as a fixed wire number (Member 0, Officer 1, CoLeader 2,
				// Leader 3) rather than its raw enum value, so the wire format is tied to this
				// table.
				switch (title)
				{
					case global::PELVAVIO.Shared.vLatest.Generic.ClanTitle.Member:
						global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
						break;
					case global::PELVAVIO.Shared.vLatest.Generic.ClanTitle.Officer:
						global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
						break;
					case global::PELVAVIO.Shared.vLatest.Generic.ClanTitle.CoLeader:
						global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
						break;
					case global::PELVAVIO.Shared.vLatest.Generic.ClanTitle.Leader:
						global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
						break;
					// A title outside the four listed values throws instead of writing a number
					// the reader could not map.
					default:
						global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, title);
						break;
				}
			}
			var xpThisLevel = value.XPThisLevel;
			if (xpThisLevel != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(xpThisLevel, writer);
			}
			var xpLastLevel = value.XPLastLevel;
			if (xpLastLevel != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(xpLastLevel, writer);
			}
		}

		/// <summary>
		/// Reads a clan member, turning the wire number in field 2 back into a title through the
		/// same table the Write uses.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.ClanMember Read(global::PELVAVIO.Shared.vLatest.Generic.ClanMember value, global::ProtoBuf.ProtoReader reader)
		{
			global::PELVAVIO.Shared.vLatest.Generic.ClanTitle title = default;
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (value == null)
				{
					value = new global::PELVAVIO.Shared.vLatest.Generic.ClanMember();
					global::ProtoBuf.ProtoReader.NoteObject(value, reader);
				}
				switch (field)
				{
					case 1:
						{
							var socialId = reader.ReadString();
							if (socialId != null)
							{
								value.SocialId = socialId;
							}
							break;
						}
					case 2:
						{
							// For example, a raw 2 becomes CoLeader. Any value other than 0 to 3
							// throws through ThrowEnumException.
							var rawTitle = reader.ReadInt32();
							switch (rawTitle)
							{
								case 0:
									title = global::PELVAVIO.Shared.vLatest.Generic.ClanTitle.Member;
									break;
								case 1:
									title = global::PELVAVIO.Shared.vLatest.Generic.ClanTitle.Officer;
									break;
								case 2:
									title = global::PELVAVIO.Shared.vLatest.Generic.ClanTitle.CoLeader;
									break;
								case 3:
									title = global::PELVAVIO.Shared.vLatest.Generic.ClanTitle.Leader;
									break;
								default:
									reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.ClanTitle), rawTitle);
									break;
							}
							value.Title = title;
							break;
						}
					case 3:
						value.XPThisLevel = reader.ReadInt32();
						break;
					case 4:
						value.XPLastLevel = reader.ReadInt32();
						break;
					default:
						reader.SkipField();
						break;
				}
			}
			if (value == null)
			{
				value = new global::PELVAVIO.Shared.vLatest.Generic.ClanMember();
				global::ProtoBuf.ProtoReader.NoteObject(value, reader);
			}
			return value;
		}

		/// <summary>
		/// Writes X, Y and Z as fixed 32-bit floats in fields 1, 2 and 3. For example, (1.5, 0, 2)
		/// emits only fields 1 and 3.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.SerializedVector3 value, global::ProtoBuf.ProtoWriter writer)
		{
			if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.Generic.SerializedVector3))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.SerializedVector3), value.GetType());
			}
			var x = value.X;
			// Omitting zero components is safe because the reader creates a new vector and only
			// assigns the fields it finds.
			if (x != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
				global::ProtoBuf.ProtoWriter.WriteSingle(x, writer);
			}
			var y = value.Y;
			if (y != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
				global::ProtoBuf.ProtoWriter.WriteSingle(y, writer);
			}
			var z = value.Z;
			if (z != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
				global::ProtoBuf.ProtoWriter.WriteSingle(z, writer);
			}
		}

		/// <summary>
		/// Reads the vector components by field number. Components that are absent keep the values
		/// the constructor gave them.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.SerializedVector3 Read(global::PELVAVIO.Shared.vLatest.Generic.SerializedVector3 value, global::ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (value == null)
				{
					value = new global::PELVAVIO.Shared.vLatest.Generic.SerializedVector3();
					global::ProtoBuf.ProtoReader.NoteObject(value, reader);
				}
				switch (field)
				{
					case 1:
						value.X = reader.ReadSingle();
						break;
					case 2:
						value.Y = reader.ReadSingle();
						break;
					case 3:
						value.Z = reader.ReadSingle();
						break;
					default:
						reader.SkipField();
						break;
				}
			}
			// An empty sub-item, such as a vector written as (0, 0, 0), returns a new vector
			// rather than null.
			if (value == null)
			{
				value = new global::PELVAVIO.Shared.vLatest.Generic.SerializedVector3();
				global::ProtoBuf.ProtoReader.NoteObject(value, reader);
			}
			return value;
		}
	}
}
