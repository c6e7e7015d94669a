/*
 * Reads one protobuf message into a TNTBaseResponse or one of the response types derived from it,
 * on the Serialization type model. Each field from 100 to 190, with a few numbers left out, stands
 * for one concrete response type. For that field, the reader switches value to that type, carrying
 * over what was already read through ProtoReader.Merge. It then reads the nested message with that
 * type's own Read overload, between StartSubItem and EndSubItem. Field 240 sets OperationResult
 * from a fixed list of thirteen enum values, and any other field is skipped. The current object is
 * carried through the loop in value, so reading into null can succeed only if a subtype field
 * comes first.
 */
namespace PELVAVIO.Shared.Models
{
    using ProtoBuf;
    using ProtoBuf.Meta;
    using PELVAVIO.Shared;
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

    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Reads the fields of one message into value and returns the object that ends up holding
        /// them. This may be a new instance of a derived type rather than the one passed in, so
        /// callers must keep the return value. Fields are handled in the order they arrive, and
        /// each subtype field may replace value before the next field is read.
        /// </summary>
        private static TNTBaseResponse Read(TNTBaseResponse value, ProtoReader source)
        {
            // enum2 carries the converted number from the inner switch to the assignment to
            // OperationResult. Its initial value keeps it definitely assigned on the default
            // branch, because the language cannot see that ThrowEnumException ends the method.
            RESTResultEnum enum2 = default(RESTResultEnum);
            // ReadFieldHeader returns 0 at the end of the data or of the enclosing sub-item, which
            // ends the loop. Otherwise it leaves the number in source.FieldNumber and keeps the
            // wire type for the read or skip that follows.
            while (source.ReadFieldHeader() > 0)
            {
                // One token variable serves every subtype case. Each case fills it with
                // StartSubItem just before the nested read and hands it to EndSubItem just after,
                // so no token is carried from one field to the next.
                SubItemToken token;
                // The labels mix decimal and hexadecimal, so 110 and 0x6e, or 128 and 0x80, name
                // the same field number; the language rejects a duplicate label in either form.
                switch (source.FieldNumber)
                {
                    // Field 100 marks a StartAdventureResponseDTO. Written length-delimited, its
                    // tag is (100 << 3) | 2 = 802. 802 mod 128 = 34 (0x22), which with the
                    // continuation bit gives A2, and 802 >> 7 = 6 gives 06. So the field starts
                    // with A2 06, followed by the nested length.
                    case 100:
                        // The switch of type happens only when value exists and is some other
                        // type. With value null, nothing is created here and null goes on to the
                        // subtype reader. With value already a StartAdventureResponseDTO, for
                        // example when field 100 appears twice, the second body is merged into the
                        // same object.
                        if ((!(value is StartAdventureResponseDTO) && (value != null)) && !(value is StartAdventureResponseDTO))
                        {
                            StartAdventureResponseDTO instance = new StartAdventureResponseDTO();
                            // Records the new instance with the reader's object tracking before
                            // any data is put into it.
                            ProtoReader.NoteObject(instance, source);
                            // Merge writes the old value out through the model and reads it back
                            // into the new instance. A field 240 that arrived before field 100
                            // therefore survives the change of type. The cast back to the base
                            // type lets the result live in value.
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        // StartSubItem reads the nested length and limits the reader to those
                        // bytes. The subtype's own field loop then stops at the end of this field
                        // instead of running on into later fields of the outer message.
                        token = ProtoReader.StartSubItem(source);
                        // The subtype overload reads the nested fields and its result replaces
                        // value. After the block above, value is null or the object Merge handed
                        // back, and the cast requires that object to be a
                        // StartAdventureResponseDTO.
                        value = Read((StartAdventureResponseDTO) value, source);
                        // EndSubItem restores the outer limit and checks that the nested read
                        // ended at the sub-item boundary. Without it, the outer loop would still
                        // see the nested limit and stop early.
                        ProtoReader.EndSubItem(token, source);
                        // The next field, which may be 240 or another subtype field, is then read
                        // with value already switched.
                        continue;

                    // Field 101, FinishAdventureResponseDTO: (101 << 3) | 2 = 810 = 6 × 128 + 42.
                    // 42 is 0x2A, and with 0x80 added the tag bytes are AA 06.
                    case 0x65:
                        if ((!(value is FinishAdventureResponseDTO) && (value != null)) && !(value is FinishAdventureResponseDTO))
                        {
                            FinishAdventureResponseDTO instance = new FinishAdventureResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FinishAdventureResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x67 is field 103. Field 102 has no case and is skipped in the default
                    // branch. Tag 826 = 6 × 128 + 58 gives BA 06 for
                    // UpdateCytavikAccessTokenResponseDTO.
                    case 0x67:
                        if ((!(value is UpdateCytavikAccessTokenResponseDTO) && (value != null)) && !(value is UpdateCytavikAccessTokenResponseDTO))
                        {
                            UpdateCytavikAccessTokenResponseDTO instance = new UpdateCytavikAccessTokenResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((UpdateCytavikAccessTokenResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x68 is field 104: 104 × 8 + 2 = 834 = 6 × 128 + 66, so
                    // ActivateClanPerkResponseDTO arrives under the tag bytes C2 06.
                    case 0x68:
                        if ((!(value is ActivateClanPerkResponseDTO) && (value != null)) && !(value is ActivateClanPerkResponseDTO))
                        {
                            ActivateClanPerkResponseDTO instance = new ActivateClanPerkResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ActivateClanPerkResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x69 is field 105, tag 842 = 768 + 74, bytes CA 06. It turns value into a
                    // ChangeClanMemberRoleResponseDTO unless it already is one.
                    case 0x69:
                        if ((!(value is ChangeClanMemberRoleResponseDTO) && (value != null)) && !(value is ChangeClanMemberRoleResponseDTO))
                        {
                            ChangeClanMemberRoleResponseDTO instance = new ChangeClanMemberRoleResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ChangeClanMemberRoleResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x6a is field 106: 106 × 8 + 2 = 850. Its low seven bits are 82 (0x52), so
                    // CreateNewClanResponseDTO starts with D2 06.
                    case 0x6a:
                        if ((!(value is CreateNewClanResponseDTO) && (value != null)) && !(value is CreateNewClanResponseDTO))
                        {
                            CreateNewClanResponseDTO instance = new CreateNewClanResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((CreateNewClanResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x6b is field 107. Tag 858 leaves 90 (0x5A) after taking away 6 × 128, so
                    // EditClanDataResponseDTO is announced by DA 06.
                    case 0x6b:
                        if ((!(value is EditClanDataResponseDTO) && (value != null)) && !(value is EditClanDataResponseDTO))
                        {
                            EditClanDataResponseDTO instance = new EditClanDataResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((EditClanDataResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x6c is field 108: tag 866 = 768 + 98, bytes E2 06, for
                    // FetchPlayerClanDataResponseDTO.
                    case 0x6c:
                        if ((!(value is FetchPlayerClanDataResponseDTO) && (value != null)) && !(value is FetchPlayerClanDataResponseDTO))
                        {
                            FetchPlayerClanDataResponseDTO instance = new FetchPlayerClanDataResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FetchPlayerClanDataResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x6d is field 109: tag 874 = 768 + 106, bytes EA 06, after which
                    // FetchRankedClansResponseDTO reads the nested bytes.
                    case 0x6d:
                        if ((!(value is FetchRankedClansResponseDTO) && (value != null)) && !(value is FetchRankedClansResponseDTO))
                        {
                            FetchRankedClansResponseDTO instance = new FetchRankedClansResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FetchRankedClansResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 110 is written in decimal here while its neighbours use hexadecimal
                    // (it is 0x6e). Tag 882 = 768 + 114 gives F2 06 for
                    // FetchSpecificClansResponseDTO.
                    case 110:
                        if ((!(value is FetchSpecificClansResponseDTO) && (value != null)) && !(value is FetchSpecificClansResponseDTO))
                        {
                            FetchSpecificClansResponseDTO instance = new FetchSpecificClansResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FetchSpecificClansResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x6f is field 111: tag 890 = 768 + 122, bytes FA 06. This is the last
                    // subtype field whose tag ends in 06.
                    case 0x6f:
                        if ((!(value is FetchSpecificPublicClansResponseDTO) && (value != null)) && !(value is FetchSpecificPublicClansResponseDTO))
                        {
                            FetchSpecificPublicClansResponseDTO instance = new FetchSpecificPublicClansResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FetchSpecificPublicClansResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x70 is field 112, the first whose tag needs a second byte of 07. 112 × 8 +
                    // 2 = 898 = 7 × 128 + 2, so FetchSpecificPublicClansFilteredResponseDTO starts
                    // with 82 07.
                    case 0x70:
                        if ((!(value is FetchSpecificPublicClansFilteredResponseDTO) && (value != null)) && !(value is FetchSpecificPublicClansFilteredResponseDTO))
                        {
                            FetchSpecificPublicClansFilteredResponseDTO instance = new FetchSpecificPublicClansFilteredResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FetchSpecificPublicClansFilteredResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x71 is field 113: tag 906 = 896 + 10, bytes 8A 07, for
                    // GetRecommendedClansResponseDTO.
                    case 0x71:
                        if ((!(value is GetRecommendedClansResponseDTO) && (value != null)) && !(value is GetRecommendedClansResponseDTO))
                        {
                            GetRecommendedClansResponseDTO instance = new GetRecommendedClansResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((GetRecommendedClansResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x72 is field 114: tag 914 = 896 + 18 (0x12), bytes 92 07, the tag under
                    // which JoinClanResponseDTO arrives.
                    case 0x72:
                        if ((!(value is JoinClanResponseDTO) && (value != null)) && !(value is JoinClanResponseDTO))
                        {
                            JoinClanResponseDTO instance = new JoinClanResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((JoinClanResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x73 is field 115: tag 922 = 896 + 26, bytes 9A 07, for
                    // KickMemberResponseDTO.
                    case 0x73:
                        if ((!(value is KickMemberResponseDTO) && (value != null)) && !(value is KickMemberResponseDTO))
                        {
                            KickMemberResponseDTO instance = new KickMemberResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((KickMemberResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x74 is field 116: tag 930 = 896 + 34, bytes A2 07. This differs from field
                    // 100's A2 06 only in the second byte, so both bytes must be read before the
                    // field is known.
                    case 0x74:
                        if ((!(value is LeaveCurrentClanResponseDTO) && (value != null)) && !(value is LeaveCurrentClanResponseDTO))
                        {
                            LeaveCurrentClanResponseDTO instance = new LeaveCurrentClanResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((LeaveCurrentClanResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x75 is field 117: tag 938 = 896 + 42, bytes AA 07, switching value to
                    // CombatEndResponseDTO.
                    case 0x75:
                        if ((!(value is CombatEndResponseDTO) && (value != null)) && !(value is CombatEndResponseDTO))
                        {
                            CombatEndResponseDTO instance = new CombatEndResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((CombatEndResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x76 is field 118: tag 946 = 896 + 50 (0x32), bytes B2 07, for
                    // ExecuteAutoBattleResponseDTO.
                    case 0x76:
                        if ((!(value is ExecuteAutoBattleResponseDTO) && (value != null)) && !(value is ExecuteAutoBattleResponseDTO))
                        {
                            ExecuteAutoBattleResponseDTO instance = new ExecuteAutoBattleResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ExecuteAutoBattleResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x77 is field 119: tag 954 = 896 + 58, bytes BA 07, for
                    // WaveSetupResponseDTO.
                    case 0x77:
                        if ((!(value is WaveSetupResponseDTO) && (value != null)) && !(value is WaveSetupResponseDTO))
                        {
                            WaveSetupResponseDTO instance = new WaveSetupResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((WaveSetupResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 120 in decimal (0x78): tag 962 = 896 + 66 gives C2 07 for
                    // ScoresResponseDTO. Field 121 has no case of its own, so it goes to the
                    // default branch and is skipped.
                    case 120:
                        if ((!(value is ScoresResponseDTO) && (value != null)) && !(value is ScoresResponseDTO))
                        {
                            ScoresResponseDTO instance = new ScoresResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ScoresResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x7a is field 122: tag 978 = 896 + 82, bytes D2 07, for
                    // CleanupEventTasksResponseDTO.
                    case 0x7a:
                        if ((!(value is CleanupEventTasksResponseDTO) && (value != null)) && !(value is CleanupEventTasksResponseDTO))
                        {
                            CleanupEventTasksResponseDTO instance = new CleanupEventTasksResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((CleanupEventTasksResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x7b is field 123: tag 986 = 896 + 90, bytes DA 07, for
                    // CollectEventItemResponseDTO.
                    case 0x7b:
                        if ((!(value is CollectEventItemResponseDTO) && (value != null)) && !(value is CollectEventItemResponseDTO))
                        {
                            CollectEventItemResponseDTO instance = new CollectEventItemResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((CollectEventItemResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x7c is field 124: tag 994 = 896 + 98, bytes E2 07, for
                    // FetchEventCompetitorsResponseDTO.
                    case 0x7c:
                        if ((!(value is FetchEventCompetitorsResponseDTO) && (value != null)) && !(value is FetchEventCompetitorsResponseDTO))
                        {
                            FetchEventCompetitorsResponseDTO instance = new FetchEventCompetitorsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FetchEventCompetitorsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x7d is field 125: tag 1002 = 896 + 106, bytes EA 07, for
                    // FetchEventTasksFromRunningEventResponseDTO.
                    case 0x7d:
                        if ((!(value is FetchEventTasksFromRunningEventResponseDTO) && (value != null)) && !(value is FetchEventTasksFromRunningEventResponseDTO))
                        {
                            FetchEventTasksFromRunningEventResponseDTO instance = new FetchEventTasksFromRunningEventResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FetchEventTasksFromRunningEventResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x7e is field 126: tag 1010 = 896 + 114, bytes F2 07, for
                    // FinishEventResponseDTO.
                    case 0x7e:
                        if ((!(value is FinishEventResponseDTO) && (value != null)) && !(value is FinishEventResponseDTO))
                        {
                            FinishEventResponseDTO instance = new FinishEventResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FinishEventResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x7f is field 127: tag 1018 = 896 + 122, bytes FA 07, the last tag with a
                    // second byte of 07, for JoinEventResponseDTO.
                    case 0x7f:
                        if ((!(value is JoinEventResponseDTO) && (value != null)) && !(value is JoinEventResponseDTO))
                        {
                            JoinEventResponseDTO instance = new JoinEventResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((JoinEventResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x80 is field 128: 128 × 8 + 2 = 1026 = 8 × 128 + 2, so the tag rolls over
                    // to 82 08 for SpawnEventItemsResponseDTO.
                    case 0x80:
                        if ((!(value is SpawnEventItemsResponseDTO) && (value != null)) && !(value is SpawnEventItemsResponseDTO))
                        {
                            SpawnEventItemsResponseDTO instance = new SpawnEventItemsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SpawnEventItemsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x81 is field 129: tag 1034 = 1024 + 10, bytes 8A 08, for
                    // UpdateClanEventTasksResponseDTO.
                    case 0x81:
                        if ((!(value is UpdateClanEventTasksResponseDTO) && (value != null)) && !(value is UpdateClanEventTasksResponseDTO))
                        {
                            UpdateClanEventTasksResponseDTO instance = new UpdateClanEventTasksResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((UpdateClanEventTasksResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 130 in decimal (0x82): tag 1042 = 1024 + 18 gives 92 08 for
                    // AbortFlockerEvolveQuestResponseDTO.
                    case 130:
                        if ((!(value is AbortFlockerEvolveQuestResponseDTO) && (value != null)) && !(value is AbortFlockerEvolveQuestResponseDTO))
                        {
                            AbortFlockerEvolveQuestResponseDTO instance = new AbortFlockerEvolveQuestResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((AbortFlockerEvolveQuestResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x83 is field 131: tag 1050 = 1024 + 26, bytes 9A 08, for
                    // EvolveFlockerResponseDTO.
                    case 0x83:
                        if ((!(value is EvolveFlockerResponseDTO) && (value != null)) && !(value is EvolveFlockerResponseDTO))
                        {
                            EvolveFlockerResponseDTO instance = new EvolveFlockerResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((EvolveFlockerResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x84 is field 132: tag 1058 = 1024 + 34, bytes A2 08, for
                    // FuseFlockersResponseDTO.
                    case 0x84:
                        if ((!(value is FuseFlockersResponseDTO) && (value != null)) && !(value is FuseFlockersResponseDTO))
                        {
                            FuseFlockersResponseDTO instance = new FuseFlockersResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FuseFlockersResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x85 is field 133: tag 1066 = 1024 + 42, bytes AA 08, for
                    // ReviveFlockersResponseDTO.
                    case 0x85:
                        if ((!(value is ReviveFlockersResponseDTO) && (value != null)) && !(value is ReviveFlockersResponseDTO))
                        {
                            ReviveFlockersResponseDTO instance = new ReviveFlockersResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ReviveFlockersResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x86 is field 134: tag 1074 = 1024 + 50, bytes B2 08, for
                    // SellFlockerResponseDTO.
                    case 0x86:
                        if ((!(value is SellFlockerResponseDTO) && (value != null)) && !(value is SellFlockerResponseDTO))
                        {
                            SellFlockerResponseDTO instance = new SellFlockerResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SellFlockerResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x87 is field 135: tag 1082 = 1024 + 58, bytes BA 08, for
                    // SetSelectedFlockerTeamResponseDTO.
                    case 0x87:
                        if ((!(value is SetSelectedFlockerTeamResponseDTO) && (value != null)) && !(value is SetSelectedFlockerTeamResponseDTO))
                        {
                            SetSelectedFlockerTeamResponseDTO instance = new SetSelectedFlockerTeamResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SetSelectedFlockerTeamResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x88 is field 136: tag 1090 = 1024 + 66, bytes C2 08, for
                    // StartEvolveFlockerQuestResponseDTO.
                    case 0x88:
                        if ((!(value is StartEvolveFlockerQuestResponseDTO) && (value != null)) && !(value is StartEvolveFlockerQuestResponseDTO))
                        {
                            StartEvolveFlockerQuestResponseDTO instance = new StartEvolveFlockerQuestResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((StartEvolveFlockerQuestResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x89 is field 137: tag 1098 = 1024 + 74, bytes CA 08, for
                    // TalkWithNpcFlockerResponseDTO.
                    case 0x89:
                        if ((!(value is TalkWithNpcFlockerResponseDTO) && (value != null)) && !(value is TalkWithNpcFlockerResponseDTO))
                        {
                            TalkWithNpcFlockerResponseDTO instance = new TalkWithNpcFlockerResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((TalkWithNpcFlockerResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x8a is field 138: tag 1106 = 1024 + 82, bytes D2 08, for
                    // BuyExternalOfferFromShopResponseDTO.
                    case 0x8a:
                        if ((!(value is BuyExternalOfferFromShopResponseDTO) && (value != null)) && !(value is BuyExternalOfferFromShopResponseDTO))
                        {
                            BuyExternalOfferFromShopResponseDTO instance = new BuyExternalOfferFromShopResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((BuyExternalOfferFromShopResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x8b is field 139: tag 1114 = 1024 + 90, bytes DA 08, for
                    // BuyShopOfferResponseDTO.
                    case 0x8b:
                        if ((!(value is BuyShopOfferResponseDTO) && (value != null)) && !(value is BuyShopOfferResponseDTO))
                        {
                            BuyShopOfferResponseDTO instance = new BuyShopOfferResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((BuyShopOfferResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 140 in decimal (0x8c): tag 1122 = 1024 + 98 gives E2 08 for
                    // BuyShopOfferWithSpecificSlotResponseDTO.
                    case 140:
                        if ((!(value is BuyShopOfferWithSpecificSlotResponseDTO) && (value != null)) && !(value is BuyShopOfferWithSpecificSlotResponseDTO))
                        {
                            BuyShopOfferWithSpecificSlotResponseDTO instance = new BuyShopOfferWithSpecificSlotResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((BuyShopOfferWithSpecificSlotResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x8d is field 141: tag 1130 = 1024 + 106, bytes EA 08, for
                    // ClaimCollectionRewardResponseDTO.
                    case 0x8d:
                        if ((!(value is ClaimCollectionRewardResponseDTO) && (value != null)) && !(value is ClaimCollectionRewardResponseDTO))
                        {
                            ClaimCollectionRewardResponseDTO instance = new ClaimCollectionRewardResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ClaimCollectionRewardResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x8e is field 142: tag 1138 = 1024 + 114, bytes F2 08, for
                    // IncreaseInventoryLimitResponseDTO.
                    case 0x8e:
                        if ((!(value is IncreaseInventoryLimitResponseDTO) && (value != null)) && !(value is IncreaseInventoryLimitResponseDTO))
                        {
                            IncreaseInventoryLimitResponseDTO instance = new IncreaseInventoryLimitResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((IncreaseInventoryLimitResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x8f is field 143: tag 1146 = 1024 + 122, bytes FA 08, for
                    // InstantBuyCurrencyResponseDTO.
                    case 0x8f:
                        if ((!(value is InstantBuyCurrencyResponseDTO) && (value != null)) && !(value is InstantBuyCurrencyResponseDTO))
                        {
                            InstantBuyCurrencyResponseDTO instance = new InstantBuyCurrencyResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((InstantBuyCurrencyResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x90 is field 144, where the second byte moves to 09: 1154 = 9 × 128 + 2,
                    // bytes 82 09, for UpdateSpecialOfferEnvironmentResponseDTO.
                    case 0x90:
                        if ((!(value is UpdateSpecialOfferEnvironmentResponseDTO) && (value != null)) && !(value is UpdateSpecialOfferEnvironmentResponseDTO))
                        {
                            UpdateSpecialOfferEnvironmentResponseDTO instance = new UpdateSpecialOfferEnvironmentResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((UpdateSpecialOfferEnvironmentResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x91 is field 145: tag 1162 = 1152 + 10, bytes 8A 09, for
                    // FinishCurrentLeagueResponseDTO.
                    case 0x91:
                        if ((!(value is FinishCurrentLeagueResponseDTO) && (value != null)) && !(value is FinishCurrentLeagueResponseDTO))
                        {
                            FinishCurrentLeagueResponseDTO instance = new FinishCurrentLeagueResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FinishCurrentLeagueResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x92 is field 146: tag 1170 = 1152 + 18, bytes 92 09, for
                    // GetCompetitorsResponseDTO.
                    case 0x92:
                        if ((!(value is GetCompetitorsResponseDTO) && (value != null)) && !(value is GetCompetitorsResponseDTO))
                        {
                            GetCompetitorsResponseDTO instance = new GetCompetitorsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((GetCompetitorsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x93 is field 147: tag 1178 = 1152 + 26, bytes 9A 09, for
                    // GetCurrentLeagueSetupResponseDTO.
                    case 0x93:
                        if ((!(value is GetCurrentLeagueSetupResponseDTO) && (value != null)) && !(value is GetCurrentLeagueSetupResponseDTO))
                        {
                            GetCurrentLeagueSetupResponseDTO instance = new GetCurrentLeagueSetupResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((GetCurrentLeagueSetupResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x94 is field 148: tag 1186 = 1152 + 34, bytes A2 09, for
                    // GetLeaguePvPOpponentsResponseDTO.
                    case 0x94:
                        if ((!(value is GetLeaguePvPOpponentsResponseDTO) && (value != null)) && !(value is GetLeaguePvPOpponentsResponseDTO))
                        {
                            GetLeaguePvPOpponentsResponseDTO instance = new GetLeaguePvPOpponentsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((GetLeaguePvPOpponentsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x95 is field 149: tag 1194 = 1152 + 42, bytes AA 09, for
                    // JoinCurrentLeagueResponseDTO.
                    case 0x95:
                        if ((!(value is JoinCurrentLeagueResponseDTO) && (value != null)) && !(value is JoinCurrentLeagueResponseDTO))
                        {
                            JoinCurrentLeagueResponseDTO instance = new JoinCurrentLeagueResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((JoinCurrentLeagueResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 150 in decimal (0x96): tag 1202 = 1152 + 50 gives B2 09 for
                    // SubmitMatchmakingParametersResponseDTO.
                    case 150:
                        if ((!(value is SubmitMatchmakingParametersResponseDTO) && (value != null)) && !(value is SubmitMatchmakingParametersResponseDTO))
                        {
                            SubmitMatchmakingParametersResponseDTO instance = new SubmitMatchmakingParametersResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SubmitMatchmakingParametersResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x97 is field 151: tag 1210 = 1152 + 58, bytes BA 09, for
                    // FetchMessagesResponseDTO.
                    case 0x97:
                        if ((!(value is FetchMessagesResponseDTO) && (value != null)) && !(value is FetchMessagesResponseDTO))
                        {
                            FetchMessagesResponseDTO instance = new FetchMessagesResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FetchMessagesResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x98 is field 152: tag 1218 = 1152 + 66, bytes C2 09, for
                    // ReadMessagesResponseDTO.
                    case 0x98:
                        if ((!(value is ReadMessagesResponseDTO) && (value != null)) && !(value is ReadMessagesResponseDTO))
                        {
                            ReadMessagesResponseDTO instance = new ReadMessagesResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ReadMessagesResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x99 is field 153: tag 1226 = 1152 + 74, bytes CA 09, for
                    // RemoveMessagesResponseDTO.
                    case 0x99:
                        if ((!(value is RemoveMessagesResponseDTO) && (value != null)) && !(value is RemoveMessagesResponseDTO))
                        {
                            RemoveMessagesResponseDTO instance = new RemoveMessagesResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((RemoveMessagesResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x9a is field 154: tag 1234 = 1152 + 82, bytes D2 09, for
                    // SendMessagesResponseDTO.
                    case 0x9a:
                        if ((!(value is SendMessagesResponseDTO) && (value != null)) && !(value is SendMessagesResponseDTO))
                        {
                            SendMessagesResponseDTO instance = new SendMessagesResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SendMessagesResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x9b is field 155: tag 1242 = 1152 + 90, bytes DA 09, for
                    // FetchServerTimeResponseDTO.
                    case 0x9b:
                        if ((!(value is FetchServerTimeResponseDTO) && (value != null)) && !(value is FetchServerTimeResponseDTO))
                        {
                            FetchServerTimeResponseDTO instance = new FetchServerTimeResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FetchServerTimeResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x9c is field 156: tag 1250 = 1152 + 98, bytes E2 09, for
                    // GetDailyLoginCalendarResponseDTO.
                    case 0x9c:
                        if ((!(value is GetDailyLoginCalendarResponseDTO) && (value != null)) && !(value is GetDailyLoginCalendarResponseDTO))
                        {
                            GetDailyLoginCalendarResponseDTO instance = new GetDailyLoginCalendarResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((GetDailyLoginCalendarResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x9d is field 157: tag 1258 = 1152 + 106, bytes EA 09, for
                    // ClaimDailyTicketsResponseDTO.
                    case 0x9d:
                        if ((!(value is ClaimDailyTicketsResponseDTO) && (value != null)) && !(value is ClaimDailyTicketsResponseDTO))
                        {
                            ClaimDailyTicketsResponseDTO instance = new ClaimDailyTicketsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ClaimDailyTicketsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x9e is field 158: tag 1266 = 1152 + 114, bytes F2 09, for
                    // GetAcceptedFriendsResponseDTO.
                    case 0x9e:
                        if ((!(value is GetAcceptedFriendsResponseDTO) && (value != null)) && !(value is GetAcceptedFriendsResponseDTO))
                        {
                            GetAcceptedFriendsResponseDTO instance = new GetAcceptedFriendsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((GetAcceptedFriendsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0x9f is field 159: tag 1274 = 1152 + 122, bytes FA 09, for
                    // ClaimDailyLoginRewardResponseDTO.
                    case 0x9f:
                        if ((!(value is ClaimDailyLoginRewardResponseDTO) && (value != null)) && !(value is ClaimDailyLoginRewardResponseDTO))
                        {
                            ClaimDailyLoginRewardResponseDTO instance = new ClaimDailyLoginRewardResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ClaimDailyLoginRewardResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 160 in decimal (0xa0): 1282 = 10 × 128 + 2, so
                    // GetPlayerChatDataResponseDTO starts the 0A run with 82 0A.
                    case 160:
                        if ((!(value is GetPlayerChatDataResponseDTO) && (value != null)) && !(value is GetPlayerChatDataResponseDTO))
                        {
                            GetPlayerChatDataResponseDTO instance = new GetPlayerChatDataResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((GetPlayerChatDataResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xa1 is field 161: tag 1290 = 1280 + 10, bytes 8A 0A, for
                    // GetRecommendedFriendsResponseDTO.
                    case 0xa1:
                        if ((!(value is GetRecommendedFriendsResponseDTO) && (value != null)) && !(value is GetRecommendedFriendsResponseDTO))
                        {
                            GetRecommendedFriendsResponseDTO instance = new GetRecommendedFriendsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((GetRecommendedFriendsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xa2 is field 162: tag 1298 = 1280 + 18, bytes 92 0A, for
                    // GetSpecificFriendsResponseDTO.
                    case 0xa2:
                        if ((!(value is GetSpecificFriendsResponseDTO) && (value != null)) && !(value is GetSpecificFriendsResponseDTO))
                        {
                            GetSpecificFriendsResponseDTO instance = new GetSpecificFriendsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((GetSpecificFriendsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xa3 is field 163: tag 1306 = 1280 + 26, bytes 9A 0A, for
                    // RemoveAcceptedFriendsResponseDTO.
                    case 0xa3:
                        if ((!(value is RemoveAcceptedFriendsResponseDTO) && (value != null)) && !(value is RemoveAcceptedFriendsResponseDTO))
                        {
                            RemoveAcceptedFriendsResponseDTO instance = new RemoveAcceptedFriendsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((RemoveAcceptedFriendsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xa4 is field 164: tag 1314 = 1280 + 34, bytes A2 0A, for
                    // SetExternalSocialIdResponseDTO.
                    case 0xa4:
                        if ((!(value is SetExternalSocialIdResponseDTO) && (value != null)) && !(value is SetExternalSocialIdResponseDTO))
                        {
                            SetExternalSocialIdResponseDTO instance = new SetExternalSocialIdResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SetExternalSocialIdResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xa5 is field 165: tag 1322 = 1280 + 42, bytes AA 0A, for
                    // SetPlayerAvatarResponseDTO.
                    case 0xa5:
                        if ((!(value is SetPlayerAvatarResponseDTO) && (value != null)) && !(value is SetPlayerAvatarResponseDTO))
                        {
                            SetPlayerAvatarResponseDTO instance = new SetPlayerAvatarResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SetPlayerAvatarResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xa6 is field 166: tag 1330 = 1280 + 50, bytes B2 0A, for
                    // SetSocialPlayerNameResponseDTO.
                    case 0xa6:
                        if ((!(value is SetSocialPlayerNameResponseDTO) && (value != null)) && !(value is SetSocialPlayerNameResponseDTO))
                        {
                            SetSocialPlayerNameResponseDTO instance = new SetSocialPlayerNameResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SetSocialPlayerNameResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xa7 is field 167: tag 1338 = 1280 + 58, bytes BA 0A, for
                    // FinishTutorialResponseDTO.
                    case 0xa7:
                        if ((!(value is FinishTutorialResponseDTO) && (value != null)) && !(value is FinishTutorialResponseDTO))
                        {
                            FinishTutorialResponseDTO instance = new FinishTutorialResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((FinishTutorialResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xa8 is field 168: tag 1346 = 1280 + 66, bytes C2 0A, for
                    // ClaimTaskRewardResponseDTO.
                    case 0xa8:
                        if ((!(value is ClaimTaskRewardResponseDTO) && (value != null)) && !(value is ClaimTaskRewardResponseDTO))
                        {
                            ClaimTaskRewardResponseDTO instance = new ClaimTaskRewardResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ClaimTaskRewardResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xa9 is field 169: tag 1354 = 1280 + 74, bytes CA 0A, for
                    // CollectGoldmineResponseDTO.
                    case 0xa9:
                        if ((!(value is CollectGoldmineResponseDTO) && (value != null)) && !(value is CollectGoldmineResponseDTO))
                        {
                            CollectGoldmineResponseDTO instance = new CollectGoldmineResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((CollectGoldmineResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 170 in decimal (0xaa): tag 1362 = 1280 + 82 gives D2 0A for
                    // ConfirmAndRewardQuestResponseDTO.
                    case 170:
                        if ((!(value is ConfirmAndRewardQuestResponseDTO) && (value != null)) && !(value is ConfirmAndRewardQuestResponseDTO))
                        {
                            ConfirmAndRewardQuestResponseDTO instance = new ConfirmAndRewardQuestResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ConfirmAndRewardQuestResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xab is field 171: tag 1370 = 1280 + 90, bytes DA 0A, for
                    // ManagedFrequentUpdateResponseDTO.
                    case 0xab:
                        if ((!(value is ManagedFrequentUpdateResponseDTO) && (value != null)) && !(value is ManagedFrequentUpdateResponseDTO))
                        {
                            ManagedFrequentUpdateResponseDTO instance = new ManagedFrequentUpdateResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ManagedFrequentUpdateResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xac is field 172: tag 1378 = 1280 + 98, bytes E2 0A, for
                    // RegisterClientQuestTriggerResponseDTO.
                    case 0xac:
                        if ((!(value is RegisterClientQuestTriggerResponseDTO) && (value != null)) && !(value is RegisterClientQuestTriggerResponseDTO))
                        {
                            RegisterClientQuestTriggerResponseDTO instance = new RegisterClientQuestTriggerResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((RegisterClientQuestTriggerResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xad is field 173: tag 1386 = 1280 + 106, bytes EA 0A, for
                    // ResolveCollectibleResponseDTO.
                    case 0xad:
                        if ((!(value is ResolveCollectibleResponseDTO) && (value != null)) && !(value is ResolveCollectibleResponseDTO))
                        {
                            ResolveCollectibleResponseDTO instance = new ResolveCollectibleResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ResolveCollectibleResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xae is field 174: tag 1394 = 1280 + 114, bytes F2 0A, for
                    // SkipTaskInstantResponseDTO.
                    case 0xae:
                        if ((!(value is SkipTaskInstantResponseDTO) && (value != null)) && !(value is SkipTaskInstantResponseDTO))
                        {
                            SkipTaskInstantResponseDTO instance = new SkipTaskInstantResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SkipTaskInstantResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xaf is field 175: tag 1402 = 1280 + 122, bytes FA 0A, for
                    // SpawnCampaignResponseDTO.
                    case 0xaf:
                        if ((!(value is SpawnCampaignResponseDTO) && (value != null)) && !(value is SpawnCampaignResponseDTO))
                        {
                            SpawnCampaignResponseDTO instance = new SpawnCampaignResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SpawnCampaignResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xb0 is field 176, where the second byte moves to 0B: 1410 = 11 × 128 + 2,
                    // bytes 82 0B, for SpawnGoldmineResponseDTO.
                    case 0xb0:
                        if ((!(value is SpawnGoldmineResponseDTO) && (value != null)) && !(value is SpawnGoldmineResponseDTO))
                        {
                            SpawnGoldmineResponseDTO instance = new SpawnGoldmineResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SpawnGoldmineResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xb1 is field 177: tag 1418 = 1408 + 10, bytes 8A 0B, for
                    // SpawnQuestForcedResponseDTO.
                    case 0xb1:
                        if ((!(value is SpawnQuestForcedResponseDTO) && (value != null)) && !(value is SpawnQuestForcedResponseDTO))
                        {
                            SpawnQuestForcedResponseDTO instance = new SpawnQuestForcedResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SpawnQuestForcedResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xb2 is field 178: tag 1426 = 1408 + 18, bytes 92 0B, for
                    // SpawnScoutTargetHotspotsResponseDTO.
                    case 0xb2:
                        if ((!(value is SpawnScoutTargetHotspotsResponseDTO) && (value != null)) && !(value is SpawnScoutTargetHotspotsResponseDTO))
                        {
                            SpawnScoutTargetHotspotsResponseDTO instance = new SpawnScoutTargetHotspotsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SpawnScoutTargetHotspotsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xb3 is field 179: tag 1434 = 1408 + 26, bytes 9A 0B, for
                    // SpawnScoutTargetsResponseDTO.
                    case 0xb3:
                        if ((!(value is SpawnScoutTargetsResponseDTO) && (value != null)) && !(value is SpawnScoutTargetsResponseDTO))
                        {
                            SpawnScoutTargetsResponseDTO instance = new SpawnScoutTargetsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SpawnScoutTargetsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 180 in decimal (0xb4): tag 1442 = 1408 + 34 gives A2 0B for
                    // UpdateScoutsResponseDTO.
                    case 180:
                        if ((!(value is UpdateScoutsResponseDTO) && (value != null)) && !(value is UpdateScoutsResponseDTO))
                        {
                            UpdateScoutsResponseDTO instance = new UpdateScoutsResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((UpdateScoutsResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xb5 is field 181: tag 1450 = 1408 + 42, bytes AA 0B, for
                    // UpgradeScoutLevelResponseDTO.
                    case 0xb5:
                        if ((!(value is UpgradeScoutLevelResponseDTO) && (value != null)) && !(value is UpgradeScoutLevelResponseDTO))
                        {
                            UpgradeScoutLevelResponseDTO instance = new UpgradeScoutLevelResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((UpgradeScoutLevelResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xb6 is field 182: tag 1458 = 1408 + 50, bytes B2 0B, for
                    // AddLootTableResponseDTO.
                    case 0xb6:
                        if ((!(value is AddLootTableResponseDTO) && (value != null)) && !(value is AddLootTableResponseDTO))
                        {
                            AddLootTableResponseDTO instance = new AddLootTableResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((AddLootTableResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xb8 is field 184: tag 1474 = 1408 + 66, bytes C2 0B, for
                    // ServerStatusResponseDTO. Field 183, whose tag would be BA 0B, has no case
                    // and is skipped.
                    case 0xb8:
                        if ((!(value is ServerStatusResponseDTO) && (value != null)) && !(value is ServerStatusResponseDTO))
                        {
                            ServerStatusResponseDTO instance = new ServerStatusResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((ServerStatusResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xb9 is field 185: tag 1482 = 1408 + 74, bytes CA 0B, for
                    // VersionQueryResponseDTO.
                    case 0xb9:
                        if ((!(value is VersionQueryResponseDTO) && (value != null)) && !(value is VersionQueryResponseDTO))
                        {
                            VersionQueryResponseDTO instance = new VersionQueryResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((VersionQueryResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xba is field 186: tag 1490 = 1408 + 82, bytes D2 0B, for
                    // EvolveFlockerInstantlyResponseDTO.
                    case 0xba:
                        if ((!(value is EvolveFlockerInstantlyResponseDTO) && (value != null)) && !(value is EvolveFlockerInstantlyResponseDTO))
                        {
                            EvolveFlockerInstantlyResponseDTO instance = new EvolveFlockerInstantlyResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((EvolveFlockerInstantlyResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xbb is field 187: tag 1498 = 1408 + 90, bytes DA 0B, for
                    // BuyShopOfferWithSpecificSlotAndCountResponseDTO.
                    case 0xbb:
                        if ((!(value is BuyShopOfferWithSpecificSlotAndCountResponseDTO) && (value != null)) && !(value is BuyShopOfferWithSpecificSlotAndCountResponseDTO))
                        {
                            BuyShopOfferWithSpecificSlotAndCountResponseDTO instance = new BuyShopOfferWithSpecificSlotAndCountResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((BuyShopOfferWithSpecificSlotAndCountResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xbc is field 188: tag 1506 = 1408 + 98, bytes E2 0B, for LoginResponseDTO.
                    case 0xbc:
                        if ((!(value is LoginResponseDTO) && (value != null)) && !(value is LoginResponseDTO))
                        {
                            LoginResponseDTO instance = new LoginResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((LoginResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // 0xbd is field 189: tag 1514 = 1408 + 106, bytes EA 0B, for
                    // SetPlayerAgeResponseDTO.
                    case 0xbd:
                        if ((!(value is SetPlayerAgeResponseDTO) && (value != null)) && !(value is SetPlayerAgeResponseDTO))
                        {
                            SetPlayerAgeResponseDTO instance = new SetPlayerAgeResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((SetPlayerAgeResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 190 (0xbe) is the highest subtype field: tag 1522 = 1408 + 114 gives
                    // F2 0B for CollectCoinDoublerVideoRewardResponseDTO. Fields 191 to 239 have
                    // no case and are skipped.
                    case 190:
                        if ((!(value is CollectCoinDoublerVideoRewardResponseDTO) && (value != null)) && !(value is CollectCoinDoublerVideoRewardResponseDTO))
                        {
                            CollectCoinDoublerVideoRewardResponseDTO instance = new CollectCoinDoublerVideoRewardResponseDTO();
                            ProtoReader.NoteObject(instance, source);
                            value = (TNTBaseResponse) ProtoReader.Merge(source, value, instance);
                        }
                        token = ProtoReader.StartSubItem(source);
                        value = Read((CollectCoinDoublerVideoRewardResponseDTO) value, source);
                        ProtoReader.EndSubItem(token, source);
                        continue;

                    // Field 240 is the result status, a plain varint on the base type. Its tag
                    // (240 << 3) | 0 = 1920 is written as the bytes 80 0F. For example, the bytes
                    // 80 0F 05 set DatabaseError.
                    case 240:
                        // A null value here means no subtype field has been read yet, and this
                        // reader does not create the base type itself. The read therefore ends
                        // with an error instead of dropping the result. For example, reading the
                        // bytes 80 0F 01 into null fails at this check.
                        if (value == null)
                        {
                            TypeModel.ThrowCannotCreateInstance(typeof(TNTBaseResponse));
                        }
                        // ReadInt32 reads the varint after the tag. A negative number arrives as a
                        // ten-byte varint and is still read here, only to reach the default branch
                        // below.
                        int resultValue = source.ReadInt32();
                        // Each number is mapped to a named value instead of being cast. Any value
                        // outside 0 to 12, including a negative one, is rejected rather than
                        // stored as an unnamed enum value.
                        switch (resultValue)
                        {
                            // Zero maps to Unknown; the bytes 80 0F 00 end up here.
                            case 0:
                                enum2 = RESTResultEnum.Unknown;
                                break;

                            // One maps to Success, the result the bytes 80 0F 01 produce.
                            case 1:
                                enum2 = RESTResultEnum.Success;
                                break;

                            case 2:
                                enum2 = RESTResultEnum.TokenExpired;
                                break;

                            case 3:
                                enum2 = RESTResultEnum.ForcedUpdate;
                                break;

                            case 4:
                                enum2 = RESTResultEnum.DataNotFound;
                                break;

                            case 5:
                                enum2 = RESTResultEnum.DatabaseError;
                                break;

                            case 6:
                                enum2 = RESTResultEnum.HatchStorageError;
                                break;

                            case 7:
                                enum2 = RESTResultEnum.TooManyRequests;
                                break;

                            case 8:
                                enum2 = RESTResultEnum.Maintenance;
                                break;

                            case 9:
                                enum2 = RESTResultEnum.AssetReloadRequired;
                                break;

                            case 10:
                                enum2 = RESTResultEnum.MissingArgument;
                                break;

                            case 11:
                                enum2 = RESTResultEnum.SemanticError;
                                break;

                            case 12:
                                enum2 = RESTResultEnum.ConnectionError;
                                break;

                            // For example, 80 0F 0D carries 13, one past ConnectionError, and the
                            // read stops here with an enum error instead of reaching the
                            // assignment below.
                            default:
                                source.ThrowEnumException(typeof(RESTResultEnum), resultValue);
                                break;
                        }
                        // A repeated field 240 overwrites the earlier one, so 80 0F 01 followed by
                        // 80 0F 02 leaves TokenExpired. The value set here is also what Merge
                        // carries into a subtype instance if a subtype field comes later.
                        value.OperationResult = enum2;
                        continue;

                    // Any number without a case ends up here: fields below 100, 102, 121, 183, 191
                    // to 239, and anything above 240.
                    default:
                        // With value null, an unknown field ends the read with an error instead of
                        // being skipped. So when reading into null, a subtype field has to come
                        // before any unknown field.
                        if (value == null)
                        {
                            TypeModel.ThrowCannotCreateInstance(typeof(TNTBaseResponse));
                        }
                        // SkipField steps over the field using the wire type from its header. For
                        // field 102 sent length-delimited, the tag B2 06 is followed by a length
                        // such as 03, and those three bytes are passed over.
                        source.SkipField();
                        continue;
                }
            }
            // Reached once no field is left. An empty message read into null never enters the loop
            // and fails here, while an empty message read into an existing object returns that
            // object unchanged.
            if (value == null)
            {
                TypeModel.ThrowCannotCreateInstance(typeof(TNTBaseResponse));
            }
            // The returned reference differs from the one passed in whenever a subtype field
            // replaced it, and it holds OperationResult from the last field 240 read.
            return value;
        }
    }
}
