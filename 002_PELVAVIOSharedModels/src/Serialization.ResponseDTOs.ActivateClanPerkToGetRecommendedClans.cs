/*
 * Serializes and deserializes ten clan response DTOs with protobuf-net's ProtoWriter and
 * ProtoReader, as Write/Read overload pairs on the partial Serialization type model. Each of these
 * DTOs carries exactly one member, a nested shared-data object, stored as length-delimited field
 * 1. Write frames it with StartSubItem/EndSubItem and passes it to the Write overload for the
 * nested type; Read mirrors this through the matching Read overload. Read accepts an existing
 * instance to merge into, or null, and always returns a non-null DTO. Each pair must match its
 * DTO's member and field number, since a field one side writes under another number is skipped by
 * the other side.
 */
namespace PELVAVIO.Shared.Models
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;
    
    
#pragma warning disable CS1591, CS0612, CS3021
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel {

	/// <summary>
	/// Emits the DTO's only member as field 1. A null ActivateClanPerkSharedData writes nothing, so
	/// the message is empty and Read returns a fresh DTO with that member left as its constructor
	/// sets it.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		// Exact-type check: an instance of any subclass is routed to ThrowUnexpectedSubtype
		// instead of being written, because this overload only handles the members of the declared
		// type.
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject typed = obj.ActivateClanPerkSharedData;
		if(typed != null)
		{
			// Field 1 with wire type String (length-delimited, wire type 2) encodes as the single
			// tag byte (1 << 3) | 2 = 0x0A.
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			// StartSubItem opens a length-prefixed frame for the nested message. EndSubItem must
			// be called with the same token after the nested Write so the length is completed;
			// otherwise the writer's framing stays unbalanced.
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Loops until ReadFieldHeader returns 0, which happens at the end of the current message or
	/// sub-item. When obj is null, a new DTO is created on the first field seen, or after the loop
	/// for empty input, so the caller never gets null back.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					// NoteObject registers the new instance with the reader for protobuf-net's
					// object tracking. It happens before the nested read, so the outer object is
					// registered ahead of anything the nested Read creates.
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO(), reader);
					// The current nested value is handed to Read so incoming fields merge into it
					// instead of replacing it. Calling Read on a DTO that already has nested data
					// therefore keeps any nested members the stream does not mention.
					var tmp = obj.ActivateClanPerkSharedData;
					// StartSubItem limits the reader to the nested message's length prefix, so the
					// nested loop stops at its end. EndSubItem then checks that exactly that many
					// bytes were consumed and restores the outer limit.
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					// Only a non-null result is assigned, so a nested Read that yields null never
					// clears a value the DTO already held.
					if(tmp != null) obj.ActivateClanPerkSharedData = tmp;
					break;
				// Unknown field numbers are skipped according to their wire type, so a message
				// with extra fields still loads. The DTO is created here too, so a message made
				// only of unknown fields still yields an instance.
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		// Reached with obj still null only when no field header was read, for example a
		// zero-length sub-item; a new registered instance is returned instead of null.
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO(), reader);
		return obj;
	}

	/// <summary>
	/// Same shape as the ActivateClanPerk pair. The nested EditClanSharedDataObject is the same
	/// type EditClanDataResponseDTO uses, so for equal data both DTOs produce identical bytes.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject typed = obj.EditClanSharedData;
		if(typed != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Mirrors the ActivateClanPerk Read for EditClanSharedData. Because the bytes match
	/// EditClanDataResponseDTO's, the caller must already know which of the two it is decoding.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO(), reader);
					var tmp = obj.EditClanSharedData;
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					if(tmp != null) obj.EditClanSharedData = tmp;
					break;
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO(), reader);
		return obj;
	}

	/// <summary>
	/// Writes CreateClanSharedData as field 1 when it is non-null; the type check and sub-item
	/// framing follow the pattern above.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject typed = obj.CreateClanSharedData;
		if(typed != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Creates the DTO lazily, merges field 1 into the existing CreateClanSharedData, skips any
	/// other field, and creates an instance for empty input.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO(), reader);
					var tmp = obj.CreateClanSharedData;
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					if(tmp != null) obj.CreateClanSharedData = tmp;
					break;
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO(), reader);
		return obj;
	}

	/// <summary>
	/// Shares its nested type and field number with ChangeClanMemberRoleResponseDTO, so the two
	/// serialize identically.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject typed = obj.EditClanSharedData;
		if(typed != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Reads field 1 into EditClanSharedData, merging into any existing value; a null nested result
	/// leaves the property untouched.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO(), reader);
					var tmp = obj.EditClanSharedData;
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					if(tmp != null) obj.EditClanSharedData = tmp;
					break;
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO(), reader);
		return obj;
	}

	/// <summary>
	/// Emits FetchClanSharedData as field 1. When it is null, the written message is zero bytes
	/// long.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject typed = obj.FetchClanSharedData;
		if(typed != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Merges field 1 into FetchClanSharedData and skips any other field. Empty input still returns
	/// a new registered DTO.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO(), reader);
					var tmp = obj.FetchClanSharedData;
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					if(tmp != null) obj.FetchClanSharedData = tmp;
					break;
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO(), reader);
		return obj;
	}

	/// <summary>
	/// Writes FetchRankedPublicClansSharedData as field 1 through that nested type's Write
	/// overload, framed as a sub-item.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject typed = obj.FetchRankedPublicClansSharedData;
		if(typed != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Reads field 1 into FetchRankedPublicClansSharedData, merging into any existing value. All
	/// other field numbers are skipped.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO(), reader);
					var tmp = obj.FetchRankedPublicClansSharedData;
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					if(tmp != null) obj.FetchRankedPublicClansSharedData = tmp;
					break;
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO(), reader);
		return obj;
	}

	/// <summary>
	/// Writes FetchSpecificClansSharedData as field 1. Its nested type differs from the
	/// public-clans variants, so its bytes are decoded by a different nested Read.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject typed = obj.FetchSpecificClansSharedData;
		if(typed != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Merges field 1 into FetchSpecificClansSharedData and keeps the existing value if the nested
	/// Read returns null.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO(), reader);
					var tmp = obj.FetchSpecificClansSharedData;
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					if(tmp != null) obj.FetchSpecificClansSharedData = tmp;
					break;
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO(), reader);
		return obj;
	}

	/// <summary>
	/// This DTO and the next two all carry FetchSpecificPublicClansSharedDataObject as field 1, so
	/// their wire forms match for equal data.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject typed = obj.FetchSpecificPublicClansSharedData;
		if(typed != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Reads field 1 through the FetchSpecificPublicClansSharedDataObject Read overload. Because of
	/// the shared encoding, the DTO type is fixed by which overload the caller picks, not by the
	/// bytes.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO(), reader);
					var tmp = obj.FetchSpecificPublicClansSharedData;
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					if(tmp != null) obj.FetchSpecificPublicClansSharedData = tmp;
					break;
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO(), reader);
		return obj;
	}

	/// <summary>
	/// Same encoding as FetchSpecificPublicClansResponseDTO. The filtered DTO has no extra members
	/// on the wire.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject typed = obj.FetchSpecificPublicClansSharedData;
		if(typed != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Identical decode path to the unfiltered public-clans Read. Only the type of the object
	/// created differs.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO(), reader);
					var tmp = obj.FetchSpecificPublicClansSharedData;
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					if(tmp != null) obj.FetchSpecificPublicClansSharedData = tmp;
					break;
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO(), reader);
		return obj;
	}

	/// <summary>
	/// Writes FetchSpecificPublicClansSharedData as field 1, exactly as the two public-clans DTOs
	/// above do.
	/// </summary>
	private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO obj, global::ProtoBuf.ProtoWriter writer)
	{
		if((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO), obj.GetType());
		global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject typed = obj.FetchSpecificPublicClansSharedData;
		if(typed != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			var token = ProtoWriter.StartSubItem(typed, writer);
			Write(typed, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Last of the shared-encoding trio: it merges field 1 into FetchSpecificPublicClansSharedData,
	/// skips unknown fields, and returns a new DTO for empty input.
	/// </summary>
	private static global::PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO obj, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field)
			{
				case 1:   
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO(), reader);
					var tmp = obj.FetchSpecificPublicClansSharedData;
					var token = ProtoReader.StartSubItem(reader);
					tmp = Read(tmp, reader);
					ProtoReader.EndSubItem(token, reader);
					if(tmp != null) obj.FetchSpecificPublicClansSharedData = tmp;
					break;
				default:
					if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO(), reader);
					reader.SkipField();
					break;
			}
		}
		// A zero-length message, for example a recommended-clans response written with a null
		// nested member, ends up here and returns a fresh instance.
		if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO(), reader);
		return obj;
	}
    }
#pragma warning restore CS1591, CS0612, CS3021
}
