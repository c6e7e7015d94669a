/*
 * Serializes game balancing records to and from the protobuf wire format by hand, using
 * protobuf-net's ProtoWriter and ProtoReader with a fixed field number for each property. Each
 * Write overload checks the exact runtime type, then emits a header and value per property,
 * skipping null references, zero integers and false booleans. Each Read overload loops over
 * incoming field headers, creates the target object on the first field if none was passed in,
 * assigns the matching property and skips unknown numbers. Nested records and dictionary entries
 * are framed between a StartSubItem and an EndSubItem token and handed to other Write or Read
 * overloads. The knownTypes table supplies the integer key the base TypeModel uses to find a type.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;



namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : TypeModel
	{
		/// <summary>
		/// Maps each type this model handles to its integer key; GetKeyImpl only reads it.
		/// </summary>
		private static readonly Dictionary<Type, int> knownTypes;
		/// <summary>
		/// Looks the type up in knownTypes and returns -1 when it is absent, which is how a
		/// TypeModel reports that it cannot handle a type.
		/// </summary>
		protected override int GetKeyImpl(Type key)
		{
			int k;
			return knownTypes.TryGetValue(key, out k) ? k : -1;
		}
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData obj, global::ProtoBuf.ProtoWriter dest)
		{
			// Exact type match: a derived instance throws instead of being written as the base
			// type, because this method writes only the base type's eleven fields.
			if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData))    TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData), obj.GetType());
			{
				// A null string writes nothing, so after reading, the property keeps whatever
				// value the new object's constructor gave it; an empty string is not null and is
				// written.
				string val = obj.NameId;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				string val = obj.AssetId;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				string val = obj.LocaId;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				// A Zone of 0 is omitted, so on reading, Zone keeps the constructor's value
				// instead of being set to 0.
				int val = obj.Zone;
				if (val != default(int))
				{
					ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
					ProtoWriter.WriteInt32(val, dest);
				}
			}
			{
				string val = obj.ColorBonus;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				// Each LootDropTable is a separate length-prefixed entry under field 6, written
				// with its own header. A null list and an empty list both write nothing and read
				// back the same way.
				List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> val = obj.Rewards;
				if(val != null)
				{
					List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list = val;
					foreach(var item in list)
					{
						// WireType.String marks a length-prefixed payload; StartSubItem reserves
						// the length and EndSubItem fills it in after the nested Write finishes.
						ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
						{ SubItemToken __st = ProtoWriter.StartSubItem(item, dest); Write(item, dest); ProtoWriter.EndSubItem(__st, dest); }
					}
				}
			}
			{
				string val = obj.DialogInProgress;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				string val = obj.DialogFinished;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				// Repeated strings get one field-9 header each, not a packed block, matching the
				// per-item loop in Read.
				List<string> val = obj.Durations;
				if(val != null)
				{
					List<string> list = val;
					foreach(var item in list)
					{
						ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
						ProtoWriter.WriteString(item, dest);
					}
				}
			}
			{
				string val = obj.ProgressionType;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				string val = obj.HotspotId;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
		}
		/// <summary>
		/// Pass null to get a fresh object, or an existing one to merge into it. The loop ends when
		/// ReadFieldHeader returns 0 at the end of the message or sub-item. Every case first
		/// creates the object if needed and registers it with NoteObject before assigning.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData obj, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
				switch (num)
				{
					case 1:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.NameId = val;
						}
						break;
					case 2:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.AssetId = val;
						}
						break;
					case 3:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.LocaId = val;
						}
						break;
					case 4:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							int val = source.ReadInt32();
							// Unlike the string cases, an int is always assigned, because
							// ReadInt32 never yields null.
							obj.Zone = val;
						}
						break;
					case 5:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.ColorBonus = val;
						}
						break;
					case 6:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							// New items are appended to the existing list if there is one, so
							// field 6 appearing twice, or a merge into a populated object, adds
							// items instead of replacing them.
							List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> val = obj.Rewards;
							List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> arr = val;
							if(val == null)val = new List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
							{
								// The current field number is captured so TryReadFieldHeader only
								// consumes the next header when it has the same number; any other
								// header is left for the outer loop.
								int field = source.FieldNumber;
								do {
									SubItemToken __st = ProtoReader.StartSubItem(source);
									// Passing null makes the nested Read build a new LootDropTable
									// for each entry.
									PELVAVIO.Shared.vLatest.Generic.LootDropTable item = Read((PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, source);
									ProtoReader.EndSubItem(__st, source);
									val.Add(item);
								} while (source.TryReadFieldHeader(field));
							}
							// The setter runs only when a new list was created. For example, if
							// Rewards was null and three entries follow, a new three-item list is
							// assigned; if Rewards already held one item and two more follow, that
							// list grows to three in place and no setter is called.
							arr = arr == (object)val ? null : val;
							if(arr != null)obj.Rewards = arr;
						}
						break;
					case 7:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.DialogInProgress = val;
						}
						break;
					case 8:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.DialogFinished = val;
						}
						break;
					case 9:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							List<string> val = obj.Durations;
							List<string> arr = val;
							if(val == null)val = new List<string>();
							{
								int field = source.FieldNumber;
								do {
									val.Add(source.ReadString());
								} while (source.TryReadFieldHeader(field));
							}
							// Same reuse rule as Rewards: an existing Durations list is extended
							// in place, and only a newly created one is assigned.
							arr = arr == (object)val ? null : val;
							if(arr != null)obj.Durations = arr;
						}
						break;
					case 10:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.ProgressionType = val;
						}
						break;
					case 11:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.HotspotId = val;
						}
						break;
					// Unknown field numbers are skipped instead of rejected, so data carrying
					// extra fields still reads, although those values are dropped.
					default:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
						source.SkipField();
						break;
				}
			// A message with no fields still returns a new object, never null.
			if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData(), source);
			return obj;
		}
		/// <summary>
		/// Same pattern for a record with two strings and three levels; any level equal to 0 is
		/// omitted and is not set on reading.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData obj, global::ProtoBuf.ProtoWriter dest)
		{
			if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData))    TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData), obj.GetType());
			{
				string val = obj.NameId;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				string val = obj.Type;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				int val = obj.Level1;
				if (val != default(int))
				{
					ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
					ProtoWriter.WriteInt32(val, dest);
				}
			}
			{
				int val = obj.Level2;
				if (val != default(int))
				{
					ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
					ProtoWriter.WriteInt32(val, dest);
				}
			}
			{
				int val = obj.Level3;
				if (val != default(int))
				{
					ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
					ProtoWriter.WriteInt32(val, dest);
				}
			}
		}
		/// <summary>
		/// Same loop as the other Read overload; levels read as 0 are assigned, but a level that
		/// was never written leaves the constructor's value.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData obj, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
				switch (num)
				{
					case 1:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.NameId = val;
						}
						break;
					case 2:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData(), source);
						{
							string val = source.ReadString();
							if(val != null)obj.Type = val;
						}
						break;
					case 3:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData(), source);
						{
							int val = source.ReadInt32();
							obj.Level1 = val;
						}
						break;
					case 4:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData(), source);
						{
							int val = source.ReadInt32();
							obj.Level2 = val;
						}
						break;
					case 5:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData(), source);
						{
							int val = source.ReadInt32();
							obj.Level3 = val;
						}
						break;
					default:
						if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData(), source);
						source.SkipField();
						break;
				}
			if(obj == null)ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData(), source);
			return obj;
		}
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData obj, global::ProtoBuf.ProtoWriter dest)
		{
			if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData))    TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData), obj.GetType());
			{
				string val = obj.NameId;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				string val = obj.AssetId;
				if(val != null)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					ProtoWriter.WriteString(val, dest);
				}
			}
			{
				// A dictionary is written as one length-prefixed field-3 entry per key/value pair,
				// and each pair goes to another Write overload. A null object is passed to
				// StartSubItem because a KeyValuePair is a struct.
				Dictionary<string, float> val = obj.RecieveHitEffects;
				if(val != null)
				{
					Dictionary<string, float> dict = val;
					foreach(var item in dict)
					{
						ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
						{ SubItemToken __st = ProtoWriter.StartSubItem(null, dest); Write(item, dest); ProtoWriter.EndSubItem(__st, dest); }
					}
				}
			}
			{
				// TurnEffects uses the same per-entry framing under field 4; entries follow the
				// dictionary's enumeration order.
				Dictionary<string, float> val = obj.TurnEffects;
				if(val != null)
				{
					Dictionary<string, float> dict = val;
					foreach(var item in dict)
					{
						ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
						{ SubItemToken __st = ProtoWriter.StartSubItem(null, dest); Write(item, dest); ProtoWriter.EndSubItem(__st, dest); }
					}
				}
			}
			{
				// DeathEffects uses field 5 with the same per-entry framing.
				Dictionary<string, float> val = obj.DeathEffects;
				if(val != null)
				{
					Dictionary<string, float> dict = val;
					foreach(var item in dict)
					{
						ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
						{ SubItemToken __st = ProtoWriter.StartSubItem(null, dest); Write(item, dest); ProtoWriter.EndSubItem(__st, dest); }
					}
				}
			}
			{
				// DealHitEffects uses field 6 with the same per-entry framing.
				Dictionary<string, float> val = obj.DealHitEffects;
				if(val != null)
				{
					Dictionary<string, float> dict = val;
					foreach(var item in dict)
					{
						ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
						{ SubItemToken __st = ProtoWriter.StartSubItem(null, dest); Write(item, dest); ProtoWriter.EndSubItem(__st, dest); }
					}
				}
			}
			{
				// Only true is written; a false flag produces no bytes at all.
				bool val = obj.PigActivation;
				if (val != default(bool))
				{
					ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
					ProtoWriter.WriteBoolean(val, dest);
				}
			}
			{
				bool val = obj.FlockerActivation;
				if (val != default(bool))
				{
					ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
					ProtoWriter.WriteBoolean(val, dest);
				}
			}
			{
				bool val = obj.PropActivation;
				if (val != default(bool))
				{
					ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
					ProtoWriter.WriteBoolean(val, dest);
				}
			}
			{
				bool val = obj.RangeActivation;
				if (val != default(bool))
				{
					ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
					ProtoWriter.WriteBoolean(val, dest);
				}
			}
			{
				// String-to-string pairs go under field 11 through a Write overload for that pair
				// type; a null or empty Parameters dictionary writes nothing.
				Dictionary<string, string> val = obj.Parameters;
				if(val != null)
				{
					Dictionary<string, string> dict = val;
					foreach(var item in dict)
					{
						ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
						{ SubItemToken __st = ProtoWriter.StartSubItem(null, dest); Write(item, dest); ProtoWriter.EndSubItem(__st, dest); }
					}
				}
			}
		}
	}
}
