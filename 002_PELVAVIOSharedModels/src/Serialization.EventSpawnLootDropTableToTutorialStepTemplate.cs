/*
 * Writes and reads protocol buffer encodings for event spawn entries, collectibles and their
 * container, tutorial combat hints and trigger setups, and writes tutorial step templates, as part
 * of a partial TypeModel. Each Write accepts only the exact declared type, emits fields in
 * ascending number order and leaves out zero, false and null values. Each Read takes an optional
 * existing object, merges the fields it finds into it, creates and registers a new instance with
 * the reader when none was given, and skips field numbers it does not know. Enums go through
 * explicit member-to-number switch tables in both directions, and any value outside a table
 * throws. The container pair hands each list element to the Collectible pair inside a sub-item, so
 * the two readers and two writers must stay in step.
 */
namespace PELVAVIO.Shared.Models
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Collections;

	using ProtoBuf;
	using ProtoBuf.Meta;
	using global::System.Reflection;
	using global::System.ComponentModel;

	public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Rejects derived instances before writing anything, because this encoding carries no
		/// field that could record which subtype was sent.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable obj, ProtoBuf.ProtoWriter dest)
		{
			if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable), obj.GetType());

			#pragma warning disable 612
			#pragma warning disable 618
			// The enum's default member is never written. A reader therefore cannot tell
			// "EventScoutTarget" from "field absent". Both come back as the default only when the
			// target object starts with it.
			if(obj.SpawnObjectType != ((PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType)(default)))
			{
				// Field 1 is written as a varint whose number comes from the switch table below
				// rather than from the enum's underlying value.
				ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				global::PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType val = obj.SpawnObjectType;
				switch ((int)val)
				{
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventScoutTarget:
					ProtoWriter.WriteInt32((int)0, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.IslandCollectibles:
					ProtoWriter.WriteInt32((int)1, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.TownCollectibles:
					ProtoWriter.WriteInt32((int)2, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.BattleCollectibles:
					ProtoWriter.WriteInt32((int)3, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventDungeon:
					ProtoWriter.WriteInt32((int)4, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventTeam:
					ProtoWriter.WriteInt32((int)5, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventKillPig:
					ProtoWriter.WriteInt32((int)6, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventKillPigWithTag:
					ProtoWriter.WriteInt32((int)7, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventCombatTable:
					ProtoWriter.WriteInt32((int)8, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventNpc:
					ProtoWriter.WriteInt32((int)9, dest);
					break;
					case (int)PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventChest:
					ProtoWriter.WriteInt32((int)10, dest);
					break;
					// An enum value outside the eleven listed members, such as one cast from an
					// arbitrary int, throws here after the field header has already been emitted.
					default:
					ProtoWriter.ThrowEnumException(dest, val);
					break;
				}
			}
			// A null NameId is left out entirely, so field 2 is absent on the wire.
			string NameId = obj.NameId;
			if (NameId != null)
			{
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(NameId, dest);
			}
			// Zero is skipped like the other defaults; a negative Amount is still written, and as
			// a plain int32 varint it takes ten bytes.
			int Amount = obj.Amount;
			if (Amount != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(Amount, dest);
			}
		}

		/// <summary>
		/// When obj is null, a new instance is created on the first field header, or after the loop
		/// for an empty message, and handed to NoteObject before any property is set.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable Read(PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable obj, ProtoBuf.ProtoReader source)
		{
			// Holds the decoded enum; it is copied onto obj only when field 1 appears, so an
			// absent field leaves an existing obj.SpawnObjectType untouched.
			global::PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType SpawnObjectType = default;
			int num;
			// Runs until ReadFieldHeader returns zero, which marks the end of this message or
			// sub-item.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				int arg;
				switch (num)
				{
					case 1:
					// Every case repeats the lazy creation so an instance exists before any
					// property is assigned, whichever field arrives first.
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable(), source);
					arg = source.ReadInt32();

					// Decodes with the same 0 to 10 table the writer uses; for example 4 becomes
					// EventDungeon, while 11 or a negative number throws instead of storing an
					// out-of-range enum.
					switch (arg)
					{
						case 0:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventScoutTarget;
						break;
						case 1:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.IslandCollectibles;
						break;
						case 2:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.TownCollectibles;
						break;
						case 3:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.BattleCollectibles;
						break;
						case 4:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventDungeon;
						break;
						case 5:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventTeam;
						break;
						case 6:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventKillPig;
						break;
						case 7:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventKillPigWithTag;
						break;
						case 8:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventCombatTable;
						break;
						case 9:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventNpc;
						break;
						case 10:
						SpawnObjectType = PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType.EventChest;
						break;
						default:
						source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType), arg);
						break;
					}
					// If field 1 repeats in the stream, each occurrence overwrites the property,
					// so the last one read wins.
					obj.SpawnObjectType = SpawnObjectType;
					break;
					case 2:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable(), source);
					string NameId = source.ReadString();
					// The string is assigned only when non-null, so a merged object keeps its
					// earlier NameId otherwise.
					if (NameId != null) obj.NameId = NameId;
					break;
					case 3:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable(), source);
					// Amount is always assigned when present, so an explicitly sent zero still
					// overwrites an existing value on a merged object.
					int Amount = source.ReadInt32();
					obj.Amount = Amount;
					break;
					// Unknown field numbers are consumed and discarded, so data carrying extra
					// fields still loads.
					default:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable(), source);
					source.SkipField();
					break;
				}
			}
			// An empty message never enters the loop, so this line returns a fresh default-valued
			// instance rather than null.
			if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable(), source);
			return obj;
		}

		/// <summary>
		/// Writes up to four fields in ascending order; a collectible whose values are all zero or
		/// null produces no bytes at all.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.Generic.Collectible obj, ProtoBuf.ProtoWriter dest)
		{
			if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.Generic.Collectible)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.Generic.Collectible), obj.GetType());

			#pragma warning disable 612
			#pragma warning disable 618
			int PositionIndex = obj.PositionIndex;
			if (PositionIndex != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(PositionIndex, dest);
			}
			// Despawntime is a 64-bit varint, and zero is treated as unset and omitted.
			long Despawntime = obj.Despawntime;
			if (Despawntime != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt64(Despawntime, dest);
			}
			string ItemNameId = obj.ItemNameId;
			if (ItemNameId != null)
			{
				ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(ItemNameId, dest);
			}
			int ZoneId = obj.ZoneId;
			if (ZoneId != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(ZoneId, dest);
			}
		}

		/// <summary>
		/// Each case writes straight into obj, so a merge replaces only the fields present in the
		/// stream and keeps the rest.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.Collectible Read(PELVAVIO.Shared.vLatest.Generic.Collectible obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.Collectible(), source);
					int PositionIndex = source.ReadInt32();
					obj.PositionIndex = PositionIndex;
					break;
					case 2:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.Collectible(), source);
					long Despawntime = source.ReadInt64();
					obj.Despawntime = Despawntime;
					break;
					case 3:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.Collectible(), source);
					string ItemNameId = source.ReadString();
					if (ItemNameId != null) obj.ItemNameId = ItemNameId;
					break;
					case 4:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.Collectible(), source);
					int ZoneId = source.ReadInt32();
					obj.ZoneId = ZoneId;
					break;
					default:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.Collectible(), source);
					source.SkipField();
					break;
				}
			}
			if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.Collectible(), source);
			return obj;
		}

		/// <summary>
		/// Each list element becomes its own length-prefixed sub-message under field 1, repeated
		/// once per element rather than packed, with the nested Write(Collectible) producing its
		/// body.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.Generic.CollectibleContainer obj, ProtoBuf.ProtoWriter dest)
		{
			if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.Generic.CollectibleContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.Generic.CollectibleContainer), obj.GetType());

			#pragma warning disable 612
			#pragma warning disable 618
			List<PELVAVIO.Shared.vLatest.Generic.Collectible> Collectibles = obj.Collectibles;
			if (Collectibles != null)
			{
				List<PELVAVIO.Shared.vLatest.Generic.Collectible> list = Collectibles;
				foreach (PELVAVIO.Shared.vLatest.Generic.Collectible eachItem in list)
				{
					ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					// StartSubItem and EndSubItem must stay paired around the nested Write so the
					// recorded length matches the body written between them.
					SubItemToken value = ProtoWriter.StartSubItem(eachItem, dest);
					Write(eachItem, dest);
					ProtoWriter.EndSubItem(value, dest);
				}
			}
		}

		/// <summary>
		/// Gathers every field-1 sub-message into obj.Collectibles, appending to a list already
		/// present on obj instead of replacing it.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.CollectibleContainer Read(PELVAVIO.Shared.vLatest.Generic.CollectibleContainer obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.CollectibleContainer(), source);
					List<PELVAVIO.Shared.vLatest.Generic.Collectible> Collectibles = obj.Collectibles;
					// val3 keeps the list that was on obj before reading, so the step after the
					// loop can tell whether a new list was built.
					List<PELVAVIO.Shared.vLatest.Generic.Collectible> val3 = Collectibles;
					{
						if(Collectibles == null) Collectibles = new List<PELVAVIO.Shared.vLatest.Generic.Collectible>();
						// Captures the current field number so the inner loop can read consecutive
						// repeats of it without returning to the outer switch.
						int fieldNumber = source.FieldNumber;
						do
						{
							List<PELVAVIO.Shared.vLatest.Generic.Collectible> obj2 = Collectibles;
							SubItemToken token4 = ProtoReader.StartSubItem(source);
							// Passing null makes the Collectible reader create a fresh element for
							// each entry, so list items never share an instance.
							PELVAVIO.Shared.vLatest.Generic.Collectible item = Read((PELVAVIO.Shared.vLatest.Generic.Collectible)null, source);
							ProtoReader.EndSubItem(token4, source);
							obj2.Add(item);
						} while (source.TryReadFieldHeader(fieldNumber));
					}
					// Assigns only a newly built list: if obj had no list and two entries arrive,
					// a new list of two is assigned; if obj already held three, both are appended
					// to that same list, giving five, and no assignment is made.
					val3 = ((val3 == Collectibles) ? null : Collectibles);
					if ((object)val3 != null) obj.Collectibles = val3;
					break;
					default:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.CollectibleContainer(), source);
					source.SkipField();
					break;
				}
			}
			// An empty message yields an instance whose Collectibles is whatever its constructor
			// sets.
			if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.Generic.CollectibleContainer(), source);
			return obj;
		}

		/// <summary>
		/// Writes the hint's step id as field 1 and its trigger count as field 2, leaving out a
		/// null id and a zero count.
		/// </summary>
		private static void Write(PELVAVIO.Shared.Generic.TutorialCombatHintInfo obj, ProtoBuf.ProtoWriter dest)
		{
			if (obj.GetType() != typeof(PELVAVIO.Shared.Generic.TutorialCombatHintInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.Generic.TutorialCombatHintInfo), obj.GetType());

			#pragma warning disable 612
			#pragma warning disable 618
			string TutorialStepBalancingId = obj.TutorialStepBalancingId;
			if (TutorialStepBalancingId != null)
			{
				ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(TutorialStepBalancingId, dest);
			}
			int LeftAmountToTrigger = obj.LeftAmountToTrigger;
			if (LeftAmountToTrigger != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(LeftAmountToTrigger, dest);
			}
		}

		/// <summary>
		/// Field 1 sets TutorialStepBalancingId only for a non-null string, while field 2 always
		/// overwrites LeftAmountToTrigger, even with an explicit zero.
		/// </summary>
		private static global::PELVAVIO.Shared.Generic.TutorialCombatHintInfo Read(PELVAVIO.Shared.Generic.TutorialCombatHintInfo obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.Generic.TutorialCombatHintInfo(), source);
					string TutorialStepBalancingId = source.ReadString();
					if (TutorialStepBalancingId != null) obj.TutorialStepBalancingId = TutorialStepBalancingId;
					break;
					case 2:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.Generic.TutorialCombatHintInfo(), source);
					int LeftAmountToTrigger = source.ReadInt32();
					obj.LeftAmountToTrigger = LeftAmountToTrigger;
					break;
					default:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.Generic.TutorialCombatHintInfo(), source);
					source.SkipField();
					break;
				}
			}
			if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.Generic.TutorialCombatHintInfo(), source);
			return obj;
		}

		/// <summary>
		/// Writes TriggerType through a thirteen-entry table, Start through RestartExcept mapped to
		/// 0 through 12, then the trigger id as field 2 when non-null.
		/// </summary>
		private static void Write(PELVAVIO.Shared.Generic.TutorialTriggerSetup obj, ProtoBuf.ProtoWriter dest)
		{
			if (obj.GetType() != typeof(PELVAVIO.Shared.Generic.TutorialTriggerSetup)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.Generic.TutorialTriggerSetup), obj.GetType());

			#pragma warning disable 612
			#pragma warning disable 618
			// Start is the default member, so it is never written. Its absence on read yields
			// Start for a fresh object.
			if(obj.TriggerType != ((global::PELVAVIO.Shared.Generic.TutorialStepTriggerType)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				global::PELVAVIO.Shared.Generic.TutorialStepTriggerType val = obj.TriggerType;
				switch ((int)val)
				{
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Start:
					ProtoWriter.WriteInt32((int)0, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.StepBack:
					ProtoWriter.WriteInt32((int)1, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Reset:
					ProtoWriter.WriteInt32((int)2, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Pause:
					ProtoWriter.WriteInt32((int)3, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Resume:
					ProtoWriter.WriteInt32((int)4, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.StepBackExcept:
					ProtoWriter.WriteInt32((int)5, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.ResetExcept:
					ProtoWriter.WriteInt32((int)6, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.PauseExcept:
					ProtoWriter.WriteInt32((int)7, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.ResumeExcept:
					ProtoWriter.WriteInt32((int)8, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Finish:
					ProtoWriter.WriteInt32((int)9, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.FinishExcept:
					ProtoWriter.WriteInt32((int)10, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Restart:
					ProtoWriter.WriteInt32((int)11, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.RestartExcept:
					ProtoWriter.WriteInt32((int)12, dest);
					break;
					// A value missing from the table throws after the field header has been
					// emitted.
					default:
					ProtoWriter.ThrowEnumException(dest, val);
					break;
				}
			}
			string TriggerId = obj.TriggerId;
			if (TriggerId != null)
			{
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(TriggerId, dest);
			}
		}

		/// <summary>
		/// Mirrors the writer: field 1 is decoded through the same 0 to 12 table, field 2 sets
		/// TriggerId only when non-null, and other fields are skipped.
		/// </summary>
		private static global::PELVAVIO.Shared.Generic.TutorialTriggerSetup Read(PELVAVIO.Shared.Generic.TutorialTriggerSetup obj, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.Generic.TutorialStepTriggerType TriggerType = default;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				int arg;
				switch (num)
				{
					case 1:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.Generic.TutorialTriggerSetup(), source);
					arg = source.ReadInt32();

					// For example 9 decodes to Finish and 12 to RestartExcept; 13 or a negative
					// number throws through ThrowEnumException.
					switch (arg)
					{
						case 0:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Start;
						break;
						case 1:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.StepBack;
						break;
						case 2:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Reset;
						break;
						case 3:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Pause;
						break;
						case 4:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Resume;
						break;
						case 5:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.StepBackExcept;
						break;
						case 6:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.ResetExcept;
						break;
						case 7:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.PauseExcept;
						break;
						case 8:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.ResumeExcept;
						break;
						case 9:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Finish;
						break;
						case 10:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.FinishExcept;
						break;
						case 11:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Restart;
						break;
						case 12:
						TriggerType = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.RestartExcept;
						break;
						default:
						source.ThrowEnumException(typeof(global::PELVAVIO.Shared.Generic.TutorialStepTriggerType), arg);
						break;
					}
					// Assigned only inside this case, so a message without field 1 leaves an
					// existing TriggerType as it was.
					obj.TriggerType = TriggerType;
					break;
					case 2:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.Generic.TutorialTriggerSetup(), source);
					string TriggerId = source.ReadString();
					if (TriggerId != null) obj.TriggerId = TriggerId;
					break;
					default:
					if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.Generic.TutorialTriggerSetup(), source);
					source.SkipField();
					break;
				}
			}
			// An empty message still returns a new instance with default TriggerType and
			// constructor-set TriggerId.
			if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.Generic.TutorialTriggerSetup(), source);
			return obj;
		}

		/// <summary>
		/// Writes a step template as up to five fields in ascending order: the step type, two
		/// flags, the step-back width and the possible parameters.
		/// </summary>
		private static void Write(PELVAVIO.Shared.Generic.TutorialStepTemplate obj, ProtoBuf.ProtoWriter dest)
		{
			if (obj.GetType() != typeof(PELVAVIO.Shared.Generic.TutorialStepTemplate)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.Generic.TutorialStepTemplate), obj.GetType());

			#pragma warning disable 612
			#pragma warning disable 618
			// Empty is the enum default and is never emitted. Members map to wire numbers 0
			// through 7, and anything else throws.
			if(obj.StepTemplate != ((global::PELVAVIO.Shared.Generic.TutorialStepType)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				global::PELVAVIO.Shared.Generic.TutorialStepType val = obj.StepTemplate;
				switch ((int)val)
				{
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepType.Empty:
					ProtoWriter.WriteInt32((int)0, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepType.RegisterDialog:
					ProtoWriter.WriteInt32((int)1, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepType.ShowTutorialMarker:
					ProtoWriter.WriteInt32((int)2, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepType.SpawnDialog:
					ProtoWriter.WriteInt32((int)3, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepType.ShowCombatHint:
					ProtoWriter.WriteInt32((int)4, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepType.ShowTutorialDragToTeamMarker:
					ProtoWriter.WriteInt32((int)5, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepType.SpawnCampaign:
					ProtoWriter.WriteInt32((int)6, dest);
					break;
					case (int)global::PELVAVIO.Shared.Generic.TutorialStepType.SpawnRandomMarkers:
					ProtoWriter.WriteInt32((int)7, dest);
					break;
					default:
					ProtoWriter.ThrowEnumException(dest, val);
					break;
				}
			}
			// Booleans are written as varints; false is the default and is omitted, so only true
			// ever appears for fields 2 and 3.
			bool AutoStartStep = obj.AutoStartStep;
			if(AutoStartStep != ((bool)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteBoolean(AutoStartStep, dest);
			}
			bool NonBlocking = obj.NonBlocking;
			if(NonBlocking != ((bool)(default)))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteBoolean(NonBlocking, dest);
			}
			// StepBackWidth is omitted when zero; a negative width is written as a ten-byte int32
			// varint.
			int StepBackWidth = obj.StepBackWidth;
			if (StepBackWidth != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				ProtoWriter.WriteInt32(StepBackWidth, dest);
			}
			// A null list writes nothing, and an empty list writes nothing either, so the encoded
			// bytes are identical for both.
			List<string> PossibleParameters = obj.PossibleParameters;
			if (PossibleParameters != null)
			{
				List<string> list = PossibleParameters;
				foreach (string eachItem in list)
				{
					// Each string gets its own field-5 header, so a list of three parameters emits
					// three separate length-delimited entries in list order.
					ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
					ProtoWriter.WriteString(eachItem, dest);
				}
			}
		}
	}
}
