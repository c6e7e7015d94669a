/*
 * Converts a set of league, messaging, server-time and login-calendar response objects to and from
 * the protobuf wire format, as part of a hand-written protobuf-net TypeModel. Every Write first
 * rejects subclasses. It then emits the object's single nested payload as field 1, a
 * length-delimited sub-message, and omits it when the payload is null. Every Read loops over field
 * headers until the current message ends, creating the target only when needed and registering it
 * with the reader. It merges field 1 into any existing payload through the matching nested Read
 * overload, skips unknown fields, and returns an empty instance for an empty message.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.DTO.Misc;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
	{
		/// <summary>
		/// Builds or fills a competitors response from the reader. If obj is null, a new instance
		/// is made on the first field seen, or after the loop if there were no fields, so the
		/// result is never null.
		/// </summary>
		private static GetCompetitorsResponseDTO Read(GetCompetitorsResponseDTO obj, ProtoReader reader)
		{
			int num;
			// ReadFieldHeader returns 0 at the end of the current message, or at the end of the
			// enclosing sub-item when called from a nested read, which ends the loop.
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				// Only field 1 is known here. Any other field number is consumed with SkipField so
				// that newer senders with extra fields can still be read.
				if (num != 1)
				{
					// The instance is created lazily and passed to NoteObject before any nested
					// data is read, so the reader's object tracking knows about it first.
					if (obj == null)
					{
						GetCompetitorsResponseDTO obj2 = new GetCompetitorsResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						GetCompetitorsResponseDTO obj2 = new GetCompetitorsResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					// The current payload, possibly null, is handed to the nested Read so that a
					// repeated field 1 merges into the same object instead of replacing it.
					FetchCompetitorsRequestSharedDataObject fetchCompetitorsRequestSharedData = obj.FetchCompetitorsRequestSharedData;
					// The token from StartSubItem limits the reader to the nested message's
					// length, and it must be passed to EndSubItem afterwards to restore the outer
					// position.
					SubItemToken token = ProtoReader.StartSubItem(reader);
					FetchCompetitorsRequestSharedDataObject fetchCompetitorsRequestSharedDataObject = Serialization.Read(fetchCompetitorsRequestSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					fetchCompetitorsRequestSharedData = fetchCompetitorsRequestSharedDataObject;
					// A null result leaves the existing property unchanged rather than clearing
					// it.
					if (fetchCompetitorsRequestSharedData != null)
					{
						obj.FetchCompetitorsRequestSharedData = fetchCompetitorsRequestSharedData;
					}
				}
			}
			// Reached when the stream had no fields at all, for example a zero-length message, so
			// callers still receive an empty response object.
			if (obj == null)
			{
				GetCompetitorsResponseDTO obj2 = new GetCompetitorsResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// Writes a league setup response. obj must not be null, because GetType is called on it
		/// before anything is written.
		/// </summary>
		private static void Write(GetCurrentLeagueSetupResponseDTO obj, ProtoWriter writer)
		{
			// Only the exact type is accepted. A subclass would carry members this method does not
			// write, so ThrowUnexpectedSubtype is raised instead of silently losing data.
			if (obj.GetType() != typeof(GetCurrentLeagueSetupResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(GetCurrentLeagueSetupResponseDTO), obj.GetType());
			}
			FinishLeagueSharedDataObject finishLeagueSharedData = obj.FinishLeagueSharedData;
			// A null payload writes nothing, and on reading, the missing field leaves the property
			// at whatever the new instance holds.
			if (finishLeagueSharedData != null)
			{
				// Field 1 with WireType.String means a length-delimited value, so its key byte is
				// (1 << 3) | 2 = 0x0A, followed by the length and the nested bytes.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				// StartSubItem and EndSubItem bracket the nested message so that the writer can
				// record its length. The token ties the two calls together and they must stay
				// paired in this order.
				SubItemToken token = ProtoWriter.StartSubItem(finishLeagueSharedData, writer);
				Serialization.Write(finishLeagueSharedData, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Mirrors the Write above: field 1 becomes FinishLeagueSharedData, other fields are
		/// skipped, and a new instance is created if obj is null.
		/// </summary>
		private static GetCurrentLeagueSetupResponseDTO Read(GetCurrentLeagueSetupResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (obj == null)
					{
						GetCurrentLeagueSetupResponseDTO obj2 = new GetCurrentLeagueSetupResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						GetCurrentLeagueSetupResponseDTO obj2 = new GetCurrentLeagueSetupResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					// The existing value, possibly null, is passed on so that the nested reader
					// can fill it in place.
					FinishLeagueSharedDataObject finishLeagueSharedData = obj.FinishLeagueSharedData;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					FinishLeagueSharedDataObject finishLeagueSharedDataObject = Serialization.Read(finishLeagueSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					finishLeagueSharedData = finishLeagueSharedDataObject;
					if (finishLeagueSharedData != null)
					{
						obj.FinishLeagueSharedData = finishLeagueSharedData;
					}
				}
			}
			if (obj == null)
			{
				GetCurrentLeagueSetupResponseDTO obj2 = new GetCurrentLeagueSetupResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// Writes a PvP opponents response as an optional field 1 sub-message. Nothing is written
		/// when the payload is null.
		/// </summary>
		private static void Write(GetLeaguePvPOpponentsResponseDTO obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(GetLeaguePvPOpponentsResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(GetLeaguePvPOpponentsResponseDTO), obj.GetType());
			}
			GetLeaguePvPOpponentsSharedDataObject getLeaguePvPOpponentsSharedData = obj.GetLeaguePvPOpponentsSharedData;
			if (getLeaguePvPOpponentsSharedData != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(getLeaguePvPOpponentsSharedData, writer);
				Serialization.Write(getLeaguePvPOpponentsSharedData, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads a PvP opponents response. For input 0A 00, field 1 arrives with zero length, and
		/// the nested Read runs on an empty sub-item.
		/// </summary>
		private static GetLeaguePvPOpponentsResponseDTO Read(GetLeaguePvPOpponentsResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (obj == null)
					{
						GetLeaguePvPOpponentsResponseDTO obj2 = new GetLeaguePvPOpponentsResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						GetLeaguePvPOpponentsResponseDTO obj2 = new GetLeaguePvPOpponentsResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					GetLeaguePvPOpponentsSharedDataObject getLeaguePvPOpponentsSharedData = obj.GetLeaguePvPOpponentsSharedData;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					GetLeaguePvPOpponentsSharedDataObject getLeaguePvPOpponentsSharedDataObject = Serialization.Read(getLeaguePvPOpponentsSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					getLeaguePvPOpponentsSharedData = getLeaguePvPOpponentsSharedDataObject;
					if (getLeaguePvPOpponentsSharedData != null)
					{
						obj.GetLeaguePvPOpponentsSharedData = getLeaguePvPOpponentsSharedData;
					}
				}
			}
			if (obj == null)
			{
				GetLeaguePvPOpponentsResponseDTO obj2 = new GetLeaguePvPOpponentsResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// Writes a join-league response, whose FinishLeagueSharedData property is of type
		/// JoinLeagueSharedDataObject and is encoded as field 1.
		/// </summary>
		private static void Write(JoinCurrentLeagueResponseDTO obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(JoinCurrentLeagueResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(JoinCurrentLeagueResponseDTO), obj.GetType());
			}
			JoinLeagueSharedDataObject finishLeagueSharedData = obj.FinishLeagueSharedData;
			if (finishLeagueSharedData != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(finishLeagueSharedData, writer);
				Serialization.Write(finishLeagueSharedData, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads a join-league response. Field 1 is decoded with the JoinLeagueSharedDataObject
		/// overload, matching the property's declared type.
		/// </summary>
		private static JoinCurrentLeagueResponseDTO Read(JoinCurrentLeagueResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (obj == null)
					{
						JoinCurrentLeagueResponseDTO obj2 = new JoinCurrentLeagueResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						JoinCurrentLeagueResponseDTO obj2 = new JoinCurrentLeagueResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					JoinLeagueSharedDataObject finishLeagueSharedData = obj.FinishLeagueSharedData;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					JoinLeagueSharedDataObject joinLeagueSharedDataObject = Serialization.Read(finishLeagueSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					finishLeagueSharedData = joinLeagueSharedDataObject;
					if (finishLeagueSharedData != null)
					{
						obj.FinishLeagueSharedData = finishLeagueSharedData;
					}
				}
			}
			if (obj == null)
			{
				JoinCurrentLeagueResponseDTO obj2 = new JoinCurrentLeagueResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// This response has no serialized members, so after the subtype check the write produces
		/// zero bytes.
		/// </summary>
		private static void Write(SubmitMatchmakingParametersResponseDTO obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(SubmitMatchmakingParametersResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(SubmitMatchmakingParametersResponseDTO), obj.GetType());
			}
		}

		/// <summary>
		/// Because no field is known for this type, every field present is skipped. The result is
		/// always an empty instance, created on the first field or after the loop.
		/// </summary>
		private static SubmitMatchmakingParametersResponseDTO Read(SubmitMatchmakingParametersResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				// Creation happens inside the loop as in the other readers, so the object is noted
				// before any skipping takes place.
				if (obj == null)
				{
					SubmitMatchmakingParametersResponseDTO obj2 = new SubmitMatchmakingParametersResponseDTO();
					ProtoReader.NoteObject(obj2, reader);
					obj = obj2;
				}
				reader.SkipField();
			}
			if (obj == null)
			{
				SubmitMatchmakingParametersResponseDTO obj2 = new SubmitMatchmakingParametersResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// Writes a fetch-messages response. Its payload type, ReadMessageSharedDataObject, is the
		/// same one the read-messages response uses, so both encode field 1 identically.
		/// </summary>
		private static void Write(FetchMessagesResponseDTO obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(FetchMessagesResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(FetchMessagesResponseDTO), obj.GetType());
			}
			ReadMessageSharedDataObject readMessageSharedData = obj.ReadMessageSharedData;
			if (readMessageSharedData != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(readMessageSharedData, writer);
				Serialization.Write(readMessageSharedData, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads a fetch-messages response, merging field 1 into any existing
		/// ReadMessageSharedData.
		/// </summary>
		private static FetchMessagesResponseDTO Read(FetchMessagesResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (obj == null)
					{
						FetchMessagesResponseDTO obj2 = new FetchMessagesResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						FetchMessagesResponseDTO obj2 = new FetchMessagesResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					// The same nested Read overload is used for ReadMessagesResponseDTO, so a
					// change to that overload affects both responses.
					ReadMessageSharedDataObject readMessageSharedData = obj.ReadMessageSharedData;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					ReadMessageSharedDataObject readMessageSharedDataObject = Serialization.Read(readMessageSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					readMessageSharedData = readMessageSharedDataObject;
					if (readMessageSharedData != null)
					{
						obj.ReadMessageSharedData = readMessageSharedData;
					}
				}
			}
			if (obj == null)
			{
				FetchMessagesResponseDTO obj2 = new FetchMessagesResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// Writes a read-messages response with the same field-1 layout as the fetch-messages
		/// response.
		/// </summary>
		private static void Write(ReadMessagesResponseDTO obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(ReadMessagesResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(ReadMessagesResponseDTO), obj.GetType());
			}
			ReadMessageSharedDataObject readMessageSharedData = obj.ReadMessageSharedData;
			if (readMessageSharedData != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(readMessageSharedData, writer);
				Serialization.Write(readMessageSharedData, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads a read-messages response. Fields other than 1 are skipped, and a repeated field 1
		/// merges into the same payload.
		/// </summary>
		private static ReadMessagesResponseDTO Read(ReadMessagesResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (obj == null)
					{
						ReadMessagesResponseDTO obj2 = new ReadMessagesResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						ReadMessagesResponseDTO obj2 = new ReadMessagesResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					ReadMessageSharedDataObject readMessageSharedData = obj.ReadMessageSharedData;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					ReadMessageSharedDataObject readMessageSharedDataObject = Serialization.Read(readMessageSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					readMessageSharedData = readMessageSharedDataObject;
					if (readMessageSharedData != null)
					{
						obj.ReadMessageSharedData = readMessageSharedData;
					}
				}
			}
			if (obj == null)
			{
				ReadMessagesResponseDTO obj2 = new ReadMessagesResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// Writes a remove-messages response whose payload is a GenericSharedDataObject, encoded as
		/// field 1 when present.
		/// </summary>
		private static void Write(RemoveMessagesResponseDTO obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(RemoveMessagesResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(RemoveMessagesResponseDTO), obj.GetType());
			}
			GenericSharedDataObject genericSharedData = obj.GenericSharedData;
			if (genericSharedData != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(genericSharedData, writer);
				Serialization.Write(genericSharedData, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads a remove-messages response, decoding field 1 through the GenericSharedDataObject
		/// overload that the send-messages reader also uses.
		/// </summary>
		private static RemoveMessagesResponseDTO Read(RemoveMessagesResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (obj == null)
					{
						RemoveMessagesResponseDTO obj2 = new RemoveMessagesResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						RemoveMessagesResponseDTO obj2 = new RemoveMessagesResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					GenericSharedDataObject genericSharedData = obj.GenericSharedData;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					GenericSharedDataObject genericSharedDataObject = Serialization.Read(genericSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					genericSharedData = genericSharedDataObject;
					if (genericSharedData != null)
					{
						obj.GenericSharedData = genericSharedData;
					}
				}
			}
			if (obj == null)
			{
				RemoveMessagesResponseDTO obj2 = new RemoveMessagesResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// Writes a send-messages response with the same layout as the remove-messages response, so
		/// their bytes cannot be told apart without knowing the expected type.
		/// </summary>
		private static void Write(SendMessagesResponseDTO obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(SendMessagesResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(SendMessagesResponseDTO), obj.GetType());
			}
			GenericSharedDataObject genericSharedData = obj.GenericSharedData;
			if (genericSharedData != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(genericSharedData, writer);
				Serialization.Write(genericSharedData, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads a send-messages response. The caller must know the target type, because the wire
		/// data matches the remove-messages response.
		/// </summary>
		private static SendMessagesResponseDTO Read(SendMessagesResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (obj == null)
					{
						SendMessagesResponseDTO obj2 = new SendMessagesResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						SendMessagesResponseDTO obj2 = new SendMessagesResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					GenericSharedDataObject genericSharedData = obj.GenericSharedData;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					GenericSharedDataObject genericSharedDataObject = Serialization.Read(genericSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					genericSharedData = genericSharedDataObject;
					if (genericSharedData != null)
					{
						obj.GenericSharedData = genericSharedData;
					}
				}
			}
			if (obj == null)
			{
				SendMessagesResponseDTO obj2 = new SendMessagesResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// Writes a server-time response, with its FetchServerTimeSharedData payload encoded as
		/// field 1.
		/// </summary>
		private static void Write(FetchServerTimeResponseDTO obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(FetchServerTimeResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(FetchServerTimeResponseDTO), obj.GetType());
			}
			FetchServerTimeSharedDataObject fetchServerTimeSharedData = obj.FetchServerTimeSharedData;
			if (fetchServerTimeSharedData != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(fetchServerTimeSharedData, writer);
				Serialization.Write(fetchServerTimeSharedData, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads a server-time response. Unknown fields are skipped, and an empty message yields a
		/// new instance with no payload set.
		/// </summary>
		private static FetchServerTimeResponseDTO Read(FetchServerTimeResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (obj == null)
					{
						FetchServerTimeResponseDTO obj2 = new FetchServerTimeResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						FetchServerTimeResponseDTO obj2 = new FetchServerTimeResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					FetchServerTimeSharedDataObject fetchServerTimeSharedData = obj.FetchServerTimeSharedData;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					FetchServerTimeSharedDataObject fetchServerTimeSharedDataObject = Serialization.Read(fetchServerTimeSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					fetchServerTimeSharedData = fetchServerTimeSharedDataObject;
					if (fetchServerTimeSharedData != null)
					{
						obj.FetchServerTimeSharedData = fetchServerTimeSharedData;
					}
				}
			}
			if (obj == null)
			{
				FetchServerTimeResponseDTO obj2 = new FetchServerTimeResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}

		/// <summary>
		/// Writes a daily login calendar response, with its UpdateDailyLoginCalenderSharedData
		/// payload encoded as field 1 when it is not null.
		/// </summary>
		private static void Write(GetDailyLoginCalendarResponseDTO obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(GetDailyLoginCalendarResponseDTO))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(GetDailyLoginCalendarResponseDTO), obj.GetType());
			}
			UpdateDailyLoginCalenderSharedDataObject updateDailyLoginCalenderSharedData = obj.UpdateDailyLoginCalenderSharedData;
			if (updateDailyLoginCalenderSharedData != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(updateDailyLoginCalenderSharedData, writer);
				Serialization.Write(updateDailyLoginCalenderSharedData, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads a daily login calendar response using the same lazy-create, merge and skip rules
		/// as the other readers here.
		/// </summary>
		private static GetDailyLoginCalendarResponseDTO Read(GetDailyLoginCalendarResponseDTO obj, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (obj == null)
					{
						GetDailyLoginCalendarResponseDTO obj2 = new GetDailyLoginCalendarResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						GetDailyLoginCalendarResponseDTO obj2 = new GetDailyLoginCalendarResponseDTO();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					// Passing the current calendar payload lets the nested reader add to it when
					// field 1 appears more than once.
					UpdateDailyLoginCalenderSharedDataObject updateDailyLoginCalenderSharedData = obj.UpdateDailyLoginCalenderSharedData;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					UpdateDailyLoginCalenderSharedDataObject updateDailyLoginCalenderSharedDataObject = Serialization.Read(updateDailyLoginCalenderSharedData, reader);
					ProtoReader.EndSubItem(token, reader);
					updateDailyLoginCalenderSharedData = updateDailyLoginCalenderSharedDataObject;
					if (updateDailyLoginCalenderSharedData != null)
					{
						obj.UpdateDailyLoginCalenderSharedData = updateDailyLoginCalenderSharedData;
					}
				}
			}
			// Ensures a non-null result even when the calendar message has no fields.
			if (obj == null)
			{
				GetDailyLoginCalendarResponseDTO obj2 = new GetDailyLoginCalendarResponseDTO();
				ProtoReader.NoteObject(obj2, reader);
				obj = obj2;
			}
			return obj;
		}
	}
}
