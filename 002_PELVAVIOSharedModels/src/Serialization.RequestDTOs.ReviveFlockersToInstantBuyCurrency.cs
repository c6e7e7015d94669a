/*
 * Serializes shop, flocker and collection request messages to and from the protocol buffers wire
 * format through protobuf-net's ProtoWriter and ProtoReader, as part of a TypeModel partial class.
 * Each Write overload first checks that the object has exactly the declared type, then emits its
 * fields in ascending field-number order, skipping any field that holds its default value. Each
 * Read overload loops over field headers until the reader reports none left. It creates the target
 * object only when a field arrives or the message ends, and skips unknown fields so that newer
 * senders stay readable. Repeated fields are appended to any list already on the object, and the
 * reader accepts numeric lists in packed and unpacked form.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
            /// <summary>
            /// Reads a message that has no known fields: every field present is skipped, and the
            /// result is the passed instance or a new empty object.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                // ReadFieldHeader returns 0 at the end of the message or sub-item, so the loop
                // runs once per field on the wire.
                while ((num = source.ReadFieldHeader()) > 0) switch (num) {
                default:
                    // The object is created lazily and registered with the reader through
                    // NoteObject on the first field seen, so a caller-supplied instance is merged
                    // into rather than replaced.
                    if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                    // Skipping unknown fields keeps the reader in step with the stream when a
                    // sender adds fields that this side does not map.
                    source.SkipField();
                    break;
                }
                // An empty message yields no header at all, so this fallback still returns a fresh
                // object rather than null.
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// Writes field 1 as a varint sold id and field 2 as one varint entry per selected id;
            /// the list is written unpacked, with a header before every element.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO sell_flocker_request, global::ProtoBuf.ProtoWriter dest)
            {
                // ThrowUnexpectedSubtype rejects derived types, since this writer only knows the
                // fields of the exact DTO and would silently drop subclass data.
                if (sell_flocker_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO), sell_flocker_request.GetType());
                // A zero id is not written; the reader then leaves SoldFlockerId at whatever the
                // target object already holds.
                if(sell_flocker_request.SoldFlockerId != default)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(sell_flocker_request.SoldFlockerId, dest);
                }
                // A null list writes nothing, and so does an empty list, so both read back the
                // same way: the property is left as the constructor or the passed instance had it.
                if(sell_flocker_request.SelectedFlockerIds is not null)
                {
                    var list = sell_flocker_request.SelectedFlockerIds;
                    // For ids [4, 9] this emits header(2), 4, header(2), 9, which is four separate
                    // items on the wire.
                    foreach(var item in list)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                        global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
                    }
                }
            }
            /// <summary>
            /// Reads field 1 into SoldFlockerId and appends field 2 values to SelectedFlockerIds;
            /// field 2 may arrive in several runs, and each run is appended to the same list.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                while((num = source.ReadFieldHeader()) > 0) switch(num) {
                    case 1:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        // A repeated field 1 simply overwrites the previous value, so the last
                        // occurrence wins.
                        instance.SoldFlockerId = source.ReadInt32();
                        break;
                    case 2:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            // The original reference is kept so that afterwards the code can tell
                            // whether a new list was created or an existing one was filled in
                            // place.
                            var list = instance.SelectedFlockerIds;
                            var selectedFlockerIds_0 = list;
                            list ??= new();
                            // Varint wire type means unpacked entries; the String wire type means
                            // a packed, length-prefixed block of varints, which other protobuf
                            // writers may produce for repeated ints.
                            if (source.WireType != global::ProtoBuf.WireType.String) {
                                int fieldNumber = source.FieldNumber;
                                do {
                                    // The do-while reads the value whose header has already been
                                    // consumed, then TryReadFieldHeader takes the next header only
                                    // if it has the same field number, so consecutive entries are
                                    // read in one pass.
                                    list.Add(source.ReadInt32());
                                } while (source.TryReadFieldHeader(fieldNumber));
                            } else {
                                // StartSubItem bounds reading to the packed block's length, and
                                // HasSubValue keeps returning true until those bytes are used up.
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
                                    list.Add(source.ReadInt32());
                                }
                                // EndSubItem must follow the sub-item read so the reader returns
                                // to the outer message at the right position.
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }
                            // When the list already existed it was filled in place and needs no
                            // setter call; only a newly created list is assigned. Example:
                            // existing [3] plus incoming 5, 7 gives [3, 5, 7] in the same object,
                            // while a null property receives a new list [5, 7].
                            selectedFlockerIds_0 = (list == selectedFlockerIds_0) ? null : list;
                            if (selectedFlockerIds_0 is not null) instance.SelectedFlockerIds = selectedFlockerIds_0;
                        }
                        break;
                    default:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.SkipField();
                        break;
                }
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// Writes FlockerList as unpacked varints under field 1, one header per element; a null
            /// or empty list writes nothing.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO set_selected_flocker_team_request, global::ProtoBuf.ProtoWriter dest)
            {
                if (set_selected_flocker_team_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO), set_selected_flocker_team_request.GetType());
                if(set_selected_flocker_team_request.FlockerList is not null)
                {
                    var list = set_selected_flocker_team_request.FlockerList;
                    foreach(var item in list)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                        global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
                    }
                }
            }
            /// <summary>
            /// Reads field 1 into FlockerList, appending to any existing list and accepting packed
            /// and unpacked encodings, by the same scheme as SelectedFlockerIds above.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                while((num = source.ReadFieldHeader()) > 0) switch(num) {
                    case 1:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var list = instance.FlockerList;
                            var flockerList_0 = list;
                            // The ??= creates a list only when the property is null; flockerList_0
                            // still holds the original reference for the check below.
                            list ??= new();
                            if (source.WireType != global::ProtoBuf.WireType.String) {
                                int fieldNumber = source.FieldNumber;
                                do {
                                    list.Add(source.ReadInt32());
                                } while (source.TryReadFieldHeader(fieldNumber));
                            } else {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
                                    list.Add(source.ReadInt32());
                                }
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }
                            // Assigning only a new list avoids a setter call when values were
                            // appended in place to the caller's list.
                            flockerList_0 = (list == flockerList_0) ? null : list;
                            if (flockerList_0 is not null) instance.FlockerList = flockerList_0;
                        }
                        break;
                    default:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.SkipField();
                        break;
                }
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// Writes FlockerUniqueId as field 1 and BranchIndex as field 2, both as varints, each
            /// omitted when zero.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO start_evolve_flocker_quest_request, global::ProtoBuf.ProtoWriter dest)
            {
                if (start_evolve_flocker_quest_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO), start_evolve_flocker_quest_request.GetType());
                if(start_evolve_flocker_quest_request.FlockerUniqueId != default)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(start_evolve_flocker_quest_request.FlockerUniqueId, dest);
                }
                // A BranchIndex of 0 is never sent, so the reader sees 0 only because the target
                // object already held it; for example a new object reads back 0 while a reused one
                // keeps its old index.
                if(start_evolve_flocker_quest_request.BranchIndex != default)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(start_evolve_flocker_quest_request.BranchIndex, dest);
                }
            }
            /// <summary>
            /// Reads fields 1 and 2 as Int32 into FlockerUniqueId and BranchIndex; other field
            /// numbers are skipped.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                while((num = source.ReadFieldHeader()) > 0) switch(num) {
                    case 1:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        instance.FlockerUniqueId = source.ReadInt32();
                        break;
                    case 2:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        // ReadInt32 on a varint decodes negative values correctly because the
                        // writer used WriteInt32 with the same encoding.
                        instance.BranchIndex = source.ReadInt32();
                        break;
                    default:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.SkipField();
                        break;
                }
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// Writes NpcItemData as a length-delimited sub-message in field 1; nothing is written
            /// when it is null.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO talk_with_npc_flocker_request, global::ProtoBuf.ProtoWriter dest)
            {
                if (talk_with_npc_flocker_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO), talk_with_npc_flocker_request.GetType());
                if(talk_with_npc_flocker_request.NpcItemData is not null)
                {
                    global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject value = talk_with_npc_flocker_request.NpcItemData;
                    // The String wire type marks field 1 as length-prefixed, which is how protobuf
                    // carries nested messages.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem reserves the length prefix, the nested Write fills the body,
                    // and EndSubItem patches in the final length, so these three calls must stay
                    // in this order.
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    // This call resolves to the BasicItemSharedDataObject overload of Write in
                    // this class, not to the current method.
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            /// <summary>
            /// Reads field 1 as a nested BasicItemSharedDataObject, passing the existing value so
            /// it can be merged into.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                while((num = source.ReadFieldHeader()) > 0) switch(num) {
                    case 1:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        // The current NpcItemData, possibly null, is handed to the nested reader
                        // so repeated field 1 occurrences merge into one object.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject value = instance.NpcItemData;
                        var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The nested Read overload runs inside the bounds set by StartSubItem, so
                        // its header loop ends at the sub-message end, not the outer message end.
                        var tmp = Read(value, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        // The property is replaced only by a non-null result, so an existing value
                        // is never cleared here.
                        if (tmp is not null) instance.NpcItemData = tmp;
                        break;
                    default:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.SkipField();
                        break;
                }
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// Writes VoucherIds as repeated strings in field 1, VoucherReferencePrices as repeated
            /// 32-bit floats in field 2, and Provider as a string in field 3; null members are left
            /// out.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO buy_external_offer_from_shop_request, global::ProtoBuf.ProtoWriter dest)
            {
                if (buy_external_offer_from_shop_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO), buy_external_offer_from_shop_request.GetType());
                // Each voucher id gets its own header, since strings are length-delimited and
                // cannot be packed.
                if(buy_external_offer_from_shop_request.VoucherIds is not null)
                {
                    var list = buy_external_offer_from_shop_request.VoucherIds;
                    foreach(var item in list)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                        global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                    }
                }
                if(buy_external_offer_from_shop_request.VoucherReferencePrices is not null)
                {
                    var list = buy_external_offer_from_shop_request.VoucherReferencePrices;
                    foreach(var item in list)
                    {
                        // Fixed32 with WriteSingle takes 4 bytes per price whatever its value, so
                        // two prices cost two headers plus 8 bytes.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
                        global::ProtoBuf.ProtoWriter.WriteSingle(item, dest);
                    }
                }
                // A null Provider is omitted, while an empty string is still written as a
                // zero-length field.
                if(buy_external_offer_from_shop_request.Provider is not null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(buy_external_offer_from_shop_request.Provider, dest);
                }
            }
            /// <summary>
            /// Reads voucher ids, reference prices and the provider; both lists are appended to
            /// when already present on the object.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                while((num = source.ReadFieldHeader()) > 0) switch(num) {
                    case 1:
                        // These locals are declared ahead of the null check but assigned only
                        // after the instance exists, because the list is taken from
                        // instance.VoucherIds.
                        System.Collections.Generic.List<string> list;
                        int fieldNumber;
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        list = instance.VoucherIds;
                        var voucherIds_0 = list;
                        // Only the unpacked path exists for field 1, since repeated strings are
                        // always sent one per header.
                        list ??= new();
                        fieldNumber = source.FieldNumber;
                        // Consecutive field 1 entries are consumed in one pass; an entry that
                        // appears later, after another field, re-enters this case and is appended
                        // to the same list.
                        do {
                            list.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(fieldNumber));
                        // As for the other lists, only a newly created list is stored back; an
                        // existing one was filled in place.
                        voucherIds_0 = (list == voucherIds_0) ? null : list;
                        if (voucherIds_0 is not null) instance.VoucherIds = voucherIds_0;
                        break;
                    case 2:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var prices = instance.VoucherReferencePrices;
                            var voucherReferencePrices_0 = prices;
                            prices ??= new();
                            // Prices arrive either as separate Fixed32 items or as one packed
                            // block whose length is a multiple of 4 bytes.
                            if (source.WireType != global::ProtoBuf.WireType.String) {
                                int pricesFieldNumber = source.FieldNumber;
                                do {
                                    prices.Add(source.ReadSingle());
                                } while (source.TryReadFieldHeader(pricesFieldNumber));
                            } else {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                // HasSubValue is given Fixed32 so each packed element is read as 4
                                // bytes; for a block of 12 bytes this adds three prices.
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed32, source)) {
                                    prices.Add(source.ReadSingle());
                                }
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }
                            voucherReferencePrices_0 = (prices == voucherReferencePrices_0) ? null : prices;
                            if (voucherReferencePrices_0 is not null) instance.VoucherReferencePrices = voucherReferencePrices_0;
                        }
                        break;
                    case 3:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        // ReadString is checked for null before assignment, so an existing
                        // Provider is overwritten only by a read value.
                        var provider = source.ReadString();
                        if (provider is not null) instance.Provider = provider;
                        break;
                    default:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.SkipField();
                        break;
                }
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// Writes OfferName as string field 1; a null name produces an empty message.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO buy_shop_offer_request, global::ProtoBuf.ProtoWriter dest)
            {
                if (buy_shop_offer_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO), buy_shop_offer_request.GetType());
                if(buy_shop_offer_request.OfferName is not null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(buy_shop_offer_request.OfferName, dest);
                }
            }
            /// <summary>
            /// Reads field 1 into OfferName and skips any other field.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                while((num = source.ReadFieldHeader()) > 0) switch(num) {
                    case 1:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        var offerName = source.ReadString();
                        // When field 1 appears more than once, the last string read is kept.
                        if (offerName is not null) instance.OfferName = offerName;
                        break;
                    default:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.SkipField();
                        break;
                }
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// Writes ShopName as string field 1 and SlotId as varint field 2; a null name or a
            /// slot id of 0 is omitted.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO buy_shop_offer_specific_slot_request, global::ProtoBuf.ProtoWriter dest)
            {
                if (buy_shop_offer_specific_slot_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO), buy_shop_offer_specific_slot_request.GetType());
                if(buy_shop_offer_specific_slot_request.ShopName is not null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(buy_shop_offer_specific_slot_request.ShopName, dest);
                }
                // Slot 0 is indistinguishable on the wire from an absent slot, so a receiver sees
                // 0 only through the object's existing value.
                if(buy_shop_offer_specific_slot_request.SlotId != default)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(buy_shop_offer_specific_slot_request.SlotId, dest);
                }
            }
            /// <summary>
            /// Reads ShopName from field 1 and SlotId from field 2, skipping other fields.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                while((num = source.ReadFieldHeader()) > 0) switch(num) {
                    case 1:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        var shopName = source.ReadString();
                        if (shopName is not null) instance.ShopName = shopName;
                        break;
                    case 2:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        // SlotId is overwritten each time field 2 appears; without it the object
                        // keeps its prior value.
                        instance.SlotId = source.ReadInt32();
                        break;
                    default:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.SkipField();
                        break;
                }
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// Writes NameId as string field 1 and IsFlocker as a varint boolean in field 2.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO claim_collection_reward_request, global::ProtoBuf.ProtoWriter dest)
            {
                if (claim_collection_reward_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO), claim_collection_reward_request.GetType());
                if(claim_collection_reward_request.NameId is not null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(claim_collection_reward_request.NameId, dest);
                }
                // Only true is written, as the varint 1; false is the default and produces no
                // bytes for field 2.
                if(claim_collection_reward_request.IsFlocker != default)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteBoolean(claim_collection_reward_request.IsFlocker, dest);
                }
            }
            /// <summary>
            /// Reads NameId and IsFlocker; an absent field 2 leaves IsFlocker as the target object
            /// had it, which is false on a new object.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                while((num = source.ReadFieldHeader()) > 0) switch(num) {
                    case 1:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        var nameId = source.ReadString();
                        if (nameId is not null) instance.NameId = nameId;
                        break;
                    case 2:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        // ReadBoolean decodes the varint written by WriteBoolean, so a value of 1
                        // reads back as true.
                        instance.IsFlocker = source.ReadBoolean();
                        break;
                    default:
                        if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.SkipField();
                        break;
                }
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// The message has no fields, so only the exact-type check runs and nothing is written
            /// to the stream.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO increase_inventory_limit_request, global::ProtoBuf.ProtoWriter dest)
            {
                if (increase_inventory_limit_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO), increase_inventory_limit_request.GetType());
            }
            /// <summary>
            /// Every incoming field is skipped, so the result carries no data beyond the object's
            /// own state.
            /// </summary>
            private static global::PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO instance, global::ProtoBuf.ProtoReader source)
            {
                int num;
                while ((num = source.ReadFieldHeader()) > 0) switch (num) {
                default:
                    if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    break;
                }
                // A zero-length message reaches here with no object created, and this line makes
                // sure one is still returned.
                if (instance is null) { instance = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                return instance;
            }
            /// <summary>
            /// Writes CurrencyType as string field 1 and CurrencyAmount as varint field 2, omitting
            /// a null type or a zero amount.
            /// </summary>
            private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO instant_buy_currency_request, global::ProtoBuf.ProtoWriter dest)
            {
                if (instant_buy_currency_request.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO), instant_buy_currency_request.GetType());
                if(instant_buy_currency_request.CurrencyType is not null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(instant_buy_currency_request.CurrencyType, dest);
                }
                // A zero amount writes no field 2, while a negative amount is written by
                // WriteInt32 as a full-length varint.
                if(instant_buy_currency_request.CurrencyAmount != default)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(instant_buy_currency_request.CurrencyAmount, dest);
                }
            }
    }
}
