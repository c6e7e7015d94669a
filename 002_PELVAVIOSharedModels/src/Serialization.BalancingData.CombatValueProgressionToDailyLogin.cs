/*
 * Converts balancing-data objects to and from protobuf wire format using protobuf-net's
 * ProtoWriter and ProtoReader, as overloads on the shared Serialization type model. Each Write
 * overload rejects subclasses, then emits fields in ascending field number, leaving out nulls and
 * zero values and wrapping nested messages in sub-item tokens that call the element type's own
 * Write. Each Read overload loops over field headers, creating its target on the first field seen
 * and registering it with NoteObject, and skips unknown fields. Enum members map to fixed wire
 * integers in both directions, and a value outside the mapping raises ThrowEnumException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : TypeModel
	{
		/// <summary>
		/// Writes fields 1 to 4; a zero modifier or null string is not written at all, so reading
		/// it back leaves that property as a freshly constructed instance has it.
		/// </summary>
		private static void Write(CombatValueProgressionBalancingData a, ProtoWriter w)
		{
			// An exact type match is required because a derived instance would lose its extra
			// members here; a null argument fails on GetType before anything is written.
			if(a.GetType() != typeof(CombatValueProgressionBalancingData))
			{
	        	ThrowUnexpectedSubtype(typeof(CombatValueProgressionBalancingData), a.GetType());
			}
			String v1 = a.NameId;
			if(v1 != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, w);
				ProtoWriter.WriteString(v1, w);
			}
			String v2 = a.ProgressionType;
			if(v2 != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, w);
				ProtoWriter.WriteString(v2, w);
			}
			Int32 v3 = a.HealthModifier;
			if(v3 != default(Int32))
			{
				// Int32 values go out as plain varints, so a negative modifier such as -1 takes
				// ten bytes rather than one.
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, w);
				ProtoWriter.WriteInt32(v3, w);
			}
			Int32 v4 = a.DamageModifier;
			if(v4 != default(Int32))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, w);
				ProtoWriter.WriteInt32(v4, w);
			}
		}
		
		/// <summary>
		/// The caller may pass an existing instance to merge into, or null to get a new one; the
		/// loop ends when ReadFieldHeader returns 0 at the end of the message or sub-item.
		/// </summary>
		private static CombatValueProgressionBalancingData Read(CombatValueProgressionBalancingData a, ProtoReader r)
		{
			int num;
			while ((num = r.ReadFieldHeader()) > 0) switch(num)
			{
				case 1:
				
				// The instance is created only once some field arrives and is registered with the
				// reader through NoteObject before any of its fields are filled.
				if(a == null)
				{
					CombatValueProgressionBalancingData t = new CombatValueProgressionBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				String v1 = r.ReadString();
				// A null string leaves an existing NameId on a passed-in instance unchanged
				// instead of clearing it.
				if(v1 != null)
				a.NameId = v1;
				
				break;
				case 2:
				
				if(a == null)
				{
					CombatValueProgressionBalancingData t = new CombatValueProgressionBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				String v2 = r.ReadString();
				if(v2 != null)
				a.ProgressionType = v2;
				
				break;
				case 3:
				
				if(a == null)
				{
					CombatValueProgressionBalancingData t = new CombatValueProgressionBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				Int32 v3 = r.ReadInt32();
				// Assigned unconditionally, so if field 3 appears twice the later value wins.
				a.HealthModifier = v3;
				
				break;
				case 4:
				
				if(a == null)
				{
					CombatValueProgressionBalancingData t = new CombatValueProgressionBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				Int32 v4 = r.ReadInt32();
				a.DamageModifier = v4;
				
				break;
				// Unknown field numbers are skipped rather than rejected, so data carrying extra
				// fields still loads.
				default:
				
				if(a == null)
				{
					CombatValueProgressionBalancingData t = new CombatValueProgressionBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				r.SkipField();
				
				break;
			}
			// An empty message runs no loop body, so this guarantees the method never returns
			// null.
			if(a == null)
			{
				CombatValueProgressionBalancingData t = new CombatValueProgressionBalancingData();
				ProtoReader.NoteObject(t, r);
				a = t;
			}
			return a;
		}
		
		private static void Write(ComboDamageBonusBalancingData a, ProtoWriter w)
		{
			if(a.GetType() != typeof(ComboDamageBonusBalancingData))
			{
	        	ThrowUnexpectedSubtype(typeof(ComboDamageBonusBalancingData), a.GetType());
			}
			String v1 = a.NameId;
			if(v1 != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, w);
				ProtoWriter.WriteString(v1, w);
			}
			Single v2 = a.DamageBonus;
			// The check treats -0.0f as equal to zero, so it is dropped, while NaN differs from
			// zero and is written.
			if(v2 != default(Single))
			{
				// Fixed32 always costs four bytes for a float, whatever its value.
				ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, w);
				ProtoWriter.WriteSingle(v2, w);
			}
		}
		
		private static ComboDamageBonusBalancingData Read(ComboDamageBonusBalancingData a, ProtoReader r)
		{
			int num;
			while ((num = r.ReadFieldHeader()) > 0) switch(num)
			{
				case 1:
				
				if(a == null)
				{
					ComboDamageBonusBalancingData t = new ComboDamageBonusBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				String v1 = r.ReadString();
				if(v1 != null)
				a.NameId = v1;
				
				break;
				case 2:
				
				if(a == null)
				{
					ComboDamageBonusBalancingData t = new ComboDamageBonusBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				Single v2 = r.ReadSingle();
				a.DamageBonus = v2;
				
				break;
				default:
				
				if(a == null)
				{
					ComboDamageBonusBalancingData t = new ComboDamageBonusBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				r.SkipField();
				
				break;
			}
			if(a == null)
			{
				ComboDamageBonusBalancingData t = new ComboDamageBonusBalancingData();
				ProtoReader.NoteObject(t, r);
				a = t;
			}
			return a;
		}
		
		/// <summary>
		/// Fields 2 and 3 are repeated nested messages, 5, 6 and 8 single enums, and 7 a repeated
		/// enum written one varint per element.
		/// </summary>
		private static void Write(ConditionalInventoryBalancingData a, ProtoWriter w)
		{
			if(a.GetType() != typeof(ConditionalInventoryBalancingData))
			{
	        	ThrowUnexpectedSubtype(typeof(ConditionalInventoryBalancingData), a.GetType());
			}
			String v1 = a.NameId;
			if(v1 != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, w);
				ProtoWriter.WriteString(v1, w);
			}
			List<Requirement> v2 = a.DropRequirements;
			if(v2 != null)
			{
				List<Requirement>.Enumerator en = v2.GetEnumerator();
				try
				{
					while(en.MoveNext())
					{
						Requirement i = en.Current;
						// Every element gets its own header on field 2; StartSubItem and
						// EndSubItem frame the nested Write so its length prefix is filled in.
						ProtoWriter.WriteFieldHeader(2, WireType.String, w);
						SubItemToken t = ProtoWriter.StartSubItem(i, w);
						Write(i, w);
						ProtoWriter.EndSubItem(t, w);
					}
				}
				finally
				{
					// Disposing the struct enumerator in finally releases it even when a nested
					// Write throws part-way through the list.
					en.Dispose();
				}
			}
			List<KeyedLootDropTable> v3 = a.Content;
			if(v3 != null)
			{
				List<KeyedLootDropTable>.Enumerator en = v3.GetEnumerator();
				try
				{
					while(en.MoveNext())
					{
						KeyedLootDropTable i = en.Current;
						ProtoWriter.WriteFieldHeader(3, WireType.String, w);
						SubItemToken t = ProtoWriter.StartSubItem(i, w);
						Write(i, w);
						ProtoWriter.EndSubItem(t, w);
					}
				}
				finally
				{
					en.Dispose();
				}
			}
			Int32 v4 = a.InitializingLevel;
			if(v4 != default(Int32))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, w);
				ProtoWriter.WriteInt32(v4, w);
			}
			ConditionalLootTableDropTrigger v5 = a.Trigger;
			// The enum member whose underlying value is zero is not written, so the reader keeps a
			// fresh instance's default for it.
			if(v5 != default(ConditionalLootTableDropTrigger))
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, w);
				// Members map to wire numbers through this switch rather than by cast, so the wire
				// format follows these cases, not the declared enum values.
				switch(v5)
				{
					case ConditionalLootTableDropTrigger.StartWithExistingPlayer:
					
					ProtoWriter.WriteInt32(0, w);
					break;
					case ConditionalLootTableDropTrigger.StartWithNewPlayer:
					
					ProtoWriter.WriteInt32(1, w);
					break;
					case ConditionalLootTableDropTrigger.UpdateSpecialOfferEnvironment:
					
					ProtoWriter.WriteInt32(2, w);
					break;
					default:
					
					ProtoWriter.ThrowEnumException(w, v5);
					break;
				}
			}
			ConditionalLootTableModificationType v6 = a.ModificationType;
			if(v6 != default(ConditionalLootTableModificationType))
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, w);
				switch(v6)
				{
					case ConditionalLootTableModificationType.Add:
					
					ProtoWriter.WriteInt32(0, w);
					break;
					case ConditionalLootTableModificationType.Remove:
					
					ProtoWriter.WriteInt32(1, w);
					break;
					case ConditionalLootTableModificationType.Set:
					
					ProtoWriter.WriteInt32(2, w);
					break;
					default:
					
					ProtoWriter.ThrowEnumException(w, v6);
					break;
				}
			}
			List<ConditionalLootTableContentType> v7 = a.ContentTypes;
			if(v7 != null)
			{
				List<ConditionalLootTableContentType>.Enumerator en = v7.GetEnumerator();
				try
				{
					while(en.MoveNext())
					{
						ConditionalLootTableContentType i = en.Current;
						// Elements are written unpacked: a list of Item then Timer becomes a
						// field-7 header with varint 0, then a field-7 header with varint 1.
						ProtoWriter.WriteFieldHeader(7, WireType.Variant, w);
						switch(i)
						{
							case ConditionalLootTableContentType.Item:
							
							ProtoWriter.WriteInt32(0, w);
							break;
							case ConditionalLootTableContentType.Timer:
							
							ProtoWriter.WriteInt32(1, w);
							break;
							default:
							
							ProtoWriter.ThrowEnumException(w, i);
							break;
						}
					}
				}
				finally
				{
					en.Dispose();
				}
			}
			ConditionalLootTableUserFeedbackType v8 = a.UserFeedbackType;
			if(v8 != default(ConditionalLootTableUserFeedbackType))
			{
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, w);
				switch(v8)
				{
					case ConditionalLootTableUserFeedbackType.Hidden:
					
					ProtoWriter.WriteInt32(0, w);
					break;
					case ConditionalLootTableUserFeedbackType.ToastInfo:
					
					ProtoWriter.WriteInt32(1, w);
					break;
					case ConditionalLootTableUserFeedbackType.ToastItem:
					
					ProtoWriter.WriteInt32(2, w);
					break;
					case ConditionalLootTableUserFeedbackType.NewMarker:
					
					ProtoWriter.WriteInt32(3, w);
					break;
					case ConditionalLootTableUserFeedbackType.Popup:
					
					ProtoWriter.WriteInt32(4, w);
					break;
					default:
					
					ProtoWriter.ThrowEnumException(w, v8);
					break;
				}
			}
		}
		
		/// <summary>
		/// Reads fields 1 to 8 into a new or passed-in instance; list fields append to any list
		/// already present.
		/// </summary>
		private static ConditionalInventoryBalancingData Read(ConditionalInventoryBalancingData a, ProtoReader r)
		{
			int num;
			while ((num = r.ReadFieldHeader()) > 0) switch(num)
			{
				case 1:
				
				if(a == null)
				{
					ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				String v1 = r.ReadString();
				if(v1 != null)
				a.NameId = v1;
				
				break;
				case 2:
				
				if(a == null)
				{
					ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				List<Requirement> s2 = a.DropRequirements;
				// l2 keeps the list the object held on entry so the code can tell afterwards
				// whether a new list was made.
				List<Requirement> l2 = s2;
				if(s2 == null)
				{
					s2 = new List<Requirement>();
				}
				// The field number is saved so TryReadFieldHeader can consume consecutive repeats
				// of field 2 in this one pass.
				int fi2 = r.FieldNumber;
				do
				{
					List<Requirement> l = s2;
					SubItemToken t = ProtoReader.StartSubItem(r);
					// Passing null lets the nested Read create each Requirement itself.
					Requirement i = Read((Requirement)null, r);
					ProtoReader.EndSubItem(t, r);
					l.Add(i);
				}
				while(r.TryReadFieldHeader(fi2));
				// The setter runs only when a new list was created: a null DropRequirements gets
				// the new list, while an existing list of two plus three read elements is just
				// grown to five in place.
				l2 = s2 != l2 ? s2 : null;
				if(l2 != null)
				a.DropRequirements = l2;
				
				break;
				case 3:
				
				if(a == null)
				{
					ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				List<KeyedLootDropTable> s3 = a.Content;
				List<KeyedLootDropTable> l3 = s3;
				if(s3 == null)
				{
					s3 = new List<KeyedLootDropTable>();
				}
				int fi3 = r.FieldNumber;
				do
				{
					List<KeyedLootDropTable> l = s3;
					SubItemToken t = ProtoReader.StartSubItem(r);
					KeyedLootDropTable i = Read((KeyedLootDropTable)null, r);
					ProtoReader.EndSubItem(t, r);
					l.Add(i);
				}
				while(r.TryReadFieldHeader(fi3));
				l3 = s3 != l3 ? s3 : null;
				if(l3 != null)
				a.Content = l3;
				
				break;
				case 4:
				
				if(a == null)
				{
					ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				Int32 v4 = r.ReadInt32();
				a.InitializingLevel = v4;
				
				break;
				case 5:
				
				if(a == null)
				{
					ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				Int32 v5 = r.ReadInt32();
				ConditionalLootTableDropTrigger e5;
				switch(v5)
				{
					case 0:
					
					e5 = ConditionalLootTableDropTrigger.StartWithExistingPlayer;
					break;
					case 1:
					
					e5 = ConditionalLootTableDropTrigger.StartWithNewPlayer;
					break;
					case 2:
					
					e5 = ConditionalLootTableDropTrigger.UpdateSpecialOfferEnvironment;
					break;
					default:
					// The assignment after the throw only keeps e5 definitely assigned for C#.
					r.ThrowEnumException(typeof(ConditionalLootTableDropTrigger), v5);
					e5 = default(ConditionalLootTableDropTrigger);
					break;
				}
				ConditionalLootTableDropTrigger mv7 = e5;
				a.Trigger = mv7;
				
				break;
				case 6:
				
				if(a == null)
				{
					ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				Int32 v6 = r.ReadInt32();
				ConditionalLootTableModificationType e6;
				switch(v6)
				{
					case 0:
					
					e6 = ConditionalLootTableModificationType.Add;
					break;
					case 1:
					
					e6 = ConditionalLootTableModificationType.Remove;
					break;
					case 2:
					
					e6 = ConditionalLootTableModificationType.Set;
					break;
					default:
					r.ThrowEnumException(typeof(ConditionalLootTableModificationType), v6);
					e6 = default(ConditionalLootTableModificationType);
					break;
				}
				ConditionalLootTableModificationType mv8 = e6;
				a.ModificationType = mv8;
				
				break;
				case 7:
				
				if(a == null)
				{
					ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				List<ConditionalLootTableContentType> s7 = a.ContentTypes;
				List<ConditionalLootTableContentType> l7 = s7;
				if(s7 == null)
				{
					s7 = new List<ConditionalLootTableContentType>();
				}
				// The wire type shows which list form arrived: Variant means unpacked values each
				// with their own header, String means one length-delimited packed block.
				if(r.WireType != WireType.String)
				{
					int fi7 = r.FieldNumber;
					do
					{
						List<ConditionalLootTableContentType> l = s7;
						Int32 v7 = r.ReadInt32();
						ConditionalLootTableContentType e7;
						switch(v7)
						{
							case 0:
							
							e7 = ConditionalLootTableContentType.Item;
							break;
							case 1:
							
							e7 = ConditionalLootTableContentType.Timer;
							break;
							default:
							r.ThrowEnumException(typeof(ConditionalLootTableContentType), v7);
							e7 = default(ConditionalLootTableContentType);
							break;
						}
						l.Add(e7);
					}
					while(r.TryReadFieldHeader(fi7));
				}
				else
				{
					SubItemToken token = ProtoReader.StartSubItem(r);
					// HasSubValue stays true while unread bytes remain in the packed block, so an
					// empty block adds nothing.
					while(ProtoReader.HasSubValue(WireType.Variant, r))
					{
						List<ConditionalLootTableContentType> l = s7;
						Int32 v7 = r.ReadInt32();
						ConditionalLootTableContentType e7;
						switch(v7)
						{
							case 0:
							
							e7 = ConditionalLootTableContentType.Item;
							break;
							case 1:
							
							e7 = ConditionalLootTableContentType.Timer;
							break;
							default:
							r.ThrowEnumException(typeof(ConditionalLootTableContentType), v7);
							e7 = default(ConditionalLootTableContentType);
							break;
						}
						l.Add(e7);
					}
					ProtoReader.EndSubItem(token, r);
				}
				// As with the message lists, the property is set only when a new list had to be
				// created.
				l7 = s7 != l7 ? s7 : null;
				if(l7 != null)
				a.ContentTypes = l7;
				
				break;
				case 8:
				
				if(a == null)
				{
					ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				Int32 v8 = r.ReadInt32();
				ConditionalLootTableUserFeedbackType e8;
				switch(v8)
				{
					case 0:
					
					e8 = ConditionalLootTableUserFeedbackType.Hidden;
					break;
					case 1:
					
					e8 = ConditionalLootTableUserFeedbackType.ToastInfo;
					break;
					case 2:
					
					e8 = ConditionalLootTableUserFeedbackType.ToastItem;
					break;
					case 3:
					
					e8 = ConditionalLootTableUserFeedbackType.NewMarker;
					break;
					case 4:
					
					e8 = ConditionalLootTableUserFeedbackType.Popup;
					break;
					default:
					r.ThrowEnumException(typeof(ConditionalLootTableUserFeedbackType), v8);
					e8 = default(ConditionalLootTableUserFeedbackType);
					break;
				}
				ConditionalLootTableUserFeedbackType mv9 = e8;
				a.UserFeedbackType = mv9;
				
				break;
				default:
				
				if(a == null)
				{
					ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
					ProtoReader.NoteObject(t, r);
					a = t;
				}
				r.SkipField();
				
				break;
			}
			if(a == null)
			{
				ConditionalInventoryBalancingData t = new ConditionalInventoryBalancingData();
				ProtoReader.NoteObject(t, r);
				a = t;
			}
			return a;
		}
		
		/// <summary>
		/// Writes field 1, then four lists; each list goes out in its own order, so a reader
		/// appending element by element rebuilds that order.
		/// </summary>
		private static void Write(DailyLoginBalancingData a, ProtoWriter w)
		{
			if(a.GetType() != typeof(DailyLoginBalancingData))
			{
	        	ThrowUnexpectedSubtype(typeof(DailyLoginBalancingData), a.GetType());
			}
			String v1 = a.NameId;
			if(v1 != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, w);
				ProtoWriter.WriteString(v1, w);
			}
			List<Requirement> v2 = a.Requirements;
			if(v2 != null)
			{
				List<Requirement>.Enumerator en = v2.GetEnumerator();
				try
				{
					while(en.MoveNext())
					{
						Requirement i = en.Current;
						ProtoWriter.WriteFieldHeader(2, WireType.String, w);
						SubItemToken t = ProtoWriter.StartSubItem(i, w);
						Write(i, w);
						ProtoWriter.EndSubItem(t, w);
					}
				}
				finally
				{
					en.Dispose();
				}
			}
			List<Int32> v3 = a.SpecialLootSlots;
			if(v3 != null)
			{
				List<Int32>.Enumerator en = v3.GetEnumerator();
				try
				{
					while(en.MoveNext())
					{
						Int32 i = en.Current;
						// Slot numbers are written unpacked, one field-3 header per entry, so
						// three slots produce three header-and-varint pairs.
						ProtoWriter.WriteFieldHeader(3, WireType.Variant, w);
						ProtoWriter.WriteInt32(i, w);
					}
				}
				finally
				{
					en.Dispose();
				}
			}
			List<LootDropTable> v4 = a.LootPerDay;
			if(v4 != null)
			{
				List<LootDropTable>.Enumerator en = v4.GetEnumerator();
				try
				{
					while(en.MoveNext())
					{
						LootDropTable i = en.Current;
						// LootPerDay and CalenderFinishedLoot share the LootDropTable Write and
						// differ only in field number, 4 versus 5.
						ProtoWriter.WriteFieldHeader(4, WireType.String, w);
						SubItemToken t = ProtoWriter.StartSubItem(i, w);
						Write(i, w);
						ProtoWriter.EndSubItem(t, w);
					}
				}
				finally
				{
					en.Dispose();
				}
			}
			List<LootDropTable> v5 = a.CalenderFinishedLoot;
			if(v5 != null)
			{
				List<LootDropTable>.Enumerator en = v5.GetEnumerator();
				try
				{
					while(en.MoveNext())
					{
						LootDropTable i = en.Current;
						ProtoWriter.WriteFieldHeader(5, WireType.String, w);
						SubItemToken t = ProtoWriter.StartSubItem(i, w);
						Write(i, w);
						ProtoWriter.EndSubItem(t, w);
					}
				}
				finally
				{
					en.Dispose();
				}
			}
		}
	}
}
