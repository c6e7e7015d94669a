/*
 * Converts a PlayerSharedDataObject into protobuf wire format by hand through protobuf-net's
 * ProtoWriter. Each property is written under a fixed field number from 1 to 24, in ascending
 * order. Nested objects are written as length-delimited sub-items by calling the matching Write
 * overload for the child type. Null references and zero numbers are skipped, so a reader sees the
 * field's default. Lists become repeated fields with one header per element, and the dictionary
 * becomes one sub-item per entry.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

using Shared = PELVAVIO.Shared;
using SBD = PELVAVIO.Shared.vLatest.BalancingData;
using SDO = PELVAVIO.Shared.vLatest.SharedDataObjects;
using SDOM = PELVAVIO.Shared.vLatest.SharedDataObjects.Map;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : TypeModel
	{
		/// <summary>
		/// Only the declared fields are written, so a runtime subtype is rejected here rather than
		/// having its extra data silently dropped.
		/// </summary>
		private static void Write(SDO::PlayerSharedDataObject value, ProtoWriter writer)
		{
			if (value.GetType() != typeof(SDO::PlayerSharedDataObject))
				TypeModel.ThrowUnexpectedSubtype(typeof(SDO::PlayerSharedDataObject), value.GetType());

			SDO::InventorySharedDataObject f1 = value.Inventory;
			if (f1 != null)
			{
				// WireType.String marks a length-delimited field. StartSubItem and EndSubItem
				// bracket the child message so its length prefix can be written, and each token
				// must be closed by its matching EndSubItem in nesting order.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);

				SubItemToken t1 = ProtoWriter.StartSubItem(f1, writer);
				Write(f1, writer);
				ProtoWriter.EndSubItem(t1, writer);
			}

			SDO::QuestLogSharedDataObject f2 = value.QuestLog;
			if (f2 != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);

				SubItemToken t2 = ProtoWriter.StartSubItem(f2, writer);
				Write(f2, writer);
				ProtoWriter.EndSubItem(t2, writer);
			}

			SDO::SocialEnvironmentSharedDataObject f3 = value.SocialEnvironment;
			if (f3 != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);

				SubItemToken t3 = ProtoWriter.StartSubItem(f3, writer);
				Write(f3, writer);
				ProtoWriter.EndSubItem(t3, writer);
			}

			List<SDOM::ScoutTargetSharedDataObject> f4 = value.ScoutTargetDataObjectList;
			if (f4 != null)
			{
				// Each element gets its own field-4 header, which makes this an unpacked repeated
				// field. An empty list writes nothing, just like a null one, so a reader cannot
				// tell the two apart.
				foreach (SDOM::ScoutTargetSharedDataObject item in f4)
				{
					ProtoWriter.WriteFieldHeader(4, WireType.String, writer);

					SubItemToken t4 = ProtoWriter.StartSubItem(item, writer);
					Write(item, writer);
					ProtoWriter.EndSubItem(t4, writer);
				}
			}

			// Only a null string is skipped. An empty string is still written, as a header
			// followed by a zero length.
			String f5 = value.CurrentCampaign;
			if (f5 != null)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				ProtoWriter.WriteString(f5, writer);
			}

			List<SDOM::ScoutTargetSharedDataObject> f6 = value.StoryScoutTargetDataObjectList;
			if (f6 != null)
			{
				foreach (SDOM::ScoutTargetSharedDataObject item in f6)
				{
					ProtoWriter.WriteFieldHeader(6, WireType.String, writer);

					SubItemToken t6 = ProtoWriter.StartSubItem(item, writer);
					Write(item, writer);
					ProtoWriter.EndSubItem(t6, writer);
				}
			}

			List<int> f7 = value.NextRandomMarkerZoneIndicies;
			if (f7 != null)
			{
				foreach (int item in f7)
				{
					// Integers in a list are written one varint per element, not as a single
					// packed block. A negative value written through WriteInt32 takes ten bytes on
					// the wire.
					ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
					ProtoWriter.WriteInt32(item, writer);
				}
			}

			String f8 = value.SharedAccountId;
			if (f8 != null)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
				ProtoWriter.WriteString(f8, writer);
			}

			int f9 = value.NextFreeUniqueId;
			// A zero value produces no bytes at all; for example, NextFreeUniqueId = 0 leaves
			// field 9 absent, and a protobuf reader then falls back to zero.
			if (f9 != default(int))
			{
				ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
				ProtoWriter.WriteInt32(f9, writer);
			}

			int f10 = value.CurrentEvolutionProgressFlockerId;
			if (f10 != default(int))
			{
				ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
				ProtoWriter.WriteInt32(f10, writer);
			}

			String f11 = value.CurrentEvolutionProgressQuestId;
			if (f11 != null)
			{
				ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
				ProtoWriter.WriteString(f11, writer);
			}

			int f12 = value.CurrentEvolutionBranch;
			if (f12 != default(int))
			{
				ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
				ProtoWriter.WriteInt32(f12, writer);
			}

			String f13 = value.CountryFlagAssetId;
			if (f13 != null)
			{
				ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
				ProtoWriter.WriteString(f13, writer);
			}

			// A 64-bit value also uses Variant encoding, so small positive timestamps stay short
			// on the wire.
			long f14 = value.LastProfilesaveTime;
			if (f14 != default(long))
			{
				ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
				ProtoWriter.WriteInt64(f14, writer);
			}

			List<int> f15 = value.SelectedFlockers;
			if (f15 != null)
			{
				foreach (int item in f15)
				{
					ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
					ProtoWriter.WriteInt32(item, writer);
				}
			}

			int f16 = value.HatchAnalyticsSessionId;
			if (f16 != default(int))
			{
				ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
				ProtoWriter.WriteInt32(f16, writer);
			}

			List<SDO::AdventureMissionSharedDataObject> f17 = value.Adventures;
			if (f17 != null)
			{
				foreach (SDO::AdventureMissionSharedDataObject item in f17)
				{
					ProtoWriter.WriteFieldHeader(17, WireType.String, writer);

					SubItemToken t17 = ProtoWriter.StartSubItem(item, writer);
					Write(item, writer);
					ProtoWriter.EndSubItem(t17, writer);
				}
			}

			List<String> f18 = value.CompletedCampaigns;
			if (f18 != null)
			{
				foreach (String item in f18)
				{
					ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
					ProtoWriter.WriteString(item, writer);
				}
			}

			// Entries come out in the dictionary's enumeration order, which is not a sorted order.
			Dictionary<SBD::SessionSlotTypes,List<SDO::SessionSlotsSharedDataObject>> f19 = value.CurrentAvailableScoutTargetSessionSlots;
			if (f19 != null)
			{
				foreach (KeyValuePair<SBD::SessionSlotTypes,List<SDO::SessionSlotsSharedDataObject>> kvp in f19)
				{
					ProtoWriter.WriteFieldHeader(19, WireType.String, writer);

					// No object instance is passed because the KeyValuePair is a struct, not a
					// reference. The key and its list are written by the KeyValuePair overload
					// inside this per-entry sub-item.
					SubItemToken t19 = ProtoWriter.StartSubItem(null, writer);
					Write(kvp, writer);
					ProtoWriter.EndSubItem(t19, writer);
				}
			}

			String f20 = value.AppliedSessionSlotSetup;
			if (f20 != null)
			{
				ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
				ProtoWriter.WriteString(f20, writer);
			}

			SDO::PaymentHistoryDataObject f21 = value.PaymentHistory;
			if (f21 != null)
			{
				ProtoWriter.WriteFieldHeader(21, WireType.String, writer);

				SubItemToken t21 = ProtoWriter.StartSubItem(f21, writer);
				Write(f21, writer);
				ProtoWriter.EndSubItem(t21, writer);
			}

			int f22 = value.NotificationUsageState;
			if (f22 != default(int))
			{
				ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer);
				ProtoWriter.WriteInt32(f22, writer);
			}

			int f23 = value.PlayerInputAge;
			if (f23 != default(int))
			{
				ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
				ProtoWriter.WriteInt32(f23, writer);
			}

			// This is the last field, and no end marker follows it. The enclosing EndSubItem, or
			// the end of the stream, delimits the player message.
			String f24 = value.CurrentEpisode;
			if (f24 != null)
			{
				ProtoWriter.WriteFieldHeader(24, WireType.String, writer);
				ProtoWriter.WriteString(f24, writer);
			}
		}
	}
}
