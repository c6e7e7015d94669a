/*
 * Converts three message types to and from the protobuf wire format by hand, using protobuf-net's
 * ProtoReader and ProtoWriter: a quest task's progress is read here, a set of localized texts is
 * written and read, and a shop-offer purchase result is written and read. Each Read loops over
 * field headers until the current message ends and dispatches on the field number. It creates the
 * target object lazily on the first header it sees, or at the end, so even an empty message yields
 * an instance. Nested messages are bracketed by StartSubItem and EndSubItem and handed to other
 * Read and Write overloads of this class. Enum values pass through explicit number tables on both
 * sides, and any number or value outside a table throws rather than being kept.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace PELVAVIO.Shared.Models {
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Merges fields 1 to 7 into a, or into a new instance when a is null, and returns it. A
        /// field that appears more than once keeps its last value, other field numbers are skipped,
        /// and the result is the same object as a whenever a is non-null.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject a, ProtoReader b) {
            // f and g hold a decoded enum before it is stored on a; because an unknown number
            // throws, only values from the tables below ever reach TaskType and Difficulty.
            PELVAVIO.Shared.vLatest.BalancingData.TargetType f = default(PELVAVIO.Shared.vLatest.BalancingData.TargetType);
            PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty g = default(PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty);
            // num is the current field number; num2 is reused as the raw integer for every int and
            // enum field.
            int num;
            // ReadFieldHeader returns zero at the end of the current message or sub-item, which
            // ends the loop; every branch ends in continue, so exactly one handler consumes each
            // field's payload.
            while ((num = b.ReadFieldHeader()) > 0) {
                int num2;
                if (num == 1) {
                    // The object is created inside each branch rather than before the loop, so it
                    // appears only once there is a field to read. NoteObject registers the new
                    // instance with the reader before any field is stored on it.
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    string text = b.ReadString();
                    // A null string leaves the previous NameID in place instead of clearing it.
                    if (text != null) {
                        a.NameID = text;
                    }
                    continue;
                }
                if (num == 2) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    // Amounts are stored exactly as read with no range check, so zero or negative
                    // values pass through unchanged.
                    num2 = b.ReadInt32();
                    a.CurrentAmount = num2;
                    continue;
                }
                if (num == 3) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    num2 = b.ReadInt32();
                    a.LastDisplayedAmount = num2;
                    continue;
                }
                if (num == 4) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    num2 = b.ReadInt32();
                    // TargetAmount is stored on its own; nothing here checks that CurrentAmount or
                    // LastDisplayedAmount stays at or below it.
                    a.TargetAmount = num2;
                    continue;
                }
                if (num == 5) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    // The wire number maps to TargetType through this fixed table, running from 0
                    // for None to 49 for ObtainedFlocker. Renumbering or reordering entries
                    // changes what existing stored and in-flight data decodes to, so new members
                    // belong after 49 with their own number.
                    num2 = b.ReadInt32();
                    if (num2 == 0) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.None;
                    } else if (num2 == 1) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.Defeat;
                    } else if (num2 == 2) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.Collect;
                    } else if (num2 == 3) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.Mission;
                    } else if (num2 == 4) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.EnterUiState;
                    } else if (num2 == 5) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectType;
                    } else if (num2 == 6) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelUp;
                    } else if (num2 == 7) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelReached;
                    } else if (num2 == 8) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerLevelUp;
                    } else if (num2 == 9) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerLevelReached;
                    } else if (num2 == 10) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerAddXP;
                    } else if (num2 == 11) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerSell;
                    } else if (num2 == 12) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerFuse;
                    } else if (num2 == 13) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerEvolve;
                    } else if (num2 == 14) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.ChangeName;
                    } else if (num2 == 15) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.EditProfilePicture;
                    } else if (num2 == 16) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.UseScout;
                    } else if (num2 == 17) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.OpenChest;
                    } else if (num2 == 18) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FinishQuest;
                    } else if (num2 == 19) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.BuyOffer;
                    } else if (num2 == 20) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.VisitScreen;
                    } else if (num2 == 21) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.CompleteBattle;
                    } else if (num2 == 22) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectQuestItem;
                    } else if (num2 == 23) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.SkippedTask;
                    } else if (num2 == 24) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpc;
                    } else if (num2 == 25) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpcMerchant;
                    } else if (num2 == 26) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpcFriend;
                    } else if (num2 == 27) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeLevelUp;
                    } else if (num2 == 28) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeLevelReached;
                    } else if (num2 == 29) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeAddXP;
                    } else if (num2 == 30) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeFuse;
                    } else if (num2 == 31) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.LoginOnExternalSocialService;
                    } else if (num2 == 32) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.OwnItem;
                    } else if (num2 == 33) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.StartAdventure;
                    } else if (num2 == 34) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.FinishAdventure;
                    } else if (num2 == 35) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.SendGift;
                    } else if (num2 == 36) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.HitEnemy;
                    } else if (num2 == 37) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.CritEnemy;
                    } else if (num2 == 38) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.UseFlockerSkill;
                    } else if (num2 == 39) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.UnlockRegion;
                    } else if (num2 == 40) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.DefeatWithTag;
                    } else if (num2 == 41) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectPig;
                    } else if (num2 == 42) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectFlocker;
                    } else if (num2 == 43) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.HatchGachaFlocker;
                    } else if (num2 == 44) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.ActivateClanPerk;
                    } else if (num2 == 45) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.JoinClan;
                    } else if (num2 == 46) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.CreateClan;
                    } else if (num2 == 47) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.EnterDungeon;
                    } else if (num2 == 48) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.DestroyArenaProp;
                    } else if (num2 == 49) {
                        f = PELVAVIO.Shared.vLatest.BalancingData.TargetType.ObtainedFlocker;
                    } else {
                        // For example the value 50, or any negative value, lands here and throws
                        // before the assignment below, so TaskType keeps whatever it held before.
                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.TargetType), num2);
                    }

                    a.TaskType = f;
                    continue;
                }
                if (num == 6) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    // The Difficulty table is fixed at 0 Any, 1 Normal, 2 Hard and 3
                    // Insane. Any other number throws.
                    num2 = b.ReadInt32();
                    if (num2 == 0) {
                        g = PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty.Any;
                    } else if (num2 == 1) {
                        g = PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty.Normal;
                    } else if (num2 == 2) {
                        g = PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty.Hard;
                    } else if (num2 == 3) {
                        g = PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty.Insane;
                    } else {
                        // A value of 4 or a negative number reaches this branch and throws before
                        // Difficulty is assigned.
                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty), num2);
                    }

                    a.Difficulty = g;
                    continue;
                }
                if (num == 7) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    bool flag = b.ReadBoolean();
                    a.UpdateWasShown = flag;
                    continue;
                }
                // Any field number other than 1 to 7 falls through to here. The object is still
                // created and the payload skipped, so extra fields do not stop the remaining
                // fields being read.
                if (object.Equals((object)a, (object)null)) {
                    PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject();
                    ProtoReader.NoteObject((object)obj, b);
                    a = obj;
                }
                b.SkipField();
            }
            // An empty message never enters the loop, so this step ensures a caller that passes
            // null still gets a fresh, registered instance.
            if (object.Equals((object)a, (object)null)) {
                PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject();
                ProtoReader.NoteObject((object)obj, b);
                a = obj;
            }
            return a;
        }

        /// <summary>
        /// Writes LanguageId as field 1 and each Texts entry as its own field 2 sub-message holding
        /// key and value. Null properties are left out entirely, and an empty dictionary writes
        /// nothing for field 2.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject a, ProtoWriter b) {
            // Only the exact type is accepted; an instance of a derived type throws before any
            // field is written.
            if ((object)((PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject)a).GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject)) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject), ((object)(PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject)a).GetType());
            }
            string languageId = a.LanguageId;
            // A null LanguageId writes no field 1, and the reader then leaves LanguageId as the
            // target object already holds it.
            if (languageId != null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                ProtoWriter.WriteString(languageId, b);
            }
            Dictionary<string, string> texts = a.Texts;
            if (texts != null) {
                Dictionary<string, string> dictionary = texts;
                // Entries go out in the dictionary's enumeration order; the reader adds them back
                // into a dictionary, so that order carries no meaning.
                foreach (KeyValuePair<string, string> item in dictionary) {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                    // StartSubItem and EndSubItem must wrap the inner Write so the pair is
                    // length-prefixed as one field 2 entry; Write(item, b) is the KeyValuePair
                    // overload of this class.
                    SubItemToken token = ProtoWriter.StartSubItem(null, b);
                    Write(item, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }

        /// <summary>
        /// Merges into a, or into a new instance when a is null, and returns it. LanguageId follows
        /// the same last-wins rule as NameID above, where null keeps the old value. Texts entries
        /// are added to any dictionary already present rather than replacing it.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject a, ProtoReader b) {
            int num;
            while ((num = b.ReadFieldHeader()) > 0) {
                if (num == 1) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    string text = b.ReadString();
                    if (text != null) {
                        a.LanguageId = text;
                    }
                    continue;
                }
                // A repeated run of field 2 later in the same message adds to the dictionary
                // filled by the earlier run, because a.Texts is set by then.
                if (num == 2) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    // dictionary2 keeps the original reference so that, after reading, the
                    // identity check can tell whether a new dictionary was created.
                    Dictionary<string, string> dictionary = a.Texts;
                    Dictionary<string, string> dictionary2 = dictionary;
                    if (dictionary == null) {
                        dictionary = new Dictionary<string, string>();
                    }

                    // The field number is saved so TryReadFieldHeader below consumes further
                    // headers only while they repeat field 2; the first different header is left
                    // for the outer loop.
                    int field = b.FieldNumber;
                    do {
                        KeyValuePair<string, string> keyValuePair = default(KeyValuePair<string, string>);
                        KeyValuePair<string, string> keyValuePair2 = keyValuePair;
                        SubItemToken token = ProtoReader.StartSubItem(b);
                        // Each entry starts from a default pair, and the KeyValuePair overload of
                        // Read fills key and value from the bounded sub-message.
                        KeyValuePair<string, string> keyValuePair3 = Read(keyValuePair2, b);
                        ProtoReader.EndSubItem(token, b);
                        ((ICollection<KeyValuePair<string, string>>)dictionary).Add(keyValuePair3);
                    } while (b.TryReadFieldHeader(field));
                    // Example: Texts was null and two entries arrive, so a new dictionary holding
                    // both is assigned. If Texts already held one entry, the two are added to it
                    // in place for three, and no assignment happens.
                    dictionary2 = dictionary2 == dictionary ? null : dictionary;
                    if (dictionary2 != null) {
                        a.Texts = dictionary2;
                    }
                    continue;
                }
                if (object.Equals((object)a, (object)null)) {
                    PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject();
                    ProtoReader.NoteObject((object)obj, b);
                    a = obj;
                }
                b.SkipField();
            }
            // Same guard as in the quest reader: it ensures an empty message still returns a
            // non-null, registered instance.
            if (object.Equals((object)a, (object)null)) {
                PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject();
                ProtoReader.NoteObject((object)obj, b);
                a = obj;
            }
            return a;
        }

        /// <summary>
        /// Writes the six properties as fields 1 to 6, leaving out null references and a zero
        /// Error, so the matching Read below sets only the fields that were present.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject a, ProtoWriter b) {
            // Only the exact type is accepted; a subclass throws before anything is written.
            if ((object)((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject)a).GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject)) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject), ((object)(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject)a).GetType());
            }
            // Fields 1 to 3 and 5 share one pattern: header, StartSubItem with the instance, the
            // overload for that type, then EndSubItem. A null property writes nothing at all, not
            // an empty sub-message.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = a.InventoryChanges;
            if (inventoryChanges != null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                SubItemToken token = ProtoWriter.StartSubItem((object)inventoryChanges, b);
                Write(inventoryChanges, b);
                ProtoWriter.EndSubItem(token, b);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = a.QuestChanges;
            if (questChanges != null) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                SubItemToken token2 = ProtoWriter.StartSubItem((object)questChanges, b);
                Write(questChanges, b);
                ProtoWriter.EndSubItem(token2, b);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = a.SocialChanges;
            if (socialChanges != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                SubItemToken token3 = ProtoWriter.StartSubItem((object)socialChanges, b);
                Write(socialChanges, b);
                ProtoWriter.EndSubItem(token3, b);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError error = a.Error;
            // Error is compared with the literal 0, so an Error whose underlying value is zero is
            // left off the wire, and the reader leaves Error as the target object already holds
            // it.
            if (error != 0) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError buyShopOfferError = error;
                // Table: None 0, BalancingMissing 1, OfferNotShowable 2, OfferNotBuyable 3,
                // InvalidSlot 4. It must stay identical to the one in Read below, or a value will
                // come back as a different member.
                if (buyShopOfferError == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.None) {
                    ProtoWriter.WriteInt32(0, b);
                } else if (buyShopOfferError == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.BalancingMissing) {
                    ProtoWriter.WriteInt32(1, b);
                } else if (buyShopOfferError == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotShowable) {
                    ProtoWriter.WriteInt32(2, b);
                } else if (buyShopOfferError == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotBuyable) {
                    ProtoWriter.WriteInt32(3, b);
                } else if (buyShopOfferError == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.InvalidSlot) {
                    ProtoWriter.WriteInt32(4, b);
                } else {
                    // A value outside the five members throws, so an enum cast from an arbitrary
                    // integer cannot be written.
                    ProtoWriter.ThrowEnumException(b, (object)buyShopOfferError);
                }
            }
            PELVAVIO.Shared.vLatest.Generic.Requirement failedRequirement = a.FailedRequirement;
            if (failedRequirement != null) {
                ProtoWriter.WriteFieldHeader(5, WireType.String, b);
                SubItemToken token4 = ProtoWriter.StartSubItem((object)failedRequirement, b);
                Write(failedRequirement, b);
                ProtoWriter.EndSubItem(token4, b);
            }
            // Each list element becomes its own field 6 sub-message in list order; an empty list
            // writes nothing, the same as a null one.
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> addedPaymentHistoryElement = a.AddedPaymentHistoryElement;
            if (addedPaymentHistoryElement != null) {
                List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> list = addedPaymentHistoryElement;
                foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject item in list) {
                    ProtoWriter.WriteFieldHeader(6, WireType.String, b);
                    SubItemToken token5 = ProtoWriter.StartSubItem((object)item, b);
                    Write(item, b);
                    ProtoWriter.EndSubItem(token5, b);
                }
            }
        }

        /// <summary>
        /// Merges into a, or into a new instance when a is null, and returns it. Nested fields 1,
        /// 2, 3 and 5 start from the nested object already on a, and field 6 appends new elements
        /// to any existing list.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject a, ProtoReader b) {
            // Holds the decoded Error; it is assigned only from the table below, because unknown
            // numbers throw.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError buyShopOfferError = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError);
            int num;
            while ((num = b.ReadFieldHeader()) > 0) {
                if (num == 1) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    // The current InventoryChanges is passed in as the starting value, and the
                    // result is stored only when non-null, so a null result never clears an
                    // existing value.
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject value = a.InventoryChanges;
                    // StartSubItem limits the reader to this field's length, so the nested Read's
                    // header loop stops at the sub-message boundary; EndSubItem then returns to
                    // the outer message.
                    SubItemToken token = ProtoReader.StartSubItem(b);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChangesSharedDataObject = Read(value, b);
                    ProtoReader.EndSubItem(token, b);
                    if (inventoryChangesSharedDataObject != null) {
                        a.InventoryChanges = inventoryChangesSharedDataObject;
                    }
                    continue;
                }
                if (num == 2) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    // Same steps as field 1: start from the existing value, read inside a bounded
                    // sub-item, and store only a non-null result.
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject value2 = a.QuestChanges;
                    SubItemToken token2 = ProtoReader.StartSubItem(b);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChangesSharedDataObject = Read(value2, b);
                    ProtoReader.EndSubItem(token2, b);
                    if (questChangesSharedDataObject != null) {
                        a.QuestChanges = questChangesSharedDataObject;
                    }
                    continue;
                }
                if (num == 3) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    // Same steps again for SocialChanges as field 3.
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject value3 = a.SocialChanges;
                    SubItemToken token3 = ProtoReader.StartSubItem(b);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChangesSharedDataObject = Read(value3, b);
                    ProtoReader.EndSubItem(token3, b);
                    if (socialChangesSharedDataObject != null) {
                        a.SocialChanges = socialChangesSharedDataObject;
                    }
                    continue;
                }
                if (num == 4) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    int num2 = b.ReadInt32();
                    // Mirrors the table in Write above; for example wire value 3 gives
                    // OfferNotBuyable, and 5 throws before Error is assigned.
                    if (num2 == 0) {
                        buyShopOfferError = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.None;
                    } else if (num2 == 1) {
                        buyShopOfferError = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.BalancingMissing;
                    } else if (num2 == 2) {
                        buyShopOfferError = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotShowable;
                    } else if (num2 == 3) {
                        buyShopOfferError = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotBuyable;
                    } else if (num2 == 4) {
                        buyShopOfferError = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.InvalidSlot;
                    } else {
                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError), num2);
                    }

                    a.Error = buyShopOfferError;
                    continue;
                }
                if (num == 5) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    // FailedRequirement follows the same merge-then-store-if-non-null steps as
                    // fields 1 to 3.
                    PELVAVIO.Shared.vLatest.Generic.Requirement value4 = a.FailedRequirement;
                    SubItemToken token4 = ProtoReader.StartSubItem(b);
                    PELVAVIO.Shared.vLatest.Generic.Requirement requirement = Read(value4, b);
                    ProtoReader.EndSubItem(token4, b);
                    if (requirement != null) {
                        a.FailedRequirement = requirement;
                    }
                    continue;
                }
                if (num == 6) {
                    if (object.Equals((object)a, (object)null)) {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject();
                        ProtoReader.NoteObject((object)obj, b);
                        a = obj;
                    }
                    // list2 remembers the original list so the identity test after the loop knows
                    // whether a new list has to be assigned.
                    List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> list = a.AddedPaymentHistoryElement;
                    List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> list2 = list;
                    if (list == null) {
                        list = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject>();
                    }

                    // Consecutive field 6 headers are handled in this one loop; TryReadFieldHeader
                    // stops at the first other field number without consuming it.
                    int field = b.FieldNumber;
                    do {
                        List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> list3 = list;
                        SubItemToken token5 = ProtoReader.StartSubItem(b);
                        // Unlike the single nested fields, each element is read starting from
                        // null, so every entry is a new object and never merges into an existing
                        // element.
                        PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject paymentHistoryElementDataObject = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject)null, b);
                        ProtoReader.EndSubItem(token5, b);
                        list3.Add(paymentHistoryElementDataObject);
                    } while (b.TryReadFieldHeader(field));
                    // Example: AddedPaymentHistoryElement was null and three elements arrive, so a
                    // new three-item list is assigned. If it already held two, the three are
                    // appended in place for five, and no assignment is needed.
                    list2 = list2 == list ? null : list;
                    if (list2 != null) {
                        a.AddedPaymentHistoryElement = list2;
                    }
                    continue;
                }
                // Unknown field numbers are skipped after the object is created, so extra fields
                // do not stop the rest of the message being read.
                if (object.Equals((object)a, (object)null)) {
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject();
                    ProtoReader.NoteObject((object)obj, b);
                    a = obj;
                }
                b.SkipField();
            }
            // a can still be null here only for an empty message. The caller then gets a new,
            // registered instance into which no field was read.
            if (object.Equals((object)a, (object)null)) {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject();
                ProtoReader.NoteObject((object)obj, b);
                a = obj;
            }
            return a;
        }
    }
}
