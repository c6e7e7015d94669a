/*
 * Serializes and deserializes a set of response DTOs with protobuf-net, where each DTO holds one
 * nested shared-data object as field 1. Every Write overload first checks the exact runtime type.
 * It then emits field 1 as a length-delimited sub-message only when the nested object is non-null,
 * and hands the nested body to another Write overload chosen by that object's static type. Every
 * Read overload loops over field headers until the reader reports the end of the current message.
 * It creates the DTO lazily and registers it with the reader before filling it. Writers and
 * readers must agree on field number 1 and on the StartSubItem/EndSubItem pairing around each
 * nested object.
 */
using System;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.vLatest.DTO.Flocker;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// The loop runs until ReadFieldHeader returns 0, which marks the end of this message or of
		/// the enclosing sub-item. Field 1 passes the DTO's current
		/// FetchEventTasksFromRunningEventSharedData to the matching Read overload inside a
		/// StartSubItem/EndSubItem pair, and only a non-null result replaces the property. Any
		/// other field number is skipped with SkipField, so payloads carrying extra fields still
		/// decode. NoteObject runs right after each construction, so the reader knows the instance
		/// before any nested data is read into it.
		/// </summary>
		private static FetchEventTasksFromRunningEventResponseDTO Read(FetchEventTasksFromRunningEventResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){FetchEventTasksFromRunningEventResponseDTO created=new FetchEventTasksFromRunningEventResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject current=value.FetchEventTasksFromRunningEventSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject result=read;if(result!=null)value.FetchEventTasksFromRunningEventSharedData=result;break;default:if(value==null){FetchEventTasksFromRunningEventResponseDTO unknown=new FetchEventTasksFromRunningEventResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){FetchEventTasksFromRunningEventResponseDTO empty=new FetchEventTasksFromRunningEventResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// The exact-type comparison rejects subclasses, and value must be non-null because GetType
		/// is called on it first. When FinishEventSharedData is null nothing at all is written, so
		/// the message is empty. Otherwise the header for field 1 with the length-delimited wire
		/// type encodes as tag byte 10, which is (1 &lt;&lt; 3) | 2. The nested body follows,
		/// framed by StartSubItem and EndSubItem.
		/// </summary>
		private static void Write(FinishEventResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(FinishEventResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(FinishEventResponseDTO),((object)(value)).GetType());PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventSharedDataObject data=value.FinishEventSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
		/// <summary>
		/// Worked case: with an empty payload the loop exits at once. If no instance was passed in,
		/// value stays null, and the final block returns a new FinishEventResponseDTO whose
		/// FinishEventSharedData was never assigned. This mirrors how Write emits nothing for a
		/// null nested object.
		/// </summary>
		private static FinishEventResponseDTO Read(FinishEventResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){FinishEventResponseDTO created=new FinishEventResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventSharedDataObject current=value.FinishEventSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventSharedDataObject result=read;if(result!=null)value.FinishEventSharedData=result;break;default:if(value==null){FinishEventResponseDTO unknown=new FinishEventResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){FinishEventResponseDTO empty=new FinishEventResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// Uses the same framing as the other writers. The nested JoinEventSharedDataObject is
		/// written through its own Write overload between StartSubItem and EndSubItem, which
		/// together wrap the nested body with its length prefix.
		/// </summary>
		private static void Write(JoinEventResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(JoinEventResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(JoinEventResponseDTO),((object)(value)).GetType());PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventSharedDataObject data=value.JoinEventSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
		/// <summary>
		/// If field 1 appears twice, the second pass receives the JoinEventSharedData built by the
		/// first pass. The nested Read overload is therefore given the existing object rather than
		/// null each time.
		/// </summary>
		private static JoinEventResponseDTO Read(JoinEventResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){JoinEventResponseDTO created=new JoinEventResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventSharedDataObject current=value.JoinEventSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventSharedDataObject result=read;if(result!=null)value.JoinEventSharedData=result;break;default:if(value==null){JoinEventResponseDTO unknown=new JoinEventResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){JoinEventResponseDTO empty=new JoinEventResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// Declares data with var, so the nested Write overload is picked by the static type of
		/// SpawnEventItemsSharedData. The wire layout is the same as that of the other writers.
		/// </summary>
		private static void Write(SpawnEventItemsResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(SpawnEventItemsResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpawnEventItemsResponseDTO),((object)(value)).GetType());var data=value.SpawnEventItemsSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
		/// <summary>
		/// The nested type here sits in the League namespace, unlike the Clan types around it, but
		/// the read logic is identical. Unknown field numbers are skipped only after the DTO has
		/// been created, so a message that holds nothing but unknown fields still yields a non-null
		/// instance.
		/// </summary>
		private static SpawnEventItemsResponseDTO Read(SpawnEventItemsResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){SpawnEventItemsResponseDTO created=new SpawnEventItemsResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject current=value.SpawnEventItemsSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject result=read;if(result!=null)value.SpawnEventItemsSharedData=result;break;default:if(value==null){SpawnEventItemsResponseDTO unknown=new SpawnEventItemsResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){SpawnEventItemsResponseDTO empty=new SpawnEventItemsResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// UpdateClanEventTasksResponseDTO carries a FetchClanSharedDataObject in field 1 rather
		/// than a type named after the request. The Read overload below expects that same nested
		/// type.
		/// </summary>
		private static void Write(UpdateClanEventTasksResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(UpdateClanEventTasksResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(UpdateClanEventTasksResponseDTO),((object)(value)).GetType());PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject data=value.FetchClanSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
		/// <summary>
		/// Mirrors the Write above: field 1 is read as a FetchClanSharedDataObject sub-item. A null
		/// return from the nested reader leaves FetchClanSharedData as it was.
		/// </summary>
		private static UpdateClanEventTasksResponseDTO Read(UpdateClanEventTasksResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){UpdateClanEventTasksResponseDTO created=new UpdateClanEventTasksResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject current=value.FetchClanSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject result=read;if(result!=null)value.FetchClanSharedData=result;break;default:if(value==null){UpdateClanEventTasksResponseDTO unknown=new UpdateClanEventTasksResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){UpdateClanEventTasksResponseDTO empty=new UpdateClanEventTasksResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// AbortFlockerEvolveQuestResponseDTO and EvolveFlockerResponseDTO both wrap an
		/// EvolveFlockerResultSharedDataObject in field 1. Both writers therefore delegate to the
		/// same nested Write overload and produce the same bytes for equal nested data.
		/// </summary>
		private static void Write(AbortFlockerEvolveQuestResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(AbortFlockerEvolveQuestResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(AbortFlockerEvolveQuestResponseDTO),((object)(value)).GetType());PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject data=value.EvolveFlockerResultSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
		/// <summary>
		/// Because the payload layout matches EvolveFlockerResponseDTO, the bytes alone do not show
		/// which of the two DTOs was sent. Which one comes back depends only on the Read overload
		/// the caller invokes.
		/// </summary>
		private static AbortFlockerEvolveQuestResponseDTO Read(AbortFlockerEvolveQuestResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){AbortFlockerEvolveQuestResponseDTO created=new AbortFlockerEvolveQuestResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject current=value.EvolveFlockerResultSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject result=read;if(result!=null)value.EvolveFlockerResultSharedData=result;break;default:if(value==null){AbortFlockerEvolveQuestResponseDTO unknown=new AbortFlockerEvolveQuestResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){AbortFlockerEvolveQuestResponseDTO empty=new AbortFlockerEvolveQuestResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// ThrowUnexpectedSubtype is reached before any header is written. A rejected subclass
		/// instance therefore leaves nothing partial in the writer for this message.
		/// </summary>
		private static void Write(EvolveFlockerResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(EvolveFlockerResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(EvolveFlockerResponseDTO),((object)(value)).GetType());PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject data=value.EvolveFlockerResultSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
		/// <summary>
		/// NoteObject is called on each newly created instance before any nested field is read.
		/// This keeps the reader's object tracking in step with the order in which objects are
		/// constructed.
		/// </summary>
		private static EvolveFlockerResponseDTO Read(EvolveFlockerResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){EvolveFlockerResponseDTO created=new EvolveFlockerResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject current=value.EvolveFlockerResultSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject result=read;if(result!=null)value.EvolveFlockerResultSharedData=result;break;default:if(value==null){EvolveFlockerResponseDTO unknown=new EvolveFlockerResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){EvolveFlockerResponseDTO empty=new EvolveFlockerResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// FuseFlockerResultSharedData is the only field written. A null value yields an empty
		/// message, which the Read overload below turns back into a new instance with that property
		/// unassigned.
		/// </summary>
		private static void Write(FuseFlockersResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(FuseFlockersResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(FuseFlockersResponseDTO),((object)(value)).GetType());PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject data=value.FuseFlockerResultSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
		/// <summary>
		/// The value parameter is null when a fresh object is wanted and non-null when reading into
		/// an existing one. In the second case the created, unknown and empty branches are all
		/// bypassed, and the given object is filled in place.
		/// </summary>
		private static FuseFlockersResponseDTO Read(FuseFlockersResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){FuseFlockersResponseDTO created=new FuseFlockersResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject current=value.FuseFlockerResultSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject result=read;if(result!=null)value.FuseFlockerResultSharedData=result;break;default:if(value==null){FuseFlockersResponseDTO unknown=new FuseFlockersResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){FuseFlockersResponseDTO empty=new FuseFlockersResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// The nested result type comes from the Combat namespace. Apart from that, the type check,
		/// the early return on null and the field-1 framing match every other writer here.
		/// </summary>
		private static void Write(ReviveFlockersResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(ReviveFlockersResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ReviveFlockersResponseDTO),((object)(value)).GetType());PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject data=value.ReviveFlockersResultSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
		/// <summary>
		/// Each nested Read call is bracketed by StartSubItem and EndSubItem. The token from
		/// StartSubItem makes ReadFieldHeader inside the nested reader stop at the end of the
		/// sub-message. EndSubItem then returns the reader to the outer message before the loop
		/// continues.
		/// </summary>
		private static ReviveFlockersResponseDTO Read(ReviveFlockersResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){ReviveFlockersResponseDTO created=new ReviveFlockersResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject current=value.ReviveFlockersResultSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject result=read;if(result!=null)value.ReviveFlockersResultSharedData=result;break;default:if(value==null){ReviveFlockersResponseDTO unknown=new ReviveFlockersResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){ReviveFlockersResponseDTO empty=new ReviveFlockersResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// Writes SellFlockerResultSharedData as field 1 only when it is set. On the reading side,
		/// a missing field 1 simply leaves that property unassigned.
		/// </summary>
		private static void Write(SellFlockerResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(SellFlockerResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SellFlockerResponseDTO),((object)(value)).GetType());PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject data=value.SellFlockerResultSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
		/// <summary>
		/// When value is non-null, the same reference is returned, so a caller reading into an
		/// existing SellFlockerResponseDTO keeps its object.
		/// </summary>
		private static SellFlockerResponseDTO Read(SellFlockerResponseDTO value, ProtoBuf.ProtoReader reader){int field;while((field=reader.ReadFieldHeader())>0)switch(field){case 1:if(value==null){SellFlockerResponseDTO created=new SellFlockerResponseDTO();ProtoBuf.ProtoReader.NoteObject(created,reader);value=created;}PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject current=value.SellFlockerResultSharedData;ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject read=Read(current,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject result=read;if(result!=null)value.SellFlockerResultSharedData=result;break;default:if(value==null){SellFlockerResponseDTO unknown=new SellFlockerResponseDTO();ProtoBuf.ProtoReader.NoteObject(unknown,reader);value=unknown;}reader.SkipField();break;}if(value==null){SellFlockerResponseDTO empty=new SellFlockerResponseDTO();ProtoBuf.ProtoReader.NoteObject(empty,reader);value=empty;}return value;}
		/// <summary>
		/// Writes GenericSharedData as field 1 through var, so the nested Write overload follows
		/// that property's declared type. Like the others, it writes nothing when the property is
		/// null.
		/// </summary>
		private static void Write(SetSelectedFlockerTeamResponseDTO value, ProtoBuf.ProtoWriter writer){if(((object)(value)).GetType()!=typeof(SetSelectedFlockerTeamResponseDTO))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SetSelectedFlockerTeamResponseDTO),((object)(value)).GetType());var data=value.GenericSharedData;if(data==null)return;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(data,writer);Write(data,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
	}
}
