/*
 * Reads an OfferBalancingData record from protobuf wire data and writes a PerkBalancingData record
 * to it, as part of a hand-written protobuf-net TypeModel. Read loops over field headers and maps
 * field numbers 1 to 23 onto the offer's properties. Unknown fields are skipped, and the target
 * object is created lazily when the caller passes none. Write emits the perk's fields 1 to 6 in
 * ascending order and leaves out null values. In both directions, enum values go through explicit
 * switches to fixed wire numbers. Nested LootDropTable, Requirement and key/value messages are
 * handed to the other Read and Write overloads of this partial class, framed by sub-item tokens.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
      /// <summary>
      /// Fills obj from source, or builds a new OfferBalancingData when obj is null, and returns
      /// the instance it filled. Fields may arrive in any order. A scalar or string that appears
      /// twice keeps the last value read. Repeated list fields append to whatever list the object
      /// already holds. The method always returns a non-null instance, even for an empty message.
      /// It consumes fields until ReadFieldHeader reports the end of the current message, so a
      /// caller reading a nested offer must wrap the call in StartSubItem and EndSubItem.
      /// </summary>
      private static global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData obj, ProtoReader source)
      {
        // The four enum locals are declared once, outside the loop. Each enum branch decodes into
        // its local and then copies it to the property. For a valid wire value, the local is
        // always assigned just before that copy.
        global::PELVAVIO.Shared.vLatest.Generic.OfferType offerType = default(global::PELVAVIO.Shared.vLatest.Generic.OfferType);
        global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType relativeLevelType = default(global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType);
        global::PELVAVIO.Shared.vLatest.Generic.TimingType timingType = default(global::PELVAVIO.Shared.vLatest.Generic.TimingType);
        global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource equipmentSource = default(global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource);
        int num1;
        // ReadFieldHeader returns the field number of the next field, or 0 at the end of the
        // message or sub-item, which ends the loop. An empty payload therefore skips the loop
        // entirely and falls through to the creation step after it.
        while ((num1 = source.ReadFieldHeader()) > 0)
        {
          if (num1 == 1)
          {
            // Every branch, including the skip branch, creates the object on the first field it
            // meets when the caller passed null. After that first field, obj is non-null and later
            // branches reuse it. A caller that passes an existing instance gets that same instance
            // back, updated in place.
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              // The new instance is registered with the reader before any field value is applied
              // to it. The reader's object tracking can then associate this object with the
              // message being read.
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            string str = source.ReadString();
            // A null string leaves the property's current value in place instead of clearing it,
            // so an existing NameId is kept unless a non-null string is read.
            if (str != null)
              obj.NameId = str;
          }
          else if (num1 == 2)
          {
            int num2;
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // These wire numbers are the stored contract for OfferType: 0 Shop, 1 ShopExternal, 2
            // Gacha, 3 Misc. Reordering the enum members must not change this mapping.
            switch (num2 = source.ReadInt32())
            {
              // Worked example: a field 2 carrying wire value 2 lands here at case 2, sets
              // offerType to Gacha and assigns it to OfferType. A wire value of 4 falls to the
              // default branch instead.
              case 0:
                offerType = global::PELVAVIO.Shared.vLatest.Generic.OfferType.Shop;
                break;
              case 1:
                offerType = global::PELVAVIO.Shared.vLatest.Generic.OfferType.ShopExternal;
                break;
              case 2:
                offerType = global::PELVAVIO.Shared.vLatest.Generic.OfferType.Gacha;
                break;
              case 3:
                offerType = global::PELVAVIO.Shared.vLatest.Generic.OfferType.Misc;
                break;
              default:
                source.ThrowEnumException(typeof (global::PELVAVIO.Shared.vLatest.Generic.OfferType), num2);
                break;
            }
            // The property is set only after the switch has accepted the value, so an unmapped
            // wire value never reaches OfferType.
            obj.OfferType = offerType;
          }
          else if (num1 == 3)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // The object's existing list is kept in a second variable so the code can later tell
            // whether a new list was created. If OfferContents already has items, new tables are
            // appended to it in place rather than replacing it.
            List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> lootDropTableList1 = obj.OfferContents;
            List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> lootDropTableList2 = lootDropTableList1;
            if (lootDropTableList1 == null)
              lootDropTableList1 = new List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
            // The current field number is saved so that TryReadFieldHeader below keeps consuming
            // entries only while the next header is also field 3. Any other field ends this inner
            // loop and is left for the outer loop.
            int fieldNumber = source.FieldNumber;
            do
            {
              List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> local = lootDropTableList1;
              // Each LootDropTable is its own length-delimited sub-message. StartSubItem limits
              // reading to that message, and EndSubItem moves past it. Passing null to Read makes
              // every entry a newly created LootDropTable.
              SubItemToken token = ProtoReader.StartSubItem(source);
              global::PELVAVIO.Shared.vLatest.Generic.LootDropTable keyPairAssetAmount = Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropTable) null, source);
              ProtoReader.EndSubItem(token, source);
              local.Add(keyPairAssetAmount);
            }
            while (source.TryReadFieldHeader(fieldNumber));
            // The property is reassigned only when a new list was created here. Worked example:
            // OfferContents null and three consecutive field-3 entries gives a new list of 3,
            // which is assigned. An existing list of 2 gives 5 items in that same list and no
            // assignment. If field 3 appears again after other fields, that later pass finds the
            // list already set and appends to it.
            List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> lootDropTableList3 = (object) lootDropTableList2 == (object) lootDropTableList1 ? null : lootDropTableList1;
            if (lootDropTableList3 != null)
              obj.OfferContents = lootDropTableList3;
          }
          else if (num1 == 4)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // BuyRequirements follows the same append-or-create pattern as OfferContents, for
            // repeated field 4. Each Requirement is read as a sub-message into a new instance.
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> requirementList1 = obj.BuyRequirements;
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> requirementList2 = requirementList1;
            if (requirementList1 == null)
              requirementList1 = new List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>();
            int fieldNumber = source.FieldNumber;
            do
            {
              List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> local = requirementList1;
              SubItemToken token = ProtoReader.StartSubItem(source);
              global::PELVAVIO.Shared.vLatest.Generic.Requirement ingredient = Read((global::PELVAVIO.Shared.vLatest.Generic.Requirement) null, source);
              ProtoReader.EndSubItem(token, source);
              local.Add(ingredient);
            }
            while (source.TryReadFieldHeader(fieldNumber));
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> requirementList3 = (object) requirementList2 == (object) requirementList1 ? null : requirementList1;
            if (requirementList3 != null)
              obj.BuyRequirements = requirementList3;
          }
          else if (num1 == 5)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // ShowRequirements is field 5. It is filled into its own list, independent of
            // BuyRequirements, even though both hold Requirement messages read through the same
            // Read overload.
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> requirementList1 = obj.ShowRequirements;
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> requirementList2 = requirementList1;
            if (requirementList1 == null)
              requirementList1 = new List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>();
            int fieldNumber = source.FieldNumber;
            do
            {
              List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> local = requirementList1;
              SubItemToken token = ProtoReader.StartSubItem(source);
              global::PELVAVIO.Shared.vLatest.Generic.Requirement ingredient = Read((global::PELVAVIO.Shared.vLatest.Generic.Requirement) null, source);
              ProtoReader.EndSubItem(token, source);
              local.Add(ingredient);
            }
            while (source.TryReadFieldHeader(fieldNumber));
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> requirementList3 = (object) requirementList2 == (object) requirementList1 ? null : requirementList1;
            if (requirementList3 != null)
              obj.ShowRequirements = requirementList3;
          }
          else if (num1 == 6)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // SortPriority is stored exactly as read. No range check or default is applied here,
            // and the field is left untouched when it is absent.
            int num2 = source.ReadInt32();
            obj.SortPriority = num2;
          }
          else if (num1 == 7)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // SlotId is copied straight from field 7 with no validation.
            int num2 = source.ReadInt32();
            obj.SlotId = num2;
          }
          else if (num1 == 8)
          {
            int num2;
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // Wire contract for RelativeLevelType: 0 ExactLevel, 1 RelativeToPlayer, 2 RelativeToProgression, 3
            // RelativeToTeamPower. Any other value throws.
            switch (num2 = source.ReadInt32())
            {
              case 0:
                relativeLevelType = global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.ExactLevel;
                break;
              case 1:
                relativeLevelType = global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToPlayer;
                break;
              case 2:
                relativeLevelType = global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToProgression;
                break;
              case 3:
                relativeLevelType = global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToTeamPower;
                break;
              default:
                source.ThrowEnumException(typeof (global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType), num2);
                break;
            }
            // LevelType is set only when field 8 is present and holds one of the four accepted
            // values.
            obj.LevelType = relativeLevelType;
          }
          else if (num1 == 9)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            int num2 = source.ReadInt32();
            // Level (field 9) is stored independently of LevelType (field 8). The reader does not
            // require them to arrive together or in either order.
            obj.Level = num2;
          }
          else if (num1 == 10)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            string str = source.ReadString();
            // Category, AssetId, LocaId, AttentionMarker, OriginalOffer, ButtonLocaId and
            // CommentLocaId (fields 10 to 14, 18 and 20) all follow the NameId rule: they are set
            // only when the string read is non-null.
            if (str != null)
              obj.Category = str;
          }
          else if (num1 == 11)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            string str = source.ReadString();
            if (str != null)
              obj.AssetId = str;
          }
          else if (num1 == 12)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            string str = source.ReadString();
            if (str != null)
              obj.LocaId = str;
          }
          else if (num1 == 13)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            string str = source.ReadString();
            if (str != null)
              obj.AttentionMarker = str;
          }
          else if (num1 == 14)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            string str = source.ReadString();
            if (str != null)
              obj.OriginalOffer = str;
          }
          else if (num1 == 15)
          {
            int num2;
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // Wire contract for TimingType: 0 None, 1 UniqueOffer, 2 FixedStartTimeStampWithDuration, 3 RegularCooldownWithDuration. Any
            // other value throws.
            switch (num2 = source.ReadInt32())
            {
              case 0:
                timingType = global::PELVAVIO.Shared.vLatest.Generic.TimingType.None;
                break;
              case 1:
                timingType = global::PELVAVIO.Shared.vLatest.Generic.TimingType.UniqueOffer;
                break;
              case 2:
                timingType = global::PELVAVIO.Shared.vLatest.Generic.TimingType.FixedStartTimeStampWithDuration;
                break;
              case 3:
                timingType = global::PELVAVIO.Shared.vLatest.Generic.TimingType.RegularCooldownWithDuration;
                break;
              default:
                source.ThrowEnumException(typeof (global::PELVAVIO.Shared.vLatest.Generic.TimingType), num2);
                break;
            }
            // TimingType is assigned after the switch has accepted the value. Wire 0 maps
            // explicitly to None, so a sent 0 overwrites any earlier value on an existing object.
            obj.TimingType = timingType;
          }
          else if (num1 == 16)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            int num2 = source.ReadInt32();
            // Cooldown (field 16) and Duration (field 17) are plain integers copied as read. No
            // unit conversion or relation between them is enforced in this method.
            obj.Cooldown = num2;
          }
          else if (num1 == 17)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            int num2 = source.ReadInt32();
            obj.Duration = num2;
          }
          else if (num1 == 18)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            string str = source.ReadString();
            if (str != null)
              obj.ButtonLocaId = str;
          }
          else if (num1 == 19)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            bool flag = source.ReadBoolean();
            // ShowPossession is read as a protobuf boolean and overwrites the property each time
            // field 19 appears.
            obj.ShowPossession = flag;
          }
          else if (num1 == 20)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            string str = source.ReadString();
            if (str != null)
              obj.CommentLocaId = str;
          }
          else if (num1 == 21)
          {
            int num2;
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // Wire contract for EquipmentSource: 0 Loot, then 1 to 12 for the other kinds in
            // the order shown. Any other value throws.
            switch (num2 = source.ReadInt32())
            {
              case 0:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot;
                break;
              case 1:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Gacha;
                break;
              case 2:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.PremiumGacha;
                break;
              case 3:
                // NoValue is wire 3, not 0. When field 21 is absent, this method leaves
                // EquipmentSourceType as the object already holds it. A sent 0 decodes to Loot.
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue;
                break;
              case 4:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BoostedCombatLoot;
                break;
              case 5:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyGold;
                break;
              case 6:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyXp;
                break;
              case 7:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BufferMessage;
                break;
              case 8:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Dataconfig;
                break;
              case 9:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.FallbackPlayer;
                break;
              case 10:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.newHatchable;
                break;
              case 11:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Reward;
                break;
              case 12:
                equipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Town;
                break;
              default:
                source.ThrowEnumException(typeof (global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource), num2);
                break;
            }
            obj.EquipmentSourceType = equipmentSource;
          }
          else if (num1 == 22)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            int num2 = source.ReadInt32();
            // PerPeriodAmount is taken from field 22 as a plain integer.
            obj.PerPeriodAmount = num2;
          }
          else if (num1 == 23)
          {
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            float single = source.ReadSingle();
            // Discount is read with ReadSingle and stored as a float, with no clamping to any
            // range.
            obj.Discount = single;
          }
          else
          {
            // An unrecognised field number still triggers lazy creation, so a message made only of
            // unknown fields yields a default instance rather than null.
            if (obj == null)
            {
              object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
              ProtoReader.NoteObject(obj1, source);
              obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
            }
            // SkipField consumes the unknown field's payload according to its wire type, so the
            // next ReadFieldHeader starts at a real header. Data that the running code does not
            // know about is tolerated.
            source.SkipField();
          }
        }
        // This runs when the loop read no fields at all and the caller passed null. An empty
        // message therefore decodes to a fresh, registered OfferBalancingData with every property
        // left at its initial value.
        if (obj == null)
        {
          object obj1 = (object) new global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData();
          ProtoReader.NoteObject(obj1, source);
          obj = (global::PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData) obj1;
        }
        return obj;
      }

      /// <summary>
      /// Serializes a PerkBalancingData to dest as fields 1 to 6. Null strings and null collections
      /// are omitted. PerkType is written as its fixed wire number, and the ItemMultiplier value is
      /// omitted. Dictionary entries and requirements are each written as a separate
      /// length-delimited sub-message under a repeated field. The caller supplies a non-null obj,
      /// because the first step dereferences it.
      /// </summary>
      private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData obj, ProtoWriter dest)
      {
        // Only the exact PerkBalancingData type is accepted. A derived instance is reported
        // through ThrowUnexpectedSubtype before anything is written, because this writer knows
        // only the base type's fields.
        if (((object) obj).GetType() != typeof (global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData))
          TypeModel.ThrowUnexpectedSubtype(typeof (global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData), ((object) obj).GetType());
        string nameId = obj.NameId;
        // Field 1 is written only when NameId is non-null. Paired with the reader's null check, a
        // missing name stays missing after a round trip.
        if (nameId != null)
        {
          ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
          ProtoWriter.WriteString(nameId, dest);
        }
        global::PELVAVIO.Shared.vLatest.Generic.PerkType perkType = obj.PerkType;
        // Each PerkType value is written as field 2 with its own wire number. Worked example:
        // DamageBoost writes header 2 as a varint, then the value 2. LootSource writes 23.
        switch (perkType)
        {
          // ItemMultiplier writes no field 2. A reader that finds no field 2 keeps its default PerkType,
          // so this relies on ItemMultiplier being that default and on wire value 0.
          case global::PELVAVIO.Shared.vLatest.Generic.PerkType.ItemMultiplier:
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.ScoutBoost:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(1, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.DamageBoost:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(2, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.HealthBoost:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(3, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.IncreaseChance:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(4, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.PowerUp:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(5, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.FlockerXpBonus:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(6, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.RegionCombatBonus:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(7, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.ShinyBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(8, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.SoftCurrencyBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(9, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.CrystalFlockerBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(10, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.GachaTicketBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(11, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.EnergyBerryBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(12, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.HardCurrencyBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(13, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.SocialGachaVoucherBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(14, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.PremiumGachaVoucherBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(15, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.PvPTicketsBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(16, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.EvoMaterialsBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(17, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.DungeonKeysBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(18, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.ShinyFlockerBoostCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(19, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.VisualOnly:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(20, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.PlayerRankPerk:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(21, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.SpecialCombat:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(22, dest);
            break;
          
		  case global::PELVAVIO.Shared.vLatest.Generic.PerkType.LootSource:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(23, dest);
            break;
          
		  // A PerkType value with no mapping still gets its field header written first, and is
		  // then reported through ThrowEnumException together with the writer.
		  default:
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.ThrowEnumException(dest, (object) perkType);
            break;
        }
        // Each dictionary entry becomes a separate occurrence of field 3, written in the
        // dictionary's enumeration order. An empty dictionary writes nothing, exactly like a null
        // one.
        Dictionary<string, string> perkParameters = obj.PerkParameters;
        if (perkParameters != null)
        {
          foreach (KeyValuePair<string, string> keyValuePair in perkParameters)
          {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            // No instance is passed to StartSubItem for the key/value pair, which is a value type.
            // The sub-item token only frames the entry's length-delimited payload.
            SubItemToken token = ProtoWriter.StartSubItem((object) null, dest);
            Serialization.Write(keyValuePair, dest);
            ProtoWriter.EndSubItem(token, dest);
          }
        }
        // UnlockRequirements is written as repeated field 4, one sub-message per Requirement, in
        // list order.
        List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> unlockRequirements = obj.UnlockRequirements;
        if (unlockRequirements != null)
        {
          foreach (global::PELVAVIO.Shared.vLatest.Generic.Requirement ingredient in unlockRequirements)
          {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            // Unlike the dictionary entries, each Requirement instance is passed to StartSubItem,
            // which lets the writer associate the nested message with that object.
            SubItemToken token = ProtoWriter.StartSubItem((object) ingredient, dest);
            Serialization.Write(ingredient, dest);
            ProtoWriter.EndSubItem(token, dest);
          }
        }
        string localId = obj.LocaId;
        // LocaId goes out as field 5 only when it is non-null.
        if (localId != null)
        {
          ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
          ProtoWriter.WriteString(localId, dest);
        }
        string assetId = obj.AssetId;
        // AssetId is the last field, so a null value simply ends the method early. Any field
        // appended after it must be placed before this return, or it would be skipped whenever
        // AssetId is null.
        if (assetId == null)
          return;
        ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
        ProtoWriter.WriteString(assetId, dest);
      }
  }
}
