/*
 * Serializes and deserializes ten response DTOs with protobuf-net, each of which carries one
 * nested shared data object in field 1 and nothing else. Each Write checks the exact runtime type
 * and then, only when the nested object is non-null, writes a length-delimited field 1 and passes
 * the nested object to the Write overload for its type between StartSubItem and EndSubItem. Each
 * Read walks field headers to the end of the current message, creates its DTO lazily and registers
 * it with NoteObject, skips every field other than 1, and merges field 1 into the existing nested
 * object through the Read overload for that type. A Read never returns null: input with no fields
 * still yields a new, registered DTO.
 */
using System;
using ProtoBuf;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Writes ClaimDailyTicketsResponseDTO as a message body with no outer tag or length; the
		/// caller frames it. The argument must not be null, because GetType on a null reference
		/// throws NullReferenceException before any byte is written.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			// The comparison is for the exact type, so a derived instance throws here instead of
			// being written as the base type with its extra members silently dropped.
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedData;
			// A null nested object writes nothing at all. On the way back in, Read then leaves the
			// property as it is: null on a fresh DTO, or the old value on a DTO being merged into.
			if ((genericSharedData = a.GenericSharedData) != null)
			{
				// Field 1 with wire type String (length-delimited) gives the tag byte (1 << 3) | 2
				// = 10, that is 0x0A, and a length prefix for the nested bytes follows.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				// StartSubItem opens a length-prefixed scope for the nested message. The returned
				// token must reach the matching EndSubItem, which completes the length once the
				// nested size is known.
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(genericSharedData, b);
				// Overload resolution picks the Write for GenericSharedDataObject from the
				// variable's static type, so the nested body is written by that type's own writer
				// inside the open scope.
				Write(genericSharedData, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads one ClaimDailyTicketsResponseDTO from the current message scope. Passing an
		/// existing instance as a merges into it; passing null builds a new one. Example: input
		/// holding only field 5 as a varint makes the first header 5, which creates the DTO, skips
		/// the varint, reads header 0 and returns the DTO with GenericSharedData still null.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			// ReadFieldHeader returns the field number, or 0 at the end of the stream or of the
			// enclosing sub-item's length. This is why the loop stops at the right place even when
			// the message is nested inside another.
			while ((num = b.ReadFieldHeader()) > 0)
			{
				// Any field number other than 1 is unknown to this type and is discarded, so data
				// written by a layout with more fields can still be read.
				if (num != 1)
				{
					// The DTO is created on the first field of either kind, not before the loop.
					// This keeps a caller-supplied instance and avoids making a second one when a
					// is already set.
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO();
						// The new instance is registered with the reader before any nested data is
						// read, so the reader's object tracking sees the parent before its
						// children.
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					// SkipField uses the wire type from the header just read to consume exactly
					// that field's payload, which leaves the reader on the next header.
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					// The current nested value is passed into the nested Read so that a repeated
					// field 1 merges into the object from the earlier occurrence, following
					// protobuf merge rules, instead of replacing it.
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject = a.GenericSharedData;
					// StartSubItem reads the length prefix and limits the reader to those bytes.
					// The nested Read's own header loop therefore ends at the nested message's end
					// rather than consuming the outer fields.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					genericSharedDataObject = Read(genericSharedDataObject, b);
					// EndSubItem closes the limit opened by the token and returns the reader to
					// the outer message, where the loop continues with the next outer header.
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject2;
					// The property is only overwritten with a non-null result, so a nested reader
					// that yields null cannot clear a value that was already set.
					if ((genericSharedDataObject2 = genericSharedDataObject) != null)
					{
						a.GenericSharedData = genericSharedDataObject2;
					}
				}
			}
			// Reached with a still null only when the loop saw no fields at all. Example: a
			// zero-length payload makes the first ReadFieldHeader return 0, and a new, registered,
			// empty DTO is returned here.
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
		/// <summary>
		/// Writes GetAcceptedFriendsResponseDTO with the same single field 1, here holding a
		/// FetchFriendsSharedDataObject. The recommended-friends and specific-friends responses use
		/// the same nested type in the same field, so equal payloads give identical bytes for all
		/// three.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject fetchFriendsSharedData;
			// When FetchFriendsSharedData is null, the output for this DTO is empty: zero bytes,
			// which Read turns back into a new DTO with a null property.
			if ((fetchFriendsSharedData = a.FetchFriendsSharedData) != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(fetchFriendsSharedData, b);
				Write(fetchFriendsSharedData, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads GetAcceptedFriendsResponseDTO using the same loop as the other readers. A
		/// caller-supplied a is kept and filled in place, and null input yields a new instance.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					// Starting from the DTO's current FetchFriendsSharedData makes two field-1
					// occurrences in one message combine. For example, a first occurrence sets
					// part of the nested object and a second one adds to that same object.
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject fetchFriendsSharedDataObject = a.FetchFriendsSharedData;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					fetchFriendsSharedDataObject = Read(fetchFriendsSharedDataObject, b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject fetchFriendsSharedDataObject2;
					if ((fetchFriendsSharedDataObject2 = fetchFriendsSharedDataObject) != null)
					{
						a.FetchFriendsSharedData = fetchFriendsSharedDataObject2;
					}
				}
			}
			// No header before the end of the message, so the DTO is built here. This guarantees a
			// non-null return for callers that dereference the result.
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
		/// <summary>
		/// Writes ClaimDailyLoginRewardResponseDTO, whose only serialized member is
		/// UpdateDailyLoginCalenderSharedData in field 1 as a length-delimited sub-message.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			// A subtype passed in here is rejected by ThrowUnexpectedSubtype, which reports both
			// the expected type and the actual one.
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject updateDailyLoginCalenderSharedData;
			if ((updateDailyLoginCalenderSharedData = a.UpdateDailyLoginCalenderSharedData) != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(updateDailyLoginCalenderSharedData, b);
				Write(updateDailyLoginCalenderSharedData, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads ClaimDailyLoginRewardResponseDTO. Unknown fields are skipped, and field 1 is read
		/// through the nested type's Read inside a length-limited scope.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				// Fields other than 1 can appear in any order and number. Each one is consumed by
				// SkipField, and a first one still creates the DTO.
				if (num != 1)
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject updateDailyLoginCalenderSharedDataObject = a.UpdateDailyLoginCalenderSharedData;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					// The nested reader receives the existing calendar object, or null on a fresh
					// DTO, and its result is assigned back only when it is non-null.
					updateDailyLoginCalenderSharedDataObject = Read(updateDailyLoginCalenderSharedDataObject, b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject updateDailyLoginCalenderSharedDataObject2;
					if ((updateDailyLoginCalenderSharedDataObject2 = updateDailyLoginCalenderSharedDataObject) != null)
					{
						a.UpdateDailyLoginCalenderSharedData = updateDailyLoginCalenderSharedDataObject2;
					}
				}
			}
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
		/// <summary>
		/// Writes GetPlayerChatDataResponseDTO, with PlayerChatInfo as field 1. The order of
		/// WriteFieldHeader, StartSubItem, nested Write and EndSubItem must not change, because the
		/// header has to come before the length-prefixed body.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject playerChatInfo;
			if ((playerChatInfo = a.PlayerChatInfo) != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(playerChatInfo, b);
				Write(playerChatInfo, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads GetPlayerChatDataResponseDTO. The returned reference is a when a was non-null, so
		/// callers that merge can ignore the return value or reassign it.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					// The previous PlayerChatInfo is read first so that a later field 1 in the
					// same message merges into it rather than starting over.
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject playerChatInfoSharedDataObject = a.PlayerChatInfo;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					playerChatInfoSharedDataObject = Read(playerChatInfoSharedDataObject, b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject playerChatInfoSharedDataObject2;
					if ((playerChatInfoSharedDataObject2 = playerChatInfoSharedDataObject) != null)
					{
						a.PlayerChatInfo = playerChatInfoSharedDataObject2;
					}
				}
			}
			// Covers a message that carries no fields: a new DTO is created and registered so the
			// result is never null.
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
		/// <summary>
		/// Writes GetRecommendedFriendsResponseDTO. Its bytes match the accepted-friends and
		/// specific-friends responses, so the type is known from the context the bytes arrive in,
		/// not from the payload.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject fetchFriendsSharedData;
			if ((fetchFriendsSharedData = a.FetchFriendsSharedData) != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(fetchFriendsSharedData, b);
				Write(fetchFriendsSharedData, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads GetRecommendedFriendsResponseDTO. Because the layout matches the other two friends
		/// responses, these bytes also read without error as either of those types.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					// Skipping keeps the reader aligned. Without it the next ReadFieldHeader would
					// start inside the skipped field's payload.
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					// The existing FetchFriendsSharedData is the merge target for the nested Read,
					// and it is left null on a fresh DTO until field 1 is read.
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject fetchFriendsSharedDataObject = a.FetchFriendsSharedData;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					fetchFriendsSharedDataObject = Read(fetchFriendsSharedDataObject, b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject fetchFriendsSharedDataObject2;
					if ((fetchFriendsSharedDataObject2 = fetchFriendsSharedDataObject) != null)
					{
						a.FetchFriendsSharedData = fetchFriendsSharedDataObject2;
					}
				}
			}
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
		/// <summary>
		/// Writes GetSpecificFriendsResponseDTO with field 1 holding FetchFriendsSharedData, the
		/// same layout as the other two friends responses.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject fetchFriendsSharedData;
			if ((fetchFriendsSharedData = a.FetchFriendsSharedData) != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(fetchFriendsSharedData, b);
				Write(fetchFriendsSharedData, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads GetSpecificFriendsResponseDTO. Header 1 goes into the nested reader, and any other
		/// header is skipped after the DTO is created.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject fetchFriendsSharedDataObject = a.FetchFriendsSharedData;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					fetchFriendsSharedDataObject = Read(fetchFriendsSharedDataObject, b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject fetchFriendsSharedDataObject2;
					// Assigning only non-null results means an empty nested read keeps whatever
					// FetchFriendsSharedData the DTO already had.
					if ((fetchFriendsSharedDataObject2 = fetchFriendsSharedDataObject) != null)
					{
						a.FetchFriendsSharedData = fetchFriendsSharedDataObject2;
					}
				}
			}
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
		/// <summary>
		/// Writes RemoveAcceptedFriendsResponseDTO using GenericSharedDataObject in field 1, the
		/// same nested type and field number as ClaimDailyTicketsResponseDTO, so the two encode
		/// alike.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedData;
			if ((genericSharedData = a.GenericSharedData) != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(genericSharedData, b);
				Write(genericSharedData, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads RemoveAcceptedFriendsResponseDTO. Its bytes are indistinguishable from a
		/// ClaimDailyTicketsResponseDTO carrying the same nested object.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					// Reusing the current GenericSharedData lets repeated field-1 occurrences
					// merge, matching the handling in the ClaimDailyTickets reader.
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject = a.GenericSharedData;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					genericSharedDataObject = Read(genericSharedDataObject, b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject2;
					if ((genericSharedDataObject2 = genericSharedDataObject) != null)
					{
						a.GenericSharedData = genericSharedDataObject2;
					}
				}
			}
			// With no fields in the input, a new RemoveAcceptedFriendsResponseDTO is registered
			// and returned.
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
		/// <summary>
		/// Writes SpawnCampaignResponseDTO, whose only serialized member is SpawnCampaignSharedData
		/// in field 1.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject spawnCampaignSharedData;
			// A null SpawnCampaignSharedData produces an empty body, and reading it back gives a
			// DTO whose property is still null.
			if ((spawnCampaignSharedData = a.SpawnCampaignSharedData) != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(spawnCampaignSharedData, b);
				Write(spawnCampaignSharedData, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads SpawnCampaignResponseDTO. The loop stops at header 0, which marks the end of the
		/// stream or of this message's length when it is nested.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					// The DTO's current SpawnCampaignSharedData is the starting point for the
					// nested read, so earlier values are merged into, not discarded.
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject spawnCampaignSharedDataObject = a.SpawnCampaignSharedData;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					spawnCampaignSharedDataObject = Read(spawnCampaignSharedDataObject, b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject spawnCampaignSharedDataObject2;
					if ((spawnCampaignSharedDataObject2 = spawnCampaignSharedDataObject) != null)
					{
						a.SpawnCampaignSharedData = spawnCampaignSharedDataObject2;
					}
				}
			}
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
		/// <summary>
		/// Writes BuyShopOfferWithSpecificSlotAndCountResponseDTO, with BuyShopOfferSharedData as
		/// its single length-delimited field 1.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			// Only this exact DTO type is accepted. Any derived instance throws before its header
			// is written.
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject buyShopOfferSharedData;
			if ((buyShopOfferSharedData = a.BuyShopOfferSharedData) != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(buyShopOfferSharedData, b);
				Write(buyShopOfferSharedData, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads BuyShopOfferWithSpecificSlotAndCountResponseDTO. Example: bytes 0A 00 give header
		/// 1 and a nested length of 0, so the nested reader runs on an empty scope and its non-null
		/// result, if any, becomes BuyShopOfferSharedData.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					// The existing BuyShopOfferSharedData, which is null on a fresh DTO, is handed
					// to the nested Read as its merge target.
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject buyShopOfferSharedDataObject = a.BuyShopOfferSharedData;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					buyShopOfferSharedDataObject = Read(buyShopOfferSharedDataObject, b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject buyShopOfferSharedDataObject2;
					if ((buyShopOfferSharedDataObject2 = buyShopOfferSharedDataObject) != null)
					{
						a.BuyShopOfferSharedData = buyShopOfferSharedDataObject2;
					}
				}
			}
			// Empty input ends here with a new DTO, so the caller always gets an object back.
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
		/// <summary>
		/// Writes SetSocialPlayerNameResponseDTO, whose single serialized member is
		/// SetPlayerNameSharedData in field 1, framed by StartSubItem and EndSubItem.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO a, global::ProtoBuf.ProtoWriter b)
		{
			object obj = a;
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO), obj.GetType());
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject setPlayerNameSharedData;
			// The field is written only when SetPlayerNameSharedData is non-null. A null value
			// leaves the message body empty.
			if ((setPlayerNameSharedData = a.SetPlayerNameSharedData) != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(setPlayerNameSharedData, b);
				Write(setPlayerNameSharedData, b);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}
		/// <summary>
		/// Reads SetSocialPlayerNameResponseDTO the same way as the other readers: lazy creation
		/// with NoteObject, SkipField for unknown numbers, and a merging nested read for field 1.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO a, global::ProtoBuf.ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO instance = new global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance, b);
						a = instance;
					}
					b.SkipField();
				}
				else
				{
					if (a == null)
					{
						global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO instance2 = new global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO();
						global::ProtoBuf.ProtoReader.NoteObject(instance2, b);
						a = instance2;
					}
					// The current SetPlayerNameSharedData is passed in so a repeated field 1
					// merges into it, and it is replaced only by a non-null result.
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject setPlayerNameSharedDataObject = a.SetPlayerNameSharedData;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					setPlayerNameSharedDataObject = Read(setPlayerNameSharedDataObject, b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject setPlayerNameSharedDataObject2;
					if ((setPlayerNameSharedDataObject2 = setPlayerNameSharedDataObject) != null)
					{
						a.SetPlayerNameSharedData = setPlayerNameSharedDataObject2;
					}
				}
			}
			// A message with no fields still returns a new, registered
			// SetSocialPlayerNameResponseDTO rather than null.
			if (a == null)
			{
				global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO instance3 = new global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO();
				global::ProtoBuf.ProtoReader.NoteObject(instance3, b);
				a = instance3;
			}
			return a;
		}
	}
}
