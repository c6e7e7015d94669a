/*
 * Serializes a TNTBaseRequest into protobuf form. It first writes the object's concrete request
 * sub-type as a nested, length-delimited message under that sub-type's own field number, then
 * writes the shared ClientVersion string as field 240. The sub-type is found by trying 88 as-casts
 * in a fixed order inside a do/while(false) block. The first cast that succeeds writes a field
 * header, opens a sub-item, passes the object to the Write overload for that sub-type, closes the
 * sub-item and breaks out. An object whose runtime type is exactly TNTBaseRequest writes no nested
 * message, while an unlisted subclass reaches ThrowUnexpectedSubtype before ClientVersion.
 */
using System;

using ProtoBuf;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
		/// <summary>
		/// dest must be positioned where the fields of a TNTBaseRequest message belong. The method
		/// emits at most two fields into it: one sub-type field numbered between 100 and 190, then
		/// field 240. obj must not be null: every as-cast would then yield null, so no branch
		/// matches and the GetType call after the chain throws NullReferenceException.
		/// </summary>
		static void Write(PELVAVIO.Shared.DTO.TNTBaseRequest obj, ProtoBuf.ProtoWriter dest)
        {
			#pragma warning disable 168 // in some cases there's.. nothing else
			// The loop body runs exactly once; it exists so that a matching branch can use break
			// to skip every later type check and the unexpected-subtype check, landing directly on
			// the ClientVersion write. Each check sits in its own brace block, which lets tmp and
			// stoken be redeclared with a different type each time.
			do { // stops at the first matching sub-type
			{
			// as returns null rather than throwing when obj is not this type or a type derived
			// from it, so an object of a class derived from a listed DTO is caught by the first
			// listed ancestor. Order therefore decides the tag: if a type checked later derived
			// from one checked earlier, it would be written under the earlier tag and its own
			// branch would never run.
			PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO; 
			// Only a non-null cast result counts as a match. Every block below follows this same
			// test, write and break pattern, differing only in the target type and the field
			// number.
			if(tmp!=null) {
			// Field 100 with wire type String, which means length-delimited. As a worked example,
			// the key is (100 << 3) | 2 = 802, written as the varint bytes 0xA2 0x06. StartSubItem
			// is given null and returns a token marking where this nested message begins in dest.
			ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   // Overload resolution uses tmp's declared type, so this calls the Write method for
 		   // StartAdventureRequestDTO, not this method again. Whatever that overload emits lands
 		   // inside the sub-item just opened.
 		   Write(tmp, dest);
                    // EndSubItem must receive the token from the matching StartSubItem and must
                    // run after the nested Write returns. It completes the length prefix so that a
                    // reader knows where the nested message ends; leaving it out would leave the
                    // sub-item open and the output malformed.
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			// Leaves the do/while(false) block, so at most one sub-type field is ever written and
			// the throw at the end of the chain is not reached.
			break; }
			}
			{
			// Tags 100 and 101 hold the two adventure requests from the PELVAVIO.Shared.DTO.Event
			// namespace. The next check uses 103, so no sub-type in this method is written under
			// 102.
			PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO; 
			if(tmp!=null) {
			// Same pattern under field 101: (101 << 3) | 2 = 810, so the key bytes are 0xAA 0x06.
			ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   // No try/finally surrounds these calls. If a nested Write throws, the exception leaves
 		   // this method with the sub-item still open and dest partly written, and ClientVersion
 		   // is not written.
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Field 103 belongs to UpdateCytavikAccessTokenRequestDTO from the vLatest
			// Authentication namespace. The login and player-age requests from that same namespace
			// are checked much later, under 188 and 189.
			PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(103, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Tags 104 through 116 form a contiguous run of thirteen clan requests, all from
			// PELVAVIO.Shared.vLatest.DTO.Clan, numbered in the order they are checked.
			PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(104, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(105, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(106, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(107, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(108, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(109, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// FetchSpecificClansRequestDTO (110), FetchSpecificPublicClansRequestDTO (111) and
			// FetchSpecificPublicClansFilteredRequestDTO (112) each have their own tag. An object
			// is written under whichever of these three its cast succeeds for first, so the order
			// of these checks matters if any of them share a base class among themselves.
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(110, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(111, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(112, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(113, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(114, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(115, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(116, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Tags 117 to 119 cover the combat requests. CollectCoinDoublerVideoRewardRequestDTO
			// from the same Combat namespace is the very last check in the chain, at 190.
			PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(117, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(118, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(119, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// ScoresRequestDTO comes from PELVAVIO.Shared.DTO.Debug and sits at 120. Like every
			// other sub-type here, it is written whenever an object of that type reaches this
			// method, because nothing in this method checks build settings.
			PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(120, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Numbering resumes at 122 after the 120 used just above. Tags 122 to 129 belong to
			// eight PELVAVIO.Shared.DTO.Event requests, a second group from the namespace that
			// also supplied tags 100 and 101.
			PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(122, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(123, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(124, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(125, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(126, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(127, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(128, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Although its name mentions clans, this type comes from PELVAVIO.Shared.DTO.Event and
			// is numbered with the event group at 129, not in the 104 to 116 clan run.
			PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(129, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Tags 130 to 137 are eight Flocker requests. EvolveFlockerInstantlyRequestDTO from
			// the same namespace is checked separately, under 186.
			PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(130, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(131, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(132, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(133, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(134, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(135, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(136, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(137, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Tags 138 to 144 are the inventory and shop group. ClaimCollectionRewardRequestDTO at
			// 141 is taken from PELVAVIO.Shared.vLatest.DTO itself rather than from its Inventory
			// sub-namespace.
			PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(138, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(139, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// BuyShopOfferWithSpecificSlotRequestDTO at 140 is checked long before
			// BuyShopOfferWithSpecificSlotAndCountRequestDTO at 187. The two types have distinct
			// tags, and for any object that both casts would accept, this earlier check wins.
			PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(140, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(141, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(142, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(143, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(144, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Tags 145 to 150 cover six League requests from PELVAVIO.Shared.vLatest.DTO.League.
			PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(145, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(146, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(147, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(148, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(149, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(150, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Tags 151 to 154 are the first Messaging requests. Messaging continues from 156 to
			// 163 after the server-time request at 155, and resumes at 165 between the two Social
			// requests.
			PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(151, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(152, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(153, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(154, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// FetchServerTimeRequestDTO from PELVAVIO.Shared.DTO.Misc, at 155, is the only type
			// from that namespace checked in this chain.
			PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO tmp = obj as PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(155, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(156, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(157, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(158, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(159, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(160, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(161, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(162, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(163, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// The two Social requests use 164 and 166, with SetPlayerAvatarRequestDTO from the
			// Messaging namespace at 165 in between.
			PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(164, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(165, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(166, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// FinishTutorialRequestDTO lives directly in PELVAVIO.Shared.vLatest.DTO and takes
			// 167, the last tag before the Worldmap run.
			PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(167, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Tags 168 to 181 are fourteen Worldmap requests, the longest contiguous
			// single-namespace run in the chain.
			PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(168, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(169, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(170, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Each object pays one as-cast for every check ahead of its match. An object of this
			// type, at tag 171, fails 69 casts first: tags 100 to 170 span 71 values, and 102 and
			// 121 are not used.
			PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(171, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(172, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(173, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(174, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(175, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(176, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(177, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(178, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(179, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(180, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(181, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// AddLootTableRequestDTO takes 182. The next check uses 184, so 183 is not written by
			// this method.
			PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(182, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(184, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// VersionQueryRequest at 185 is matched by its exact type name, which has no DTO
			// suffix, unlike its neighbours.
			PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest tmp = obj as PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(185, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// From 182 onward, each tag goes to a type whose namespace already appeared earlier in
			// the chain or to a type placed directly in vLatest.DTO. A type's tag therefore cannot
			// be inferred from its namespace group; read it from the type's own branch.
			PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(186, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// Tag 187. Any object that the BuyShopOfferWithSpecificSlotRequestDTO cast at 140
			// already accepted never reaches this check.
			PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(187, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// LoginRequestDTO at 188 is the 86th check, so a login request fails 85 casts before
			// matching: all 88 tags from 100 to 187 except 102, 121 and 183.
			PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(188, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// SetPlayerAgeRequestDTO at 189 is the second Authentication request in this closing
			// stretch, after login.
			PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(189, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			{
			// This is the final sub-type check. An object that passes it without matching is
			// either exactly a TNTBaseRequest or a type not listed in this chain.
			PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO tmp = obj as PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO; 
			if(tmp!=null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(190, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
 		   Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
			break; }
			}
			// This compares the exact runtime type, not assignability. A plain TNTBaseRequest
			// passes and goes on with no nested message. Any other type that matched no cast goes
			// to ThrowUnexpectedSubtype with the expected and actual types, which throws for a
			// subtype the model does not know, so field 240 is not written.
			if(obj.GetType() != typeof(PELVAVIO.Shared.DTO.TNTBaseRequest)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.TNTBaseRequest), obj.GetType());
			} while(false);
			#pragma warning restore 168
			// ClientVersion is read once into a local, so the null test and the write use the same
			// value. It is reached by every matched sub-type and by a plain TNTBaseRequest, and is
			// always written after the sub-type field.
			string clientVersion = obj.ClientVersion;
			// A null ClientVersion emits nothing, not even a header, so the output then has no
			// field 240. An empty string is not null and is written as a zero-length string.
			if(clientVersion != null)
			{
				// Field 240, length-delimited: the key is (240 << 3) | 2 = 1922, written as the
				// varint bytes 0x82 0x0F. Every tag this method uses lies between 16 and 2047, so
				// each key takes exactly two bytes.
				ProtoBuf.ProtoWriter.WriteFieldHeader(240, ProtoBuf.WireType.String, dest);
				// WriteString writes a length prefix followed by the UTF-8 bytes. For example, a
				// five-character ASCII value such as "abcde" costs 2 key bytes, 1 length byte and
				// 5 data bytes, 8 bytes in all.
				ProtoBuf.ProtoWriter.WriteString(clientVersion, dest);
			}
        }
    }
}
