/*
 * Decodes a protobuf-net stream into a TNTBaseRequest, choosing the concrete request class from
 * the field number that wraps its payload. Read loops over field headers. Each of the 88 subclass
 * fields (100 to 190, except 102, 121 and 183) opens a length-prefixed sub-message and passes it
 * to the matching subclass overload of Serialization.Read. Field 240 sets ClientVersion on the
 * current object, and any other field is skipped. When the object already held is of another
 * class, a new instance of the wanted class is created and filled from it with ProtoReader.Merge
 * before the sub-message is read. A null object at field 240, at an unrecognised field or at the
 * end of the message leads to ThrowCannotCreateInstance.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.DTO.Debug;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.DTO.Misc;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Social;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Returns the object that received the data, and that object can differ from the value
        /// argument, so the return value is the result to use. value may be null on entry: a
        /// subclass field then passes null on to its overload and keeps whatever comes back. If the
        /// object is still null when field 240, an unrecognised field or the end of the message is
        /// reached, ThrowCannotCreateInstance is called.
        /// </summary>
        private static TNTBaseRequest Read(TNTBaseRequest value, ProtoReader source)
        {
            // Holds the number of the current field. ReadFieldHeader yields 0 once the message, or
            // the limit set by an enclosing StartSubItem, has no more fields, and that ends the
            // loop.
            int field;
            // Each pass reads one header, which also records the wire type that StartSubItem,
            // ReadString and SkipField then rely on. A field number may appear more than once, and
            // a repeated subclass field is read again into the object already held.
            while ((field = source.ReadFieldHeader()) > 0)
            {
                // The switch covers only the subclass fields and field 240. Each of those cases
                // ends in continue, so only field numbers without a case fall through to the null
                // check and SkipField below the switch.
                switch (field)
                {
                    // Field 100 carries a StartAdventureRequestDTO. The same block repeats for
                    // every subclass case below, differing only in the field number and class, so
                    // a further subclass would follow this exact shape with its own number and its
                    // own Read overload.
                    case 100:
                        {
                            // The class switch happens only for a non-null object of another
                            // class. A null value skips it, and so does an object that already is
                            // a StartAdventureRequestDTO, including an instance of a class derived
                            // from it, because the is-test accepts derived classes.
                            if (value != null && !(value is StartAdventureRequestDTO))
                            {
                                // The new instance starts with whatever its parameterless
                                // constructor sets and holds no data from the stream yet.
                                StartAdventureRequestDTO created = new StartAdventureRequestDTO();
                                // NoteObject registers the new instance with the reader before any
                                // data is placed in it, so protobuf-net reference tracking, where
                                // the model uses it, treats this instance as the object being
                                // built.
                                ProtoReader.NoteObject(created, source);
                                // Merge copies the data already read into the old object over to
                                // the new instance through the reader's model, and the result
                                // replaces value. Because of the as-cast, a result that is not a
                                // TNTBaseRequest would leave value null.
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            // This cast yields null when value is null. When value already was a
                            // StartAdventureRequestDTO, the same object comes back and is filled
                            // in place.
                            StartAdventureRequestDTO startAdventureRequestDTO = value as StartAdventureRequestDTO;
                            // StartSubItem reads the length prefix of the nested message and
                            // limits the reader to it, so the nested Read stops at its end instead
                            // of consuming fields of this outer message. The token it returns must
                            // be given to the matching EndSubItem.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // The subclass overload reads the nested fields. Its return value, not
                            // the variable passed in, is what this method keeps.
                            StartAdventureRequestDTO value2 = Serialization.Read(startAdventureRequestDTO, source);
                            // EndSubItem lifts the limit set by StartSubItem and returns the
                            // reader to the outer message, so the next header read by the loop
                            // belongs to the outer request again.
                            ProtoReader.EndSubItem(token, source);
                            // The nested result becomes the current object, so a later field 240
                            // or another subclass field works on it.
                            value = value2;
                            // continue bypasses the null check and SkipField below the switch and
                            // goes straight to the next header.
                            continue;
                        }
                    // Field 101 selects FinishAdventureRequestDTO. Trace: if field 100 has left an
                    // object in value that is not a FinishAdventureRequestDTO, a new
                    // FinishAdventureRequestDTO is created here, filled from that object by Merge,
                    // and then given to the nested reader, so the later field's class takes over.
                    case 101:
                        {
                            if (value != null && !(value is FinishAdventureRequestDTO))
                            {
                                FinishAdventureRequestDTO created = new FinishAdventureRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FinishAdventureRequestDTO finishAdventureRequestDTO = value as FinishAdventureRequestDTO;
                            SubItemToken token2 = ProtoReader.StartSubItem(source);
                            FinishAdventureRequestDTO value3 = Serialization.Read(finishAdventureRequestDTO, source);
                            ProtoReader.EndSubItem(token2, source);
                            value = value3;
                            continue;
                        }
                    // Field 103 selects UpdateCytavikAccessTokenRequestDTO. Field 102 has no case,
                    // so a 102 header falls through the switch to SkipField, or to
                    // ThrowCannotCreateInstance when value is still null.
                    case 103:
                        {
                            if (value != null && !(value is UpdateCytavikAccessTokenRequestDTO))
                            {
                                UpdateCytavikAccessTokenRequestDTO created = new UpdateCytavikAccessTokenRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            UpdateCytavikAccessTokenRequestDTO updateCytavikAccessTokenRequestDTO = value as UpdateCytavikAccessTokenRequestDTO;
                            SubItemToken token3 = ProtoReader.StartSubItem(source);
                            UpdateCytavikAccessTokenRequestDTO value4 = Serialization.Read(updateCytavikAccessTokenRequestDTO, source);
                            ProtoReader.EndSubItem(token3, source);
                            value = value4;
                            continue;
                        }
                    // Field 104 selects ActivateClanPerkRequestDTO. The local counters drift from
                    // the field numbers: this case uses token4 and value5, numbered by position in
                    // the switch, so searching for a field number finds only the case label.
                    case 104:
                        {
                            if (value != null && !(value is ActivateClanPerkRequestDTO))
                            {
                                ActivateClanPerkRequestDTO created = new ActivateClanPerkRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ActivateClanPerkRequestDTO activateClanPerkRequestDTO = value as ActivateClanPerkRequestDTO;
                            SubItemToken token4 = ProtoReader.StartSubItem(source);
                            ActivateClanPerkRequestDTO value5 = Serialization.Read(activateClanPerkRequestDTO, source);
                            ProtoReader.EndSubItem(token4, source);
                            value = value5;
                            continue;
                        }
                    // Field 105 selects ChangeClanMemberRoleRequestDTO. If this field appears
                    // twice, the second pass finds value already of this class, skips the Merge
                    // branch, and reads the second sub-message into that same object instead of
                    // into a fresh one.
                    case 105:
                        {
                            if (value != null && !(value is ChangeClanMemberRoleRequestDTO))
                            {
                                ChangeClanMemberRoleRequestDTO created = new ChangeClanMemberRoleRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ChangeClanMemberRoleRequestDTO changeClanMemberRoleRequestDTO = value as ChangeClanMemberRoleRequestDTO;
                            SubItemToken token5 = ProtoReader.StartSubItem(source);
                            ChangeClanMemberRoleRequestDTO value6 = Serialization.Read(changeClanMemberRoleRequestDTO, source);
                            ProtoReader.EndSubItem(token5, source);
                            value = value6;
                            continue;
                        }
                    // Field 106 selects CreateNewClanRequestDTO. The assignment value = value7
                    // compiles only because CreateNewClanRequestDTO converts to TNTBaseRequest,
                    // and the same holds for every class handled in this switch.
                    case 106:
                        {
                            if (value != null && !(value is CreateNewClanRequestDTO))
                            {
                                CreateNewClanRequestDTO created = new CreateNewClanRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            CreateNewClanRequestDTO createNewClanRequestDTO = value as CreateNewClanRequestDTO;
                            SubItemToken token6 = ProtoReader.StartSubItem(source);
                            CreateNewClanRequestDTO value7 = Serialization.Read(createNewClanRequestDTO, source);
                            ProtoReader.EndSubItem(token6, source);
                            value = value7;
                            continue;
                        }
                    // Field 107 selects EditClanDataRequestDTO. When value arrives null, no
                    // instance is created here. Null goes straight into the EditClanDataRequestDTO
                    // overload, and this method makes no NoteObject call for that path.
                    case 107:
                        {
                            if (value != null && !(value is EditClanDataRequestDTO))
                            {
                                EditClanDataRequestDTO created = new EditClanDataRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            EditClanDataRequestDTO editClanDataRequestDTO = value as EditClanDataRequestDTO;
                            SubItemToken token7 = ProtoReader.StartSubItem(source);
                            EditClanDataRequestDTO value8 = Serialization.Read(editClanDataRequestDTO, source);
                            ProtoReader.EndSubItem(token7, source);
                            value = value8;
                            continue;
                        }
                    // Field 108 selects FetchPlayerClanDataRequestDTO. NoteObject precedes Merge
                    // here as in every case, so the instance is registered before any data is
                    // copied into it.
                    case 108:
                        {
                            if (value != null && !(value is FetchPlayerClanDataRequestDTO))
                            {
                                FetchPlayerClanDataRequestDTO created = new FetchPlayerClanDataRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FetchPlayerClanDataRequestDTO fetchPlayerClanDataRequestDTO = value as FetchPlayerClanDataRequestDTO;
                            SubItemToken token8 = ProtoReader.StartSubItem(source);
                            FetchPlayerClanDataRequestDTO value9 = Serialization.Read(fetchPlayerClanDataRequestDTO, source);
                            ProtoReader.EndSubItem(token8, source);
                            value = value9;
                            continue;
                        }
                    // Field 109 selects FetchRankedClansRequestDTO. StartSubItem and EndSubItem
                    // bracket only the nested Read call, and any code placed between them would
                    // read from inside the sub-message, not from the outer request.
                    case 109:
                        {
                            if (value != null && !(value is FetchRankedClansRequestDTO))
                            {
                                FetchRankedClansRequestDTO created = new FetchRankedClansRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FetchRankedClansRequestDTO fetchRankedClansRequestDTO = value as FetchRankedClansRequestDTO;
                            SubItemToken token9 = ProtoReader.StartSubItem(source);
                            FetchRankedClansRequestDTO value10 = Serialization.Read(fetchRankedClansRequestDTO, source);
                            ProtoReader.EndSubItem(token9, source);
                            value = value10;
                            continue;
                        }
                    // Field 110 selects FetchSpecificClansRequestDTO. Trace with value already a
                    // FetchSpecificClansRequestDTO: the is-test is true, the branch is skipped,
                    // the cast returns the same object, and the nested Read fills it in place.
                    case 110:
                        {
                            if (value != null && !(value is FetchSpecificClansRequestDTO))
                            {
                                FetchSpecificClansRequestDTO created = new FetchSpecificClansRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FetchSpecificClansRequestDTO fetchSpecificClansRequestDTO = value as FetchSpecificClansRequestDTO;
                            SubItemToken token10 = ProtoReader.StartSubItem(source);
                            FetchSpecificClansRequestDTO value11 = Serialization.Read(fetchSpecificClansRequestDTO, source);
                            ProtoReader.EndSubItem(token10, source);
                            value = value11;
                            continue;
                        }
                    // Field 111 selects FetchSpecificPublicClansRequestDTO. Field 112 below
                    // selects a similarly named class in a separate case with a separate nested
                    // reader.
                    case 111:
                        {
                            if (value != null && !(value is FetchSpecificPublicClansRequestDTO))
                            {
                                FetchSpecificPublicClansRequestDTO created = new FetchSpecificPublicClansRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FetchSpecificPublicClansRequestDTO fetchSpecificPublicClansRequestDTO = value as FetchSpecificPublicClansRequestDTO;
                            SubItemToken token11 = ProtoReader.StartSubItem(source);
                            FetchSpecificPublicClansRequestDTO value12 = Serialization.Read(fetchSpecificPublicClansRequestDTO, source);
                            ProtoReader.EndSubItem(token11, source);
                            value = value12;
                            continue;
                        }
                    // Field 112 selects FetchSpecificPublicClansFilteredRequestDTO, and its nested
                    // message goes to that class's own Read overload, not to the one used for
                    // field 111.
                    case 112:
                        {
                            if (value != null && !(value is FetchSpecificPublicClansFilteredRequestDTO))
                            {
                                FetchSpecificPublicClansFilteredRequestDTO created = new FetchSpecificPublicClansFilteredRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FetchSpecificPublicClansFilteredRequestDTO fetchSpecificPublicClansFilteredRequestDTO = value as FetchSpecificPublicClansFilteredRequestDTO;
                            SubItemToken token12 = ProtoReader.StartSubItem(source);
                            FetchSpecificPublicClansFilteredRequestDTO value13 = Serialization.Read(fetchSpecificPublicClansFilteredRequestDTO, source);
                            ProtoReader.EndSubItem(token12, source);
                            value = value13;
                            continue;
                        }
                    // Field 113 selects GetRecommendedClansRequestDTO. Any ClientVersion already
                    // set on an object of another class reaches the new instance only through
                    // Merge, because nothing in this case copies it directly.
                    case 113:
                        {
                            if (value != null && !(value is GetRecommendedClansRequestDTO))
                            {
                                GetRecommendedClansRequestDTO created = new GetRecommendedClansRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            GetRecommendedClansRequestDTO getRecommendedClansRequestDTO = value as GetRecommendedClansRequestDTO;
                            SubItemToken token13 = ProtoReader.StartSubItem(source);
                            GetRecommendedClansRequestDTO value14 = Serialization.Read(getRecommendedClansRequestDTO, source);
                            ProtoReader.EndSubItem(token13, source);
                            value = value14;
                            continue;
                        }
                    // Field 114 selects JoinClanRequestDTO. Trace for a read with value null and
                    // fields 114 then 240: this case passes null to the JoinClanRequestDTO
                    // overload and keeps its result, and case 240 then writes ClientVersion onto
                    // that result if it is not null.
                    case 114:
                        {
                            if (value != null && !(value is JoinClanRequestDTO))
                            {
                                JoinClanRequestDTO created = new JoinClanRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            JoinClanRequestDTO joinClanRequestDTO = value as JoinClanRequestDTO;
                            SubItemToken token14 = ProtoReader.StartSubItem(source);
                            JoinClanRequestDTO value15 = Serialization.Read(joinClanRequestDTO, source);
                            ProtoReader.EndSubItem(token14, source);
                            value = value15;
                            continue;
                        }
                    // Field 115 selects KickMemberRequestDTO. Like every subclass case, it does
                    // not inspect the wire type from the header and leaves that to StartSubItem.
                    case 115:
                        {
                            if (value != null && !(value is KickMemberRequestDTO))
                            {
                                KickMemberRequestDTO created = new KickMemberRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            KickMemberRequestDTO kickMemberRequestDTO = value as KickMemberRequestDTO;
                            SubItemToken token15 = ProtoReader.StartSubItem(source);
                            KickMemberRequestDTO value16 = Serialization.Read(kickMemberRequestDTO, source);
                            ProtoReader.EndSubItem(token15, source);
                            value = value16;
                            continue;
                        }
                    // Field 116 selects LeaveCurrentClanRequestDTO. The local
                    // leaveCurrentClanRequestDTO may hold null and is not used after the nested
                    // Read, because value takes the overload's return instead.
                    case 116:
                        {
                            if (value != null && !(value is LeaveCurrentClanRequestDTO))
                            {
                                LeaveCurrentClanRequestDTO created = new LeaveCurrentClanRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            LeaveCurrentClanRequestDTO leaveCurrentClanRequestDTO = value as LeaveCurrentClanRequestDTO;
                            SubItemToken token16 = ProtoReader.StartSubItem(source);
                            LeaveCurrentClanRequestDTO value17 = Serialization.Read(leaveCurrentClanRequestDTO, source);
                            ProtoReader.EndSubItem(token16, source);
                            value = value17;
                            continue;
                        }
                    // Field 117 selects CombatEndRequestDTO. Trace with a CombatEndRequestDTO
                    // passed in by the caller and a stream of 117 then 240: no new instance is
                    // made, the nested fields land on the object the overload returns, and
                    // ClientVersion is then written onto that same object.
                    case 117:
                        {
                            if (value != null && !(value is CombatEndRequestDTO))
                            {
                                CombatEndRequestDTO created = new CombatEndRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            CombatEndRequestDTO combatEndRequestDTO = value as CombatEndRequestDTO;
                            SubItemToken token17 = ProtoReader.StartSubItem(source);
                            CombatEndRequestDTO value18 = Serialization.Read(combatEndRequestDTO, source);
                            ProtoReader.EndSubItem(token17, source);
                            value = value18;
                            continue;
                        }
                    // Field 118 selects ExecuteAutoBattleRequestDTO. Cases do not depend on one
                    // another, because each reads only its own sub-message and leaves the reader
                    // at the next outer header.
                    case 118:
                        {
                            if (value != null && !(value is ExecuteAutoBattleRequestDTO))
                            {
                                ExecuteAutoBattleRequestDTO created = new ExecuteAutoBattleRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ExecuteAutoBattleRequestDTO executeAutoBattleRequestDTO = value as ExecuteAutoBattleRequestDTO;
                            SubItemToken token18 = ProtoReader.StartSubItem(source);
                            ExecuteAutoBattleRequestDTO value19 = Serialization.Read(executeAutoBattleRequestDTO, source);
                            ProtoReader.EndSubItem(token18, source);
                            value = value19;
                            continue;
                        }
                    // Field 119 selects WaveSetupRequestDTO. After the Merge branch runs, the
                    // caller's original object is no longer the one being filled, and only the
                    // returned object carries the rest of the stream.
                    case 119:
                        {
                            if (value != null && !(value is WaveSetupRequestDTO))
                            {
                                WaveSetupRequestDTO created = new WaveSetupRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            WaveSetupRequestDTO waveSetupRequestDTO = value as WaveSetupRequestDTO;
                            SubItemToken token19 = ProtoReader.StartSubItem(source);
                            WaveSetupRequestDTO value20 = Serialization.Read(waveSetupRequestDTO, source);
                            ProtoReader.EndSubItem(token19, source);
                            value = value20;
                            continue;
                        }
                    // Field 120 selects ScoresRequestDTO. Field 121 has no case and is skipped
                    // like any other unknown field, provided value is non-null by then.
                    case 120:
                        {
                            if (value != null && !(value is ScoresRequestDTO))
                            {
                                ScoresRequestDTO created = new ScoresRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ScoresRequestDTO scoresRequestDTO = value as ScoresRequestDTO;
                            SubItemToken token20 = ProtoReader.StartSubItem(source);
                            ScoresRequestDTO value21 = Serialization.Read(scoresRequestDTO, source);
                            ProtoReader.EndSubItem(token20, source);
                            value = value21;
                            continue;
                        }
                    // Field 122 selects CleanupEventTasksRequestDTO and begins a run of
                    // consecutive cases up to 182 with no gaps, so every number in that range
                    // reaches a subclass case.
                    case 122:
                        {
                            if (value != null && !(value is CleanupEventTasksRequestDTO))
                            {
                                CleanupEventTasksRequestDTO created = new CleanupEventTasksRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            CleanupEventTasksRequestDTO cleanupEventTasksRequestDTO = value as CleanupEventTasksRequestDTO;
                            SubItemToken token21 = ProtoReader.StartSubItem(source);
                            CleanupEventTasksRequestDTO value22 = Serialization.Read(cleanupEventTasksRequestDTO, source);
                            ProtoReader.EndSubItem(token21, source);
                            value = value22;
                            continue;
                        }
                    // Field 123 selects CollectEventItemRequestDTO. The Merge call takes source as
                    // its first argument, so the copy uses the same reader's model that drives
                    // this method.
                    case 123:
                        {
                            if (value != null && !(value is CollectEventItemRequestDTO))
                            {
                                CollectEventItemRequestDTO created = new CollectEventItemRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            CollectEventItemRequestDTO collectEventItemRequestDTO = value as CollectEventItemRequestDTO;
                            SubItemToken token22 = ProtoReader.StartSubItem(source);
                            CollectEventItemRequestDTO value23 = Serialization.Read(collectEventItemRequestDTO, source);
                            ProtoReader.EndSubItem(token22, source);
                            value = value23;
                            continue;
                        }
                    // Field 124 selects FetchEventCompetitorsRequestDTO. If Merge returned
                    // something that is not a TNTBaseRequest, the as-cast would set value to null,
                    // and the cast on the next line would pass null to the nested reader.
                    case 124:
                        {
                            if (value != null && !(value is FetchEventCompetitorsRequestDTO))
                            {
                                FetchEventCompetitorsRequestDTO created = new FetchEventCompetitorsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FetchEventCompetitorsRequestDTO fetchEventCompetitorsRequestDTO = value as FetchEventCompetitorsRequestDTO;
                            SubItemToken token23 = ProtoReader.StartSubItem(source);
                            FetchEventCompetitorsRequestDTO value24 = Serialization.Read(fetchEventCompetitorsRequestDTO, source);
                            ProtoReader.EndSubItem(token23, source);
                            value = value24;
                            continue;
                        }
                    // Field 125 selects FetchEventTasksFromRunningEventRequestDTO. The local named
                    // created has the same name in every case, but each lives in its own if-block,
                    // so the names never clash.
                    case 125:
                        {
                            if (value != null && !(value is FetchEventTasksFromRunningEventRequestDTO))
                            {
                                FetchEventTasksFromRunningEventRequestDTO created = new FetchEventTasksFromRunningEventRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FetchEventTasksFromRunningEventRequestDTO fetchEventTasksFromRunningEventRequestDTO = value as FetchEventTasksFromRunningEventRequestDTO;
                            SubItemToken token24 = ProtoReader.StartSubItem(source);
                            FetchEventTasksFromRunningEventRequestDTO value25 = Serialization.Read(fetchEventTasksFromRunningEventRequestDTO, source);
                            ProtoReader.EndSubItem(token24, source);
                            value = value25;
                            continue;
                        }
                    // Field 126 selects FinishEventRequestDTO. The overload reads the whole
                    // payload of the sub-message, so this method sees only the outer field number
                    // and never the inner fields.
                    case 126:
                        {
                            if (value != null && !(value is FinishEventRequestDTO))
                            {
                                FinishEventRequestDTO created = new FinishEventRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FinishEventRequestDTO finishEventRequestDTO = value as FinishEventRequestDTO;
                            SubItemToken token25 = ProtoReader.StartSubItem(source);
                            FinishEventRequestDTO value26 = Serialization.Read(finishEventRequestDTO, source);
                            ProtoReader.EndSubItem(token25, source);
                            value = value26;
                            continue;
                        }
                    // Field 127 selects JoinEventRequestDTO. Trace with value holding an object
                    // that is not a JoinEventRequestDTO: the is-test fails, a JoinEventRequestDTO
                    // is created, registered, filled by Merge from the old object, and then filled
                    // further from this field's sub-message.
                    case 127:
                        {
                            if (value != null && !(value is JoinEventRequestDTO))
                            {
                                JoinEventRequestDTO created = new JoinEventRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            JoinEventRequestDTO joinEventRequestDTO = value as JoinEventRequestDTO;
                            SubItemToken token26 = ProtoReader.StartSubItem(source);
                            JoinEventRequestDTO value27 = Serialization.Read(joinEventRequestDTO, source);
                            ProtoReader.EndSubItem(token26, source);
                            value = value27;
                            continue;
                        }
                    // Field 128 selects SpawnEventItemsRequestDTO. The nested result is stored in
                    // value even when it is null, and such a null then meets the null checks at
                    // the next base field, at an unknown field or at the end of the message.
                    case 128:
                        {
                            if (value != null && !(value is SpawnEventItemsRequestDTO))
                            {
                                SpawnEventItemsRequestDTO created = new SpawnEventItemsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SpawnEventItemsRequestDTO spawnEventItemsRequestDTO = value as SpawnEventItemsRequestDTO;
                            SubItemToken token27 = ProtoReader.StartSubItem(source);
                            SpawnEventItemsRequestDTO value28 = Serialization.Read(spawnEventItemsRequestDTO, source);
                            ProtoReader.EndSubItem(token27, source);
                            value = value28;
                            continue;
                        }
                    // Field 129 selects UpdateClanEventTasksRequestDTO. Subclass cases do not
                    // depend on field order, so a subclass field that follows field 240 is handled
                    // the same way as one that precedes it.
                    case 129:
                        {
                            if (value != null && !(value is UpdateClanEventTasksRequestDTO))
                            {
                                UpdateClanEventTasksRequestDTO created = new UpdateClanEventTasksRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            UpdateClanEventTasksRequestDTO updateClanEventTasksRequestDTO = value as UpdateClanEventTasksRequestDTO;
                            SubItemToken token28 = ProtoReader.StartSubItem(source);
                            UpdateClanEventTasksRequestDTO value29 = Serialization.Read(updateClanEventTasksRequestDTO, source);
                            ProtoReader.EndSubItem(token28, source);
                            value = value29;
                            continue;
                        }
                    // Field 130 selects AbortFlockerEvolveQuestRequestDTO. The is-test, the
                    // created type and the cast must name the same class: if they differed, the
                    // cast on the next line would return null for the object just created.
                    case 130:
                        {
                            if (value != null && !(value is AbortFlockerEvolveQuestRequestDTO))
                            {
                                AbortFlockerEvolveQuestRequestDTO created = new AbortFlockerEvolveQuestRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            AbortFlockerEvolveQuestRequestDTO abortFlockerEvolveQuestRequestDTO = value as AbortFlockerEvolveQuestRequestDTO;
                            SubItemToken token29 = ProtoReader.StartSubItem(source);
                            AbortFlockerEvolveQuestRequestDTO value30 = Serialization.Read(abortFlockerEvolveQuestRequestDTO, source);
                            ProtoReader.EndSubItem(token29, source);
                            value = value30;
                            continue;
                        }
                    // Field 131 selects EvolveFlockerRequestDTO. Field 186 further down selects
                    // EvolveFlockerInstantlyRequestDTO, a separate class with its own case and
                    // reader.
                    case 131:
                        {
                            if (value != null && !(value is EvolveFlockerRequestDTO))
                            {
                                EvolveFlockerRequestDTO created = new EvolveFlockerRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            EvolveFlockerRequestDTO evolveFlockerRequestDTO = value as EvolveFlockerRequestDTO;
                            SubItemToken token30 = ProtoReader.StartSubItem(source);
                            EvolveFlockerRequestDTO value31 = Serialization.Read(evolveFlockerRequestDTO, source);
                            ProtoReader.EndSubItem(token30, source);
                            value = value31;
                            continue;
                        }
                    // Field 132 selects FuseFlockersRequestDTO. Every subclass case leaves the
                    // reader just past its sub-message, whether or not the Merge branch ran.
                    case 132:
                        {
                            if (value != null && !(value is FuseFlockersRequestDTO))
                            {
                                FuseFlockersRequestDTO created = new FuseFlockersRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FuseFlockersRequestDTO fuseFlockersRequestDTO = value as FuseFlockersRequestDTO;
                            SubItemToken token31 = ProtoReader.StartSubItem(source);
                            FuseFlockersRequestDTO value32 = Serialization.Read(fuseFlockersRequestDTO, source);
                            ProtoReader.EndSubItem(token31, source);
                            value = value32;
                            continue;
                        }
                    // Field 133 selects ReviveFlockersRequestDTO. The token is needed only between
                    // StartSubItem and EndSubItem, and each case declares its own so that no token
                    // is shared across sub-messages.
                    case 133:
                        {
                            if (value != null && !(value is ReviveFlockersRequestDTO))
                            {
                                ReviveFlockersRequestDTO created = new ReviveFlockersRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ReviveFlockersRequestDTO reviveFlockersRequestDTO = value as ReviveFlockersRequestDTO;
                            SubItemToken token32 = ProtoReader.StartSubItem(source);
                            ReviveFlockersRequestDTO value33 = Serialization.Read(reviveFlockersRequestDTO, source);
                            ProtoReader.EndSubItem(token32, source);
                            value = value33;
                            continue;
                        }
                    // Field 134 selects SellFlockerRequestDTO. This number must match the field
                    // number used when the message is encoded, or the sub-message would reach a
                    // different overload or be skipped.
                    case 134:
                        {
                            if (value != null && !(value is SellFlockerRequestDTO))
                            {
                                SellFlockerRequestDTO created = new SellFlockerRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SellFlockerRequestDTO sellFlockerRequestDTO = value as SellFlockerRequestDTO;
                            SubItemToken token33 = ProtoReader.StartSubItem(source);
                            SellFlockerRequestDTO value34 = Serialization.Read(sellFlockerRequestDTO, source);
                            ProtoReader.EndSubItem(token33, source);
                            value = value34;
                            continue;
                        }
                    // Field 135 selects SetSelectedFlockerTeamRequestDTO. If the caller passes an
                    // object of exactly this class, the whole case reduces to StartSubItem, the
                    // nested Read and EndSubItem.
                    case 135:
                        {
                            if (value != null && !(value is SetSelectedFlockerTeamRequestDTO))
                            {
                                SetSelectedFlockerTeamRequestDTO created = new SetSelectedFlockerTeamRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SetSelectedFlockerTeamRequestDTO setSelectedFlockerTeamRequestDTO = value as SetSelectedFlockerTeamRequestDTO;
                            SubItemToken token34 = ProtoReader.StartSubItem(source);
                            SetSelectedFlockerTeamRequestDTO value35 = Serialization.Read(setSelectedFlockerTeamRequestDTO, source);
                            ProtoReader.EndSubItem(token34, source);
                            value = value35;
                            continue;
                        }
                    // Field 136 selects StartEvolveFlockerQuestRequestDTO. A new object is
                    // allocated each time the class changes, so a stream that switches class on
                    // every subclass field runs one Merge per field.
                    case 136:
                        {
                            if (value != null && !(value is StartEvolveFlockerQuestRequestDTO))
                            {
                                StartEvolveFlockerQuestRequestDTO created = new StartEvolveFlockerQuestRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            StartEvolveFlockerQuestRequestDTO startEvolveFlockerQuestRequestDTO = value as StartEvolveFlockerQuestRequestDTO;
                            SubItemToken token35 = ProtoReader.StartSubItem(source);
                            StartEvolveFlockerQuestRequestDTO value36 = Serialization.Read(startEvolveFlockerQuestRequestDTO, source);
                            ProtoReader.EndSubItem(token35, source);
                            value = value36;
                            continue;
                        }
                    // Field 137 selects TalkWithNpcFlockerRequestDTO. An exception thrown by the
                    // nested Read leaves EndSubItem uncalled and escapes this method, because
                    // there is no try block here.
                    case 137:
                        {
                            if (value != null && !(value is TalkWithNpcFlockerRequestDTO))
                            {
                                TalkWithNpcFlockerRequestDTO created = new TalkWithNpcFlockerRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            TalkWithNpcFlockerRequestDTO talkWithNpcFlockerRequestDTO = value as TalkWithNpcFlockerRequestDTO;
                            SubItemToken token36 = ProtoReader.StartSubItem(source);
                            TalkWithNpcFlockerRequestDTO value37 = Serialization.Read(talkWithNpcFlockerRequestDTO, source);
                            ProtoReader.EndSubItem(token36, source);
                            value = value37;
                            continue;
                        }
                    // Field 138 selects BuyExternalOfferFromShopRequestDTO, the first of the
                    // shop-named classes that run through 140 and appear again at 187, each with
                    // its own field and nested reader.
                    case 138:
                        {
                            if (value != null && !(value is BuyExternalOfferFromShopRequestDTO))
                            {
                                BuyExternalOfferFromShopRequestDTO created = new BuyExternalOfferFromShopRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            BuyExternalOfferFromShopRequestDTO buyExternalOfferFromShopRequestDTO = value as BuyExternalOfferFromShopRequestDTO;
                            SubItemToken token37 = ProtoReader.StartSubItem(source);
                            BuyExternalOfferFromShopRequestDTO value38 = Serialization.Read(buyExternalOfferFromShopRequestDTO, source);
                            ProtoReader.EndSubItem(token37, source);
                            value = value38;
                            continue;
                        }
                    // Field 139 selects BuyShopOfferRequestDTO. Fields 140 and 187 select classes
                    // whose names extend this one, but they are still matched by exact field
                    // number, never by name.
                    case 139:
                        {
                            if (value != null && !(value is BuyShopOfferRequestDTO))
                            {
                                BuyShopOfferRequestDTO created = new BuyShopOfferRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            BuyShopOfferRequestDTO buyShopOfferRequestDTO = value as BuyShopOfferRequestDTO;
                            SubItemToken token38 = ProtoReader.StartSubItem(source);
                            BuyShopOfferRequestDTO value39 = Serialization.Read(buyShopOfferRequestDTO, source);
                            ProtoReader.EndSubItem(token38, source);
                            value = value39;
                            continue;
                        }
                    // Field 140 selects BuyShopOfferWithSpecificSlotRequestDTO. The created
                    // instance is visible outside the if-block only through value, so the cast on
                    // the next line reads value rather than created.
                    case 140:
                        {
                            if (value != null && !(value is BuyShopOfferWithSpecificSlotRequestDTO))
                            {
                                BuyShopOfferWithSpecificSlotRequestDTO created = new BuyShopOfferWithSpecificSlotRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            BuyShopOfferWithSpecificSlotRequestDTO buyShopOfferWithSpecificSlotRequestDTO = value as BuyShopOfferWithSpecificSlotRequestDTO;
                            SubItemToken token39 = ProtoReader.StartSubItem(source);
                            BuyShopOfferWithSpecificSlotRequestDTO value40 = Serialization.Read(buyShopOfferWithSpecificSlotRequestDTO, source);
                            ProtoReader.EndSubItem(token39, source);
                            value = value40;
                            continue;
                        }
                    // Field 141 selects ClaimCollectionRewardRequestDTO. With value null and this
                    // as the only field, the loop runs once, value becomes the overload's result,
                    // and the check after the loop throws only if that result is null.
                    case 141:
                        {
                            if (value != null && !(value is ClaimCollectionRewardRequestDTO))
                            {
                                ClaimCollectionRewardRequestDTO created = new ClaimCollectionRewardRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ClaimCollectionRewardRequestDTO claimCollectionRewardRequestDTO = value as ClaimCollectionRewardRequestDTO;
                            SubItemToken token40 = ProtoReader.StartSubItem(source);
                            ClaimCollectionRewardRequestDTO value41 = Serialization.Read(claimCollectionRewardRequestDTO, source);
                            ProtoReader.EndSubItem(token40, source);
                            value = value41;
                            continue;
                        }
                    // Field 142 selects IncreaseInventoryLimitRequestDTO. The case labels are
                    // distinct constants, so the order of cases has no effect on which one runs.
                    case 142:
                        {
                            if (value != null && !(value is IncreaseInventoryLimitRequestDTO))
                            {
                                IncreaseInventoryLimitRequestDTO created = new IncreaseInventoryLimitRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            IncreaseInventoryLimitRequestDTO increaseInventoryLimitRequestDTO = value as IncreaseInventoryLimitRequestDTO;
                            SubItemToken token41 = ProtoReader.StartSubItem(source);
                            IncreaseInventoryLimitRequestDTO value42 = Serialization.Read(increaseInventoryLimitRequestDTO, source);
                            ProtoReader.EndSubItem(token41, source);
                            value = value42;
                            continue;
                        }
                    // Field 143 selects InstantBuyCurrencyRequestDTO. The nested Read sees a
                    // reader bounded by this field's length prefix, so an empty sub-message gives
                    // it no fields to read.
                    case 143:
                        {
                            if (value != null && !(value is InstantBuyCurrencyRequestDTO))
                            {
                                InstantBuyCurrencyRequestDTO created = new InstantBuyCurrencyRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            InstantBuyCurrencyRequestDTO instantBuyCurrencyRequestDTO = value as InstantBuyCurrencyRequestDTO;
                            SubItemToken token42 = ProtoReader.StartSubItem(source);
                            InstantBuyCurrencyRequestDTO value43 = Serialization.Read(instantBuyCurrencyRequestDTO, source);
                            ProtoReader.EndSubItem(token42, source);
                            value = value43;
                            continue;
                        }
                    // Field 144 selects UpdateSpecialOfferEnvironmentRequestDTO. Trace with an
                    // empty sub-message and value null: StartSubItem reads length 0, the overload
                    // receives null and no fields, EndSubItem returns at once, and value takes
                    // whatever the overload returned.
                    case 144:
                        {
                            if (value != null && !(value is UpdateSpecialOfferEnvironmentRequestDTO))
                            {
                                UpdateSpecialOfferEnvironmentRequestDTO created = new UpdateSpecialOfferEnvironmentRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            UpdateSpecialOfferEnvironmentRequestDTO updateSpecialOfferEnvironmentRequestDTO = value as UpdateSpecialOfferEnvironmentRequestDTO;
                            SubItemToken token43 = ProtoReader.StartSubItem(source);
                            UpdateSpecialOfferEnvironmentRequestDTO value44 = Serialization.Read(updateSpecialOfferEnvironmentRequestDTO, source);
                            ProtoReader.EndSubItem(token43, source);
                            value = value44;
                            continue;
                        }
                    // Field 145 selects FinishCurrentLeagueRequestDTO, the first of the
                    // league-named classes through 150. Grouping by name has no effect on how the
                    // cases behave.
                    case 145:
                        {
                            if (value != null && !(value is FinishCurrentLeagueRequestDTO))
                            {
                                FinishCurrentLeagueRequestDTO created = new FinishCurrentLeagueRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FinishCurrentLeagueRequestDTO finishCurrentLeagueRequestDTO = value as FinishCurrentLeagueRequestDTO;
                            SubItemToken token44 = ProtoReader.StartSubItem(source);
                            FinishCurrentLeagueRequestDTO value45 = Serialization.Read(finishCurrentLeagueRequestDTO, source);
                            ProtoReader.EndSubItem(token44, source);
                            value = value45;
                            continue;
                        }
                    // Field 146 selects GetCompetitorsRequestDTO, a different class and field from
                    // FetchEventCompetitorsRequestDTO at 124 despite the similar name.
                    case 146:
                        {
                            if (value != null && !(value is GetCompetitorsRequestDTO))
                            {
                                GetCompetitorsRequestDTO created = new GetCompetitorsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            GetCompetitorsRequestDTO getCompetitorsRequestDTO = value as GetCompetitorsRequestDTO;
                            SubItemToken token45 = ProtoReader.StartSubItem(source);
                            GetCompetitorsRequestDTO value46 = Serialization.Read(getCompetitorsRequestDTO, source);
                            ProtoReader.EndSubItem(token45, source);
                            value = value46;
                            continue;
                        }
                    // Field 147 selects GetCurrentLeagueSetupRequestDTO. Case 240 writes
                    // ClientVersion directly on value, so the class chosen here decides which
                    // object receives it when 240 comes later.
                    case 147:
                        {
                            if (value != null && !(value is GetCurrentLeagueSetupRequestDTO))
                            {
                                GetCurrentLeagueSetupRequestDTO created = new GetCurrentLeagueSetupRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            GetCurrentLeagueSetupRequestDTO getCurrentLeagueSetupRequestDTO = value as GetCurrentLeagueSetupRequestDTO;
                            SubItemToken token46 = ProtoReader.StartSubItem(source);
                            GetCurrentLeagueSetupRequestDTO value47 = Serialization.Read(getCurrentLeagueSetupRequestDTO, source);
                            ProtoReader.EndSubItem(token46, source);
                            value = value47;
                            continue;
                        }
                    // Field 148 selects GetLeaguePvPOpponentsRequestDTO. Nothing in this case
                    // looks at field 240 or ClientVersion, because the base field is handled only
                    // in its own case further down.
                    case 148:
                        {
                            if (value != null && !(value is GetLeaguePvPOpponentsRequestDTO))
                            {
                                GetLeaguePvPOpponentsRequestDTO created = new GetLeaguePvPOpponentsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            GetLeaguePvPOpponentsRequestDTO getLeaguePvPOpponentsRequestDTO = value as GetLeaguePvPOpponentsRequestDTO;
                            SubItemToken token47 = ProtoReader.StartSubItem(source);
                            GetLeaguePvPOpponentsRequestDTO value48 = Serialization.Read(getLeaguePvPOpponentsRequestDTO, source);
                            ProtoReader.EndSubItem(token47, source);
                            value = value48;
                            continue;
                        }
                    // Field 149 selects JoinCurrentLeagueRequestDTO, distinct from
                    // JoinClanRequestDTO at 114 and JoinEventRequestDTO at 127. Each is recognised
                    // by its field number alone.
                    case 149:
                        {
                            if (value != null && !(value is JoinCurrentLeagueRequestDTO))
                            {
                                JoinCurrentLeagueRequestDTO created = new JoinCurrentLeagueRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            JoinCurrentLeagueRequestDTO joinCurrentLeagueRequestDTO = value as JoinCurrentLeagueRequestDTO;
                            SubItemToken token48 = ProtoReader.StartSubItem(source);
                            JoinCurrentLeagueRequestDTO value49 = Serialization.Read(joinCurrentLeagueRequestDTO, source);
                            ProtoReader.EndSubItem(token48, source);
                            value = value49;
                            continue;
                        }
                    // Field 150 selects SubmitMatchmakingParametersRequestDTO. ReadFieldHeader has
                    // already consumed the field tag, so StartSubItem starts at the length prefix
                    // that follows it.
                    case 150:
                        {
                            if (value != null && !(value is SubmitMatchmakingParametersRequestDTO))
                            {
                                SubmitMatchmakingParametersRequestDTO created = new SubmitMatchmakingParametersRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SubmitMatchmakingParametersRequestDTO submitMatchmakingParametersRequestDTO = value as SubmitMatchmakingParametersRequestDTO;
                            SubItemToken token49 = ProtoReader.StartSubItem(source);
                            SubmitMatchmakingParametersRequestDTO value50 = Serialization.Read(submitMatchmakingParametersRequestDTO, source);
                            ProtoReader.EndSubItem(token49, source);
                            value = value50;
                            continue;
                        }
                    // Field 151 selects FetchMessagesRequestDTO, the first of four message-named
                    // classes through 154, each with its own case.
                    case 151:
                        {
                            if (value != null && !(value is FetchMessagesRequestDTO))
                            {
                                FetchMessagesRequestDTO created = new FetchMessagesRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FetchMessagesRequestDTO fetchMessagesRequestDTO = value as FetchMessagesRequestDTO;
                            SubItemToken token50 = ProtoReader.StartSubItem(source);
                            FetchMessagesRequestDTO value51 = Serialization.Read(fetchMessagesRequestDTO, source);
                            ProtoReader.EndSubItem(token50, source);
                            value = value51;
                            continue;
                        }
                    // Field 152 selects ReadMessagesRequestDTO. Worked tag: field 152 with the
                    // length-delimited wire type is encoded as the varint of 152 × 8 + 2 = 1218,
                    // which takes two bytes, unlike field numbers up to 15, which fit in one.
                    case 152:
                        {
                            if (value != null && !(value is ReadMessagesRequestDTO))
                            {
                                ReadMessagesRequestDTO created = new ReadMessagesRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ReadMessagesRequestDTO readMessagesRequestDTO = value as ReadMessagesRequestDTO;
                            SubItemToken token51 = ProtoReader.StartSubItem(source);
                            ReadMessagesRequestDTO value52 = Serialization.Read(readMessagesRequestDTO, source);
                            ProtoReader.EndSubItem(token51, source);
                            value = value52;
                            continue;
                        }
                    // Field 153 selects RemoveMessagesRequestDTO. Every tag in this switch, from
                    // 100 × 8 + 2 = 802 up to 240 × 8 + 2 = 1922, lies between 128 and 16383, so
                    // each header read here is a two-byte varint.
                    case 153:
                        {
                            if (value != null && !(value is RemoveMessagesRequestDTO))
                            {
                                RemoveMessagesRequestDTO created = new RemoveMessagesRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            RemoveMessagesRequestDTO removeMessagesRequestDTO = value as RemoveMessagesRequestDTO;
                            SubItemToken token52 = ProtoReader.StartSubItem(source);
                            RemoveMessagesRequestDTO value53 = Serialization.Read(removeMessagesRequestDTO, source);
                            ProtoReader.EndSubItem(token52, source);
                            value = value53;
                            continue;
                        }
                    // Field 154 selects SendMessagesRequestDTO. Once this case returns to the
                    // loop, the next header comes from the outer message, because EndSubItem has
                    // restored the outer limit.
                    case 154:
                        {
                            if (value != null && !(value is SendMessagesRequestDTO))
                            {
                                SendMessagesRequestDTO created = new SendMessagesRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SendMessagesRequestDTO sendMessagesRequestDTO = value as SendMessagesRequestDTO;
                            SubItemToken token53 = ProtoReader.StartSubItem(source);
                            SendMessagesRequestDTO value54 = Serialization.Read(sendMessagesRequestDTO, source);
                            ProtoReader.EndSubItem(token53, source);
                            value = value54;
                            continue;
                        }
                    // Field 155 selects FetchServerTimeRequestDTO. Whatever the class carries, its
                    // payload arrives as a length-prefixed sub-message, so the StartSubItem and
                    // EndSubItem pair is still needed to step over its length prefix.
                    case 155:
                        {
                            if (value != null && !(value is FetchServerTimeRequestDTO))
                            {
                                FetchServerTimeRequestDTO created = new FetchServerTimeRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FetchServerTimeRequestDTO fetchServerTimeRequestDTO = value as FetchServerTimeRequestDTO;
                            SubItemToken token54 = ProtoReader.StartSubItem(source);
                            FetchServerTimeRequestDTO value55 = Serialization.Read(fetchServerTimeRequestDTO, source);
                            ProtoReader.EndSubItem(token54, source);
                            value = value55;
                            continue;
                        }
                    // Field 156 selects GetDailyLoginCalendarRequestDTO. Field 159 selects a
                    // different daily-login class, and neither case refers to the other.
                    case 156:
                        {
                            if (value != null && !(value is GetDailyLoginCalendarRequestDTO))
                            {
                                GetDailyLoginCalendarRequestDTO created = new GetDailyLoginCalendarRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            GetDailyLoginCalendarRequestDTO getDailyLoginCalendarRequestDTO = value as GetDailyLoginCalendarRequestDTO;
                            SubItemToken token55 = ProtoReader.StartSubItem(source);
                            GetDailyLoginCalendarRequestDTO value56 = Serialization.Read(getDailyLoginCalendarRequestDTO, source);
                            ProtoReader.EndSubItem(token55, source);
                            value = value56;
                            continue;
                        }
                    // Field 157 selects ClaimDailyTicketsRequestDTO. On the Merge path value is
                    // reassigned twice, first by the Merge result and then by the nested Read
                    // result, and only the second survives the case.
                    case 157:
                        {
                            if (value != null && !(value is ClaimDailyTicketsRequestDTO))
                            {
                                ClaimDailyTicketsRequestDTO created = new ClaimDailyTicketsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ClaimDailyTicketsRequestDTO claimDailyTicketsRequestDTO = value as ClaimDailyTicketsRequestDTO;
                            SubItemToken token56 = ProtoReader.StartSubItem(source);
                            ClaimDailyTicketsRequestDTO value57 = Serialization.Read(claimDailyTicketsRequestDTO, source);
                            ProtoReader.EndSubItem(token56, source);
                            value = value57;
                            continue;
                        }
                    // Field 158 selects GetAcceptedFriendsRequestDTO, the first of the
                    // friend-named classes together with 161 to 163.
                    case 158:
                        {
                            if (value != null && !(value is GetAcceptedFriendsRequestDTO))
                            {
                                GetAcceptedFriendsRequestDTO created = new GetAcceptedFriendsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            GetAcceptedFriendsRequestDTO getAcceptedFriendsRequestDTO = value as GetAcceptedFriendsRequestDTO;
                            SubItemToken token57 = ProtoReader.StartSubItem(source);
                            GetAcceptedFriendsRequestDTO value58 = Serialization.Read(getAcceptedFriendsRequestDTO, source);
                            ProtoReader.EndSubItem(token57, source);
                            value = value58;
                            continue;
                        }
                    // Field 159 selects ClaimDailyLoginRewardRequestDTO. It sits between
                    // friend-named fields, so the numbering is not grouped strictly by name, and
                    // only the number decides the case.
                    case 159:
                        {
                            if (value != null && !(value is ClaimDailyLoginRewardRequestDTO))
                            {
                                ClaimDailyLoginRewardRequestDTO created = new ClaimDailyLoginRewardRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ClaimDailyLoginRewardRequestDTO claimDailyLoginRewardRequestDTO = value as ClaimDailyLoginRewardRequestDTO;
                            SubItemToken token58 = ProtoReader.StartSubItem(source);
                            ClaimDailyLoginRewardRequestDTO value59 = Serialization.Read(claimDailyLoginRewardRequestDTO, source);
                            ProtoReader.EndSubItem(token58, source);
                            value = value59;
                            continue;
                        }
                    // Field 160 selects GetPlayerChatDataRequestDTO. The nested overload receives
                    // the same source reader, so any reference tracking or model state on it is
                    // shared with this outer read.
                    case 160:
                        {
                            if (value != null && !(value is GetPlayerChatDataRequestDTO))
                            {
                                GetPlayerChatDataRequestDTO created = new GetPlayerChatDataRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            GetPlayerChatDataRequestDTO getPlayerChatDataRequestDTO = value as GetPlayerChatDataRequestDTO;
                            SubItemToken token59 = ProtoReader.StartSubItem(source);
                            GetPlayerChatDataRequestDTO value60 = Serialization.Read(getPlayerChatDataRequestDTO, source);
                            ProtoReader.EndSubItem(token59, source);
                            value = value60;
                            continue;
                        }
                    // Field 161 selects GetRecommendedFriendsRequestDTO, a separate class from
                    // GetRecommendedClansRequestDTO at 113.
                    case 161:
                        {
                            if (value != null && !(value is GetRecommendedFriendsRequestDTO))
                            {
                                GetRecommendedFriendsRequestDTO created = new GetRecommendedFriendsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            GetRecommendedFriendsRequestDTO getRecommendedFriendsRequestDTO = value as GetRecommendedFriendsRequestDTO;
                            SubItemToken token60 = ProtoReader.StartSubItem(source);
                            GetRecommendedFriendsRequestDTO value61 = Serialization.Read(getRecommendedFriendsRequestDTO, source);
                            ProtoReader.EndSubItem(token60, source);
                            value = value61;
                            continue;
                        }
                    // Field 162 selects GetSpecificFriendsRequestDTO. As in every case, a
                    // malformed length prefix is left to StartSubItem and the nested reader,
                    // because this method adds no checks of its own.
                    case 162:
                        {
                            if (value != null && !(value is GetSpecificFriendsRequestDTO))
                            {
                                GetSpecificFriendsRequestDTO created = new GetSpecificFriendsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            GetSpecificFriendsRequestDTO getSpecificFriendsRequestDTO = value as GetSpecificFriendsRequestDTO;
                            SubItemToken token61 = ProtoReader.StartSubItem(source);
                            GetSpecificFriendsRequestDTO value62 = Serialization.Read(getSpecificFriendsRequestDTO, source);
                            ProtoReader.EndSubItem(token61, source);
                            value = value62;
                            continue;
                        }
                    // Field 163 selects RemoveAcceptedFriendsRequestDTO. Trace with value null,
                    // this field and then an unknown field 300: this case stores the overload's
                    // result, and the unknown field is then skipped if that result is non-null or
                    // leads to ThrowCannotCreateInstance if it is null.
                    case 163:
                        {
                            if (value != null && !(value is RemoveAcceptedFriendsRequestDTO))
                            {
                                RemoveAcceptedFriendsRequestDTO created = new RemoveAcceptedFriendsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            RemoveAcceptedFriendsRequestDTO removeAcceptedFriendsRequestDTO = value as RemoveAcceptedFriendsRequestDTO;
                            SubItemToken token62 = ProtoReader.StartSubItem(source);
                            RemoveAcceptedFriendsRequestDTO value63 = Serialization.Read(removeAcceptedFriendsRequestDTO, source);
                            ProtoReader.EndSubItem(token62, source);
                            value = value63;
                            continue;
                        }
                    // Field 164 selects SetExternalSocialIdRequestDTO, the first of three
                    // setter-named classes through 166.
                    case 164:
                        {
                            if (value != null && !(value is SetExternalSocialIdRequestDTO))
                            {
                                SetExternalSocialIdRequestDTO created = new SetExternalSocialIdRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SetExternalSocialIdRequestDTO setExternalSocialIdRequestDTO = value as SetExternalSocialIdRequestDTO;
                            SubItemToken token63 = ProtoReader.StartSubItem(source);
                            SetExternalSocialIdRequestDTO value64 = Serialization.Read(setExternalSocialIdRequestDTO, source);
                            ProtoReader.EndSubItem(token63, source);
                            value = value64;
                            continue;
                        }
                    // Field 165 selects SetPlayerAvatarRequestDTO. Field 189 selects another
                    // player setter, SetPlayerAgeRequestDTO, in its own case.
                    case 165:
                        {
                            if (value != null && !(value is SetPlayerAvatarRequestDTO))
                            {
                                SetPlayerAvatarRequestDTO created = new SetPlayerAvatarRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SetPlayerAvatarRequestDTO setPlayerAvatarRequestDTO = value as SetPlayerAvatarRequestDTO;
                            SubItemToken token64 = ProtoReader.StartSubItem(source);
                            SetPlayerAvatarRequestDTO value65 = Serialization.Read(setPlayerAvatarRequestDTO, source);
                            ProtoReader.EndSubItem(token64, source);
                            value = value65;
                            continue;
                        }
                    // Field 166 selects SetSocialPlayerNameRequestDTO. It follows the same four
                    // steps as the other cases: an optional class switch, the cast, the bounded
                    // nested read, and adoption of the result.
                    case 166:
                        {
                            if (value != null && !(value is SetSocialPlayerNameRequestDTO))
                            {
                                SetSocialPlayerNameRequestDTO created = new SetSocialPlayerNameRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SetSocialPlayerNameRequestDTO setSocialPlayerNameRequestDTO = value as SetSocialPlayerNameRequestDTO;
                            SubItemToken token65 = ProtoReader.StartSubItem(source);
                            SetSocialPlayerNameRequestDTO value66 = Serialization.Read(setSocialPlayerNameRequestDTO, source);
                            ProtoReader.EndSubItem(token65, source);
                            value = value66;
                            continue;
                        }
                    // Field 167 selects FinishTutorialRequestDTO. The cast local and the result
                    // local are kept apart because the object passed to the overload and the
                    // object it returns can differ.
                    case 167:
                        {
                            if (value != null && !(value is FinishTutorialRequestDTO))
                            {
                                FinishTutorialRequestDTO created = new FinishTutorialRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            FinishTutorialRequestDTO finishTutorialRequestDTO = value as FinishTutorialRequestDTO;
                            SubItemToken token66 = ProtoReader.StartSubItem(source);
                            FinishTutorialRequestDTO value67 = Serialization.Read(finishTutorialRequestDTO, source);
                            ProtoReader.EndSubItem(token66, source);
                            value = value67;
                            continue;
                        }
                    // Field 168 selects ClaimTaskRewardRequestDTO. Field 174 selects
                    // SkipTaskInstantRequestDTO, and the two share a word in their names but not a
                    // case or a reader.
                    case 168:
                        {
                            if (value != null && !(value is ClaimTaskRewardRequestDTO))
                            {
                                ClaimTaskRewardRequestDTO created = new ClaimTaskRewardRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ClaimTaskRewardRequestDTO claimTaskRewardRequestDTO = value as ClaimTaskRewardRequestDTO;
                            SubItemToken token67 = ProtoReader.StartSubItem(source);
                            ClaimTaskRewardRequestDTO value68 = Serialization.Read(claimTaskRewardRequestDTO, source);
                            ProtoReader.EndSubItem(token67, source);
                            value = value68;
                            continue;
                        }
                    // Field 169 selects CollectGoldmineRequestDTO, and field 176 selects
                    // SpawnGoldmineRequestDTO. A stream with 169 then 176 goes through the Merge
                    // branch in case 176 unless the object from 169 already is a
                    // SpawnGoldmineRequestDTO.
                    case 169:
                        {
                            if (value != null && !(value is CollectGoldmineRequestDTO))
                            {
                                CollectGoldmineRequestDTO created = new CollectGoldmineRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            CollectGoldmineRequestDTO collectGoldmineRequestDTO = value as CollectGoldmineRequestDTO;
                            SubItemToken token68 = ProtoReader.StartSubItem(source);
                            CollectGoldmineRequestDTO value69 = Serialization.Read(collectGoldmineRequestDTO, source);
                            ProtoReader.EndSubItem(token68, source);
                            value = value69;
                            continue;
                        }
                    // Field 170 selects ConfirmAndRewardQuestRequestDTO. Like the other cases it
                    // returns to the loop with continue and never leaves the method early, so the
                    // only exits are the end of fields and an exception.
                    case 170:
                        {
                            if (value != null && !(value is ConfirmAndRewardQuestRequestDTO))
                            {
                                ConfirmAndRewardQuestRequestDTO created = new ConfirmAndRewardQuestRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ConfirmAndRewardQuestRequestDTO confirmAndRewardQuestRequestDTO = value as ConfirmAndRewardQuestRequestDTO;
                            SubItemToken token69 = ProtoReader.StartSubItem(source);
                            ConfirmAndRewardQuestRequestDTO value70 = Serialization.Read(confirmAndRewardQuestRequestDTO, source);
                            ProtoReader.EndSubItem(token69, source);
                            value = value70;
                            continue;
                        }
                    // Field 171 selects ManagedFrequentUpdateRequestDTO. This method does no
                    // buffering of its own, so the work per request is the nested read plus one
                    // Merge whenever the class changes.
                    case 171:
                        {
                            if (value != null && !(value is ManagedFrequentUpdateRequestDTO))
                            {
                                ManagedFrequentUpdateRequestDTO created = new ManagedFrequentUpdateRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ManagedFrequentUpdateRequestDTO managedFrequentUpdateRequestDTO = value as ManagedFrequentUpdateRequestDTO;
                            SubItemToken token70 = ProtoReader.StartSubItem(source);
                            ManagedFrequentUpdateRequestDTO value71 = Serialization.Read(managedFrequentUpdateRequestDTO, source);
                            ProtoReader.EndSubItem(token70, source);
                            value = value71;
                            continue;
                        }
                    // Field 172 selects RegisterClientQuestTriggerRequestDTO. The counters token71
                    // and value72 show the drift: field 172 is the 71st subclass case, because
                    // fields 102 and 121 have no case.
                    case 172:
                        {
                            if (value != null && !(value is RegisterClientQuestTriggerRequestDTO))
                            {
                                RegisterClientQuestTriggerRequestDTO created = new RegisterClientQuestTriggerRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            RegisterClientQuestTriggerRequestDTO registerClientQuestTriggerRequestDTO = value as RegisterClientQuestTriggerRequestDTO;
                            SubItemToken token71 = ProtoReader.StartSubItem(source);
                            RegisterClientQuestTriggerRequestDTO value72 = Serialization.Read(registerClientQuestTriggerRequestDTO, source);
                            ProtoReader.EndSubItem(token71, source);
                            value = value72;
                            continue;
                        }
                    // Field 173 selects ResolveCollectibleRequestDTO. The is-test and the as-cast
                    // both accept classes derived from it, so such an object skips the Merge
                    // branch and is filled as it is.
                    case 173:
                        {
                            if (value != null && !(value is ResolveCollectibleRequestDTO))
                            {
                                ResolveCollectibleRequestDTO created = new ResolveCollectibleRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ResolveCollectibleRequestDTO resolveCollectibleRequestDTO = value as ResolveCollectibleRequestDTO;
                            SubItemToken token72 = ProtoReader.StartSubItem(source);
                            ResolveCollectibleRequestDTO value73 = Serialization.Read(resolveCollectibleRequestDTO, source);
                            ProtoReader.EndSubItem(token72, source);
                            value = value73;
                            continue;
                        }
                    // Field 174 selects SkipTaskInstantRequestDTO. A caller-supplied object of a
                    // class derived from it would be kept and filled without a class switch, since
                    // both the is-test and the cast accept it.
                    case 174:
                        {
                            if (value != null && !(value is SkipTaskInstantRequestDTO))
                            {
                                SkipTaskInstantRequestDTO created = new SkipTaskInstantRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SkipTaskInstantRequestDTO skipTaskInstantRequestDTO = value as SkipTaskInstantRequestDTO;
                            SubItemToken token73 = ProtoReader.StartSubItem(source);
                            SkipTaskInstantRequestDTO value74 = Serialization.Read(skipTaskInstantRequestDTO, source);
                            ProtoReader.EndSubItem(token73, source);
                            value = value74;
                            continue;
                        }
                    // Field 175 selects SpawnCampaignRequestDTO. Fields 175 to 179, and 128, all
                    // carry spawn-named classes, each in its own case.
                    case 175:
                        {
                            if (value != null && !(value is SpawnCampaignRequestDTO))
                            {
                                SpawnCampaignRequestDTO created = new SpawnCampaignRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SpawnCampaignRequestDTO spawnCampaignRequestDTO = value as SpawnCampaignRequestDTO;
                            SubItemToken token74 = ProtoReader.StartSubItem(source);
                            SpawnCampaignRequestDTO value75 = Serialization.Read(spawnCampaignRequestDTO, source);
                            ProtoReader.EndSubItem(token74, source);
                            value = value75;
                            continue;
                        }
                    // Field 176 selects SpawnGoldmineRequestDTO. On the Merge path the new
                    // instance first holds its constructor defaults, and Merge then places the
                    // earlier data over them.
                    case 176:
                        {
                            if (value != null && !(value is SpawnGoldmineRequestDTO))
                            {
                                SpawnGoldmineRequestDTO created = new SpawnGoldmineRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SpawnGoldmineRequestDTO spawnGoldmineRequestDTO = value as SpawnGoldmineRequestDTO;
                            SubItemToken token75 = ProtoReader.StartSubItem(source);
                            SpawnGoldmineRequestDTO value76 = Serialization.Read(spawnGoldmineRequestDTO, source);
                            ProtoReader.EndSubItem(token75, source);
                            value = value76;
                            continue;
                        }
                    // Field 177 selects SpawnQuestForcedRequestDTO. This method does not look at
                    // the fields the overload reads and only adopts the object that comes back.
                    case 177:
                        {
                            if (value != null && !(value is SpawnQuestForcedRequestDTO))
                            {
                                SpawnQuestForcedRequestDTO created = new SpawnQuestForcedRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SpawnQuestForcedRequestDTO spawnQuestForcedRequestDTO = value as SpawnQuestForcedRequestDTO;
                            SubItemToken token76 = ProtoReader.StartSubItem(source);
                            SpawnQuestForcedRequestDTO value77 = Serialization.Read(spawnQuestForcedRequestDTO, source);
                            ProtoReader.EndSubItem(token76, source);
                            value = value77;
                            continue;
                        }
                    // Field 178 selects SpawnScoutTargetHotspotsRequestDTO, and 179 selects the
                    // shorter-named SpawnScoutTargetsRequestDTO. The names start alike, but
                    // matching is by field number only.
                    case 178:
                        {
                            if (value != null && !(value is SpawnScoutTargetHotspotsRequestDTO))
                            {
                                SpawnScoutTargetHotspotsRequestDTO created = new SpawnScoutTargetHotspotsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SpawnScoutTargetHotspotsRequestDTO spawnScoutTargetHotspotsRequestDTO = value as SpawnScoutTargetHotspotsRequestDTO;
                            SubItemToken token77 = ProtoReader.StartSubItem(source);
                            SpawnScoutTargetHotspotsRequestDTO value78 = Serialization.Read(spawnScoutTargetHotspotsRequestDTO, source);
                            ProtoReader.EndSubItem(token77, source);
                            value = value78;
                            continue;
                        }
                    // Field 179 selects SpawnScoutTargetsRequestDTO. Its length-delimited tag is
                    // 179 × 8 + 2 = 1434, which the loop receives as field number 179 once
                    // ReadFieldHeader has split off the wire type.
                    case 179:
                        {
                            if (value != null && !(value is SpawnScoutTargetsRequestDTO))
                            {
                                SpawnScoutTargetsRequestDTO created = new SpawnScoutTargetsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SpawnScoutTargetsRequestDTO spawnScoutTargetsRequestDTO = value as SpawnScoutTargetsRequestDTO;
                            SubItemToken token78 = ProtoReader.StartSubItem(source);
                            SpawnScoutTargetsRequestDTO value79 = Serialization.Read(spawnScoutTargetsRequestDTO, source);
                            ProtoReader.EndSubItem(token78, source);
                            value = value79;
                            continue;
                        }
                    // Field 180 selects UpdateScoutsRequestDTO, and 181 selects
                    // UpgradeScoutLevelRequestDTO. They are separate cases even though both names
                    // mention scouts.
                    case 180:
                        {
                            if (value != null && !(value is UpdateScoutsRequestDTO))
                            {
                                UpdateScoutsRequestDTO created = new UpdateScoutsRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            UpdateScoutsRequestDTO updateScoutsRequestDTO = value as UpdateScoutsRequestDTO;
                            SubItemToken token79 = ProtoReader.StartSubItem(source);
                            UpdateScoutsRequestDTO value80 = Serialization.Read(updateScoutsRequestDTO, source);
                            ProtoReader.EndSubItem(token79, source);
                            value = value80;
                            continue;
                        }
                    // Field 181 selects UpgradeScoutLevelRequestDTO. After this case the reader
                    // sits just past its sub-message, ready for the next outer header.
                    case 181:
                        {
                            if (value != null && !(value is UpgradeScoutLevelRequestDTO))
                            {
                                UpgradeScoutLevelRequestDTO created = new UpgradeScoutLevelRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            UpgradeScoutLevelRequestDTO upgradeScoutLevelRequestDTO = value as UpgradeScoutLevelRequestDTO;
                            SubItemToken token80 = ProtoReader.StartSubItem(source);
                            UpgradeScoutLevelRequestDTO value81 = Serialization.Read(upgradeScoutLevelRequestDTO, source);
                            ProtoReader.EndSubItem(token80, source);
                            value = value81;
                            continue;
                        }
                    // Field 182 selects AddLootTableRequestDTO and ends the gap-free run that
                    // starts at 122. Field 183 has no case, so a header with that number is
                    // skipped or, with value null, reaches ThrowCannotCreateInstance.
                    case 182:
                        {
                            if (value != null && !(value is AddLootTableRequestDTO))
                            {
                                AddLootTableRequestDTO created = new AddLootTableRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            AddLootTableRequestDTO addLootTableRequestDTO = value as AddLootTableRequestDTO;
                            SubItemToken token81 = ProtoReader.StartSubItem(source);
                            AddLootTableRequestDTO value82 = Serialization.Read(addLootTableRequestDTO, source);
                            ProtoReader.EndSubItem(token81, source);
                            value = value82;
                            continue;
                        }
                    // Field 184 selects ServerStatusRequestDTO, the first case after the gap at
                    // 183. The counters token82 and value83 show it is the 82nd subclass case.
                    case 184:
                        {
                            if (value != null && !(value is ServerStatusRequestDTO))
                            {
                                ServerStatusRequestDTO created = new ServerStatusRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            ServerStatusRequestDTO serverStatusRequestDTO = value as ServerStatusRequestDTO;
                            SubItemToken token82 = ProtoReader.StartSubItem(source);
                            ServerStatusRequestDTO value83 = Serialization.Read(serverStatusRequestDTO, source);
                            ProtoReader.EndSubItem(token82, source);
                            value = value83;
                            continue;
                        }
                    // Field 185 selects VersionQueryRequest, the only class here whose name lacks
                    // the DTO suffix, and it is handled exactly like the rest.
                    case 185:
                        {
                            if (value != null && !(value is VersionQueryRequest))
                            {
                                VersionQueryRequest created = new VersionQueryRequest();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            VersionQueryRequest versionQueryRequest = value as VersionQueryRequest;
                            SubItemToken token83 = ProtoReader.StartSubItem(source);
                            VersionQueryRequest value84 = Serialization.Read(versionQueryRequest, source);
                            ProtoReader.EndSubItem(token83, source);
                            value = value84;
                            continue;
                        }
                    // Field 186 selects EvolveFlockerInstantlyRequestDTO. Class choice depends
                    // only on the number, so the switch never confuses it with
                    // EvolveFlockerRequestDTO at 131. A stream carrying both goes through Merge
                    // unless one class derives from the other.
                    case 186:
                        {
                            if (value != null && !(value is EvolveFlockerInstantlyRequestDTO))
                            {
                                EvolveFlockerInstantlyRequestDTO created = new EvolveFlockerInstantlyRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            EvolveFlockerInstantlyRequestDTO evolveFlockerInstantlyRequestDTO = value as EvolveFlockerInstantlyRequestDTO;
                            SubItemToken token84 = ProtoReader.StartSubItem(source);
                            EvolveFlockerInstantlyRequestDTO value85 = Serialization.Read(evolveFlockerInstantlyRequestDTO, source);
                            ProtoReader.EndSubItem(token84, source);
                            value = value85;
                            continue;
                        }
                    // Field 187 selects BuyShopOfferWithSpecificSlotAndCountRequestDTO. Fields
                    // 139, 140 and 187 name longer and longer shop offer classes. If one of them
                    // derived from another, an object of the derived class would pass the base
                    // variant's is-test and skip its Merge.
                    case 187:
                        {
                            if (value != null && !(value is BuyShopOfferWithSpecificSlotAndCountRequestDTO))
                            {
                                BuyShopOfferWithSpecificSlotAndCountRequestDTO created = new BuyShopOfferWithSpecificSlotAndCountRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            BuyShopOfferWithSpecificSlotAndCountRequestDTO buyShopOfferWithSpecificSlotAndCountRequestDTO = value as BuyShopOfferWithSpecificSlotAndCountRequestDTO;
                            SubItemToken token85 = ProtoReader.StartSubItem(source);
                            BuyShopOfferWithSpecificSlotAndCountRequestDTO value86 = Serialization.Read(buyShopOfferWithSpecificSlotAndCountRequestDTO, source);
                            ProtoReader.EndSubItem(token85, source);
                            value = value86;
                            continue;
                        }
                    // Field 188 selects LoginRequestDTO. This case does not set ClientVersion, so
                    // only field 240, or whatever Merge carries over, affects it.
                    case 188:
                        {
                            if (value != null && !(value is LoginRequestDTO))
                            {
                                LoginRequestDTO created = new LoginRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            LoginRequestDTO loginRequestDTO = value as LoginRequestDTO;
                            SubItemToken token86 = ProtoReader.StartSubItem(source);
                            LoginRequestDTO value87 = Serialization.Read(loginRequestDTO, source);
                            ProtoReader.EndSubItem(token86, source);
                            value = value87;
                            continue;
                        }
                    // Field 189 selects SetPlayerAgeRequestDTO. Only numeric equality with the
                    // label matters, so the gaps in the numbering cost nothing when a case is
                    // chosen.
                    case 189:
                        {
                            if (value != null && !(value is SetPlayerAgeRequestDTO))
                            {
                                SetPlayerAgeRequestDTO created = new SetPlayerAgeRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            SetPlayerAgeRequestDTO setPlayerAgeRequestDTO = value as SetPlayerAgeRequestDTO;
                            SubItemToken token87 = ProtoReader.StartSubItem(source);
                            SetPlayerAgeRequestDTO value88 = Serialization.Read(setPlayerAgeRequestDTO, source);
                            ProtoReader.EndSubItem(token87, source);
                            value = value88;
                            continue;
                        }
                    // Field 190 selects CollectCoinDoublerVideoRewardRequestDTO, the highest
                    // subclass number. Fields 191 to 239 and those above 240 have no case and are
                    // skipped once value is non-null.
                    case 190:
                        {
                            if (value != null && !(value is CollectCoinDoublerVideoRewardRequestDTO))
                            {
                                CollectCoinDoublerVideoRewardRequestDTO created = new CollectCoinDoublerVideoRewardRequestDTO();
                                ProtoReader.NoteObject(created, source);
                                value = ProtoReader.Merge(source, value, created) as TNTBaseRequest;
                            }
                            CollectCoinDoublerVideoRewardRequestDTO collectCoinDoublerVideoRewardRequestDTO = value as CollectCoinDoublerVideoRewardRequestDTO;
                            SubItemToken token88 = ProtoReader.StartSubItem(source);
                            CollectCoinDoublerVideoRewardRequestDTO value89 = Serialization.Read(collectCoinDoublerVideoRewardRequestDTO, source);
                            ProtoReader.EndSubItem(token88, source);
                            value = value89;
                            continue;
                        }
                    // Field 240 is the base-class ClientVersion string. It is the only case that
                    // writes a field directly on value, so value must be non-null here, either
                    // passed in or produced by an earlier subclass field.
                    case 240:
                        {
                            // A null value here means no subclass field came first and the caller
                            // gave no object. This reader never builds a bare TNTBaseRequest, so
                            // it stops here.
                            if (value == null)
                            {
                                // ThrowCannotCreateInstance raises a protobuf-net exception that
                                // names TNTBaseRequest, and the read ends there.
                                TypeModel.ThrowCannotCreateInstance(typeof(TNTBaseRequest));
                                value = null;
                            }
                            // ReadString reads the length-prefixed UTF-8 text of the field. For
                            // example, "abc" arrives as the length 3 followed by three bytes.
                            string text = source.ReadString();
                            // The null check keeps any ClientVersion already set when ReadString
                            // yields null. An empty string is not null, so it does overwrite the
                            // old value.
                            if (text != null)
                            {
                                // When field 240 appears more than once, each occurrence
                                // overwrites the previous one, so the last value in the stream is
                                // the one kept.
                                value.ClientVersion = text;
                            }
                            // continue keeps a handled field 240 away from the SkipField call
                            // below.
                            continue;
                        }
                }
                // Only field numbers with no case reach this point: 1 to 99, 102, 121, 183, 191 to
                // 239 and above 240. A null value here also leads to ThrowCannotCreateInstance, so
                // an unknown field cannot come first in a message read with no object passed in.
                if (value == null)
                {
                    TypeModel.ThrowCannotCreateInstance(typeof(TNTBaseRequest));
                    value = null;
                }
                // SkipField uses the wire type from the last header to step over the field's
                // payload, whether varint, fixed-width, length-delimited or group, so unknown data
                // is discarded rather than stored.
                source.SkipField();
            }
            // A null value after the last field fails the same way. That includes an empty message
            // read with no object passed in, where the loop body never runs.
            if (value == null)
            {
                TypeModel.ThrowCannotCreateInstance(typeof(TNTBaseRequest));
                value = null;
            }
            // The returned object may differ from the argument, because the Merge branch or a
            // nested overload can replace it, so callers keep this return value rather than their
            // own reference.
            return value;
        }
    }
}
