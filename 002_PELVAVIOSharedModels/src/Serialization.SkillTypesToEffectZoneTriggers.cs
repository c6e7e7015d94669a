/*
 * Maps several game enums to and from the small integer codes that protobuf-net carries on the
 * wire, as members of a TypeModel subclass. Each Write puts out a field-1 varint header, then
 * walks a chain of comparisons and writes the one code paired with the matching member. Each Read
 * takes one Int32 from the reader and walks a mirror chain back to a member. The code held for a
 * member on the writing side and the reading side is the only contract between sender and
 * receiver, so every pair has to stay the same on both sides. The methods share no state and touch
 * only the value and the reader or writer they are given; an unknown value or code ends in the
 * library's enum error.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace PELVAVIO.Shared.Models
{
    /// <summary>
    /// Static Serializer for PELVAVIO Protobuf Models.
    /// </summary>
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Decodes a skill kind from its wire code: 0 is Active, 1 Passive, 2 Special and 3
        /// Environment. The chain tests codes from 0 upward, so a code of 2 fails the tests for 0
        /// and 1 and settles on Special at the third test. Any other number, including a negative
        /// such as -1, fails all four tests and reaches the reader's enum error instead of
        /// producing a member.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.SkillTypes Read(PELVAVIO.Shared.vLatest.BalancingData.SkillTypes value, ProtoReader reader)
        {
            // A placeholder only: every accepted code overwrites it before the return, and an
            // unrecognized code raises the enum error rather than returning this default.
            PELVAVIO.Shared.vLatest.BalancingData.SkillTypes result = default(PELVAVIO.Shared.vLatest.BalancingData.SkillTypes);
            // The single Int32 taken from the reader is the only input the tests below look at.
            int num = reader.ReadInt32();
            // Code 0 is tested first; its match is the outermost else further down, which assigns
            // Active.
            if (num != 0)
            {
                // Code 1 leads to the else that assigns Passive.
                if (num != 1)
                {
                    // Code 2 leads to the else that assigns Special.
                    if (num != 2)
                    {
                        // Code 3 is the last accepted code; anything still unmatched after this
                        // test goes to the error.
                        if (num != 3)
                        {
                            // Reached for every code other than 0 to 3, e.g. 7 or -1; the reader
                            // is handed the enum type and the offending number.
                            reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.SkillTypes), num);
                        }
                        else
                        {
                            // Environment pairs with code 3, so whatever writes this field has to
                            // send 3 for it.
                            result = PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Environment;
                        }
                    }
                    else
                    {
                        // Special pairs with code 2.
                        result = PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Special;
                    }
                }
                else
                {
                    // Passive pairs with code 1.
                    result = PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Passive;
                }
            }
            else
            {
                // Active pairs with code 0, the first value tested.
                result = PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Active;
            }

            // Only one of the four members reaches this return; a bad code has already raised.
            return result;
        }


        /// <summary>
        /// Encodes a requirement kind as a field-1 varint. The codes have gaps: None is 0, HaveItem
        /// through NotHaveItemWithLevel take 2 to 12, HaveExactItemAmount 13, OfflineRequirement
        /// through IsConnectedToSocial 15 to 50, OfferVisible 51, ExecutableRequirements, PayItem
        /// and PayAll 500 to 502, and SetCooldown, MaxPurchase and MaxInvalid 510 to 512. Each test
        /// compares against one member and the first match writes its code, which sits in the
        /// paired else far below the tests. A value that matches none of the 56 tests raises the
        /// writer's enum error.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.RequirementType value, ProtoWriter dest)
        {
            // The tag byte 08 (field 1, wire type 0) goes out before any member is tested, so
            // every encoded value starts with it: None becomes 08 00 and HaveItem 08 02.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // None is tested first and writes 0, the code Read maps back to None; changing either
            // side alone would make a None come back as another member or raise.
            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.None)
            {
                // HaveItem is sent as 2, not 1. Read accepts 2 for HaveItem and rejects 1, so the two must
                // keep this gap.
                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItem)
                {
                    // NotHaveItem writes 3. From here to NotHaveItemWithLevel each test writes one
                    // more than the test before it, so the codes run 3 to 12 without a hole.
                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItem)
                    {
                        // Progression writes 4, on the wire 08 04.
                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.Progression)
                        {
                            // Level writes 5, on the wire 08 05.
                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.Level)
                            {
                                // CooldownFinished writes 6; CooldownActive, three tests later,
                                // writes 9, so the two never share a code.
                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownFinished)
                                {
                                    // IsSpecificWeekday writes 7.
                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.IsSpecificWeekday)
                                    {
                                        // IsNotSpecificWeekday writes 8, one above
                                        // IsSpecificWeekday.
                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.IsNotSpecificWeekday)
                                        {
                                            // CooldownActive writes 9, on the wire 08 09.
                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownActive)
                                            {
                                                // NotHasTimer writes 10, sent as 08 0A.
                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasTimer)
                                                {
                                                    // HaveItemWithLevel writes 11 (08 0B);
                                                    // HaveItemWithExactLevel further down writes 20, a
                                                    // separate code.
                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithLevel)
                                                    {
                                                        // NotHaveItemWithLevel writes 12 (08 0C), the last
                                                        // code of the run before 13 and the unused 14.
                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemWithLevel)
                                                        {
                                                            // HaveExactItemAmount is sent as 13 and OfflineRequirement
                                                            // as 15. No member is written as 14, and Read
                                                            // rejects 14.
                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactItemAmount)
                                                            {
                                                                // OfflineRequirement's 15 starts a second unbroken
                                                                // run that ends with IsConnectedToSocial at 50:
                                                                // within it a member's code is 15 plus the number of
                                                                // tests since OfflineRequirement, e.g.
                                                                // HasRegionIndex, two tests later, is 17.
                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.OfflineRequirement)
                                                                {
                                                                    // HasZoneIndex writes 16, sent as 08 10;
                                                                    // HasRegionIndex follows with 17.
                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasZoneIndex)
                                                                    {
                                                                        // HasRegionIndex writes 17 (08 11).
                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasRegionIndex)
                                                                        {
                                                                            // HaveItemMaximum writes 18.
                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemMaximum)
                                                                            {
                                                                                // NotHaveItemMaximum writes 19, directly after
                                                                                // HaveItemMaximum.
                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemMaximum)
                                                                                {
                                                                                    // HaveItemWithExactLevel writes 20 (08 14), distinct
                                                                                    // from HaveItemWithLevel at 11.
                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithExactLevel)
                                                                                    {
                                                                                        // Generic writes 21 (08 15).
                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.Generic)
                                                                                        {
                                                                                            // HaveFriends writes 22.
                                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveFriends)
                                                                                            {
                                                                                                // IsClanPerkActive writes 23; IsPerkActive further
                                                                                                // down writes 41, so the two stay apart on the wire.
                                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.IsClanPerkActive)
                                                                                                {
                                                                                                    // HaveLeaderSkillParameter writes 24; its negated
                                                                                                    // form follows as 25.
                                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveLeaderSkillParameter)
                                                                                                    {
                                                                                                        // NotHaveLeaderSkillParameter writes 25.
                                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveLeaderSkillParameter)
                                                                                                        {
                                                                                                            // HaveSetFlockerTeam writes 26;
                                                                                                            // HaveExactSetFlockerTeam and NotHaveSetFlockerTeam
                                                                                                            // follow as 27 and 28.
                                                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveSetFlockerTeam)
                                                                                                            {
                                                                                                                // HaveExactSetFlockerTeam writes 27.
                                                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactSetFlockerTeam)
                                                                                                                {
                                                                                                                    // NotHaveSetFlockerTeam writes 28.
                                                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveSetFlockerTeam)
                                                                                                                    {
                                                                                                                        // HasFlockerName writes 29; ContainsFlockerName
                                                                                                                        // follows as 30.
                                                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerName)
                                                                                                                        {
                                                                                                                            // ContainsFlockerName writes 30, sent as 08 1E.
                                                                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.ContainsFlockerName)
                                                                                                                            {
                                                                                                                                // HasMinimumRarity writes 31 (08 1F).
                                                                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasMinimumRarity)
                                                                                                                                {
                                                                                                                                    // HasFlockerColor writes 32, sent as 08 20.
                                                                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerColor)
                                                                                                                                    {
                                                                                                                                        // HasShinyFlocker writes 33.
                                                                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasShinyFlocker)
                                                                                                                                        {
                                                                                                                                            // HasCrystalFlocker writes 34.
                                                                                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasCrystalFlocker)
                                                                                                                                            {
                                                                                                                                                // HasFlockerWithMaxLevel writes 35.
                                                                                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerWithMaxLevel)
                                                                                                                                                {
                                                                                                                                                    // HaveQuest writes 36; NotHaveQuest follows as 37.
                                                                                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveQuest)
                                                                                                                                                    {
                                                                                                                                                        // NotHaveQuest writes 37.
                                                                                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveQuest)
                                                                                                                                                        {
                                                                                                                                                            // CheckTimestamp writes 38.
                                                                                                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.CheckTimestamp)
                                                                                                                                                            {
                                                                                                                                                                // HasEvolvableFlocker writes 39.
                                                                                                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasEvolvableFlocker)
                                                                                                                                                                {
                                                                                                                                                                    // IsBoosterEventWithTagActive writes 40, sent as 08
                                                                                                                                                                    // 28.
                                                                                                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.IsBoosterEventWithTagActive)
                                                                                                                                                                    {
                                                                                                                                                                        // IsPerkActive writes 41.
                                                                                                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.IsPerkActive)
                                                                                                                                                                        {
                                                                                                                                                                            // HasHotspot writes 42; NotHasHotspot follows as 43.
                                                                                                                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasHotspot)
                                                                                                                                                                            {
                                                                                                                                                                                // NotHasHotspot writes 43.
                                                                                                                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasHotspot)
                                                                                                                                                                                {
                                                                                                                                                                                    // AfterLastPurchase writes 44.
                                                                                                                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastPurchase)
                                                                                                                                                                                    {
                                                                                                                                                                                        // AfterLastSpecialOfferTimeout writes 45.
                                                                                                                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastSpecialOfferTimeout)
                                                                                                                                                                                        {
                                                                                                                                                                                            // HasPaymentSeqment writes 46;
                                                                                                                                                                                            // HasPaymentSeqmentOrHigher follows as 47.
                                                                                                                                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqment)
                                                                                                                                                                                            {
                                                                                                                                                                                                // HasPaymentSeqmentOrHigher writes 47.
                                                                                                                                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqmentOrHigher)
                                                                                                                                                                                                {
                                                                                                                                                                                                    // Session writes 48, sent as 08 30.
                                                                                                                                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.Session)
                                                                                                                                                                                                    {
                                                                                                                                                                                                        // HasPlayerAge writes 49.
                                                                                                                                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPlayerAge)
                                                                                                                                                                                                        {
                                                                                                                                                                                                            // IsConnectedToSocial writes 50, the top of the run
                                                                                                                                                                                                            // that began at 15; 50 is below 128, so it still
                                                                                                                                                                                                            // takes a single varint byte.
                                                                                                                                                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.IsConnectedToSocial)
                                                                                                                                                                                                            {
                                                                                                                                                                                                                // ExecutableRequirements jumps to 500. The codes 52 to 499
                                                                                                                                                                                                                // are never written, and Read rejects them; 51 is tested last.
                                                                                                                                                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.ExecutableRequirements)
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    // PayItem writes 501, which goes out as 08 F5 03:
                                                                                                                                                                                                                    // 501 = 3 × 128 + 117, and 117 with the continuation
                                                                                                                                                                                                                    // bit set is F5.
                                                                                                                                                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.PayItem)
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        // PayAll writes 502, sent as 08 F6 03.
                                                                                                                                                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.PayAll)
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            // SetCooldown uses 510, so 503 to 509 stay
                                                                                                                                                                                                                            // unused on both sides. Codes up to 127 take one
                                                                                                                                                                                                                            // varint byte; 500 and above take two. For example,
                                                                                                                                                                                                                            // 50 goes out as 08 32, while 510 goes out as 08 FE
                                                                                                                                                                                                                            // 03 (510 = 3 × 128 + 126).
                                                                                                                                                                                                                            if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.SetCooldown)
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                // OfferVisible (51), MaxPurchase (511) and MaxInvalid
                                                                                                                                                                                                                                // (512) were appended to the enum after the 500 block,
                                                                                                                                                                                                                                // so their tests come last.
                                                                                                                                                                                                                                if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.OfferVisible)
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    // MaxPurchase writes 511 = 3 × 128 + 127, the
                                                                                                                                                                                                                                    // largest code whose second varint byte is 03: 08 FF
                                                                                                                                                                                                                                    // 03.
                                                                                                                                                                                                                                    if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxPurchase)
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        // MaxInvalid writes 512 = 4 × 128 + 0, which goes
                                                                                                                                                                                                                                        // out as 08 80 04. It is the 56th test, so it is
                                                                                                                                                                                                                                        // reached only after 55 failed comparisons.
                                                                                                                                                                                                                                        if (value != PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxInvalid)
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            // Reached for any value matching none of the 56
                                                                                                                                                                                                                                            // members, such as an integer cast to the enum that
                                                                                                                                                                                                                                            // names no member.
                                                                                                                                                                                                                                            ProtoWriter.ThrowEnumException(dest, value);
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                        else ProtoWriter.WriteInt32(512, dest);
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                    else ProtoWriter.WriteInt32(511, dest);
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                else ProtoWriter.WriteInt32(51, dest);
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                            else ProtoWriter.WriteInt32(510, dest);
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                        else ProtoWriter.WriteInt32(502, dest);
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                    else ProtoWriter.WriteInt32(501, dest);
                                                                                                                                                                                                                }
                                                                                                                                                                                                                else ProtoWriter.WriteInt32(500, dest);
                                                                                                                                                                                                            }
                                                                                                                                                                                                            else ProtoWriter.WriteInt32(50, dest);
                                                                                                                                                                                                        }
                                                                                                                                                                                                        else ProtoWriter.WriteInt32(49, dest);
                                                                                                                                                                                                    }
                                                                                                                                                                                                    else ProtoWriter.WriteInt32(48, dest);
                                                                                                                                                                                                }
                                                                                                                                                                                                else ProtoWriter.WriteInt32(47, dest);
                                                                                                                                                                                            }
                                                                                                                                                                                            else ProtoWriter.WriteInt32(46, dest);
                                                                                                                                                                                        }
                                                                                                                                                                                        else ProtoWriter.WriteInt32(45, dest);
                                                                                                                                                                                    }
                                                                                                                                                                                    else ProtoWriter.WriteInt32(44, dest);
                                                                                                                                                                                }
                                                                                                                                                                                else ProtoWriter.WriteInt32(43, dest);
                                                                                                                                                                            }
                                                                                                                                                                            else ProtoWriter.WriteInt32(42, dest);
                                                                                                                                                                        }
                                                                                                                                                                        else ProtoWriter.WriteInt32(41, dest);
                                                                                                                                                                    }
                                                                                                                                                                    else ProtoWriter.WriteInt32(40, dest);
                                                                                                                                                                }
                                                                                                                                                                else ProtoWriter.WriteInt32(39, dest);
                                                                                                                                                            }
                                                                                                                                                            else ProtoWriter.WriteInt32(38, dest);
                                                                                                                                                        }
                                                                                                                                                        else ProtoWriter.WriteInt32(37, dest);
                                                                                                                                                    }
                                                                                                                                                    else ProtoWriter.WriteInt32(36, dest);
                                                                                                                                                }
                                                                                                                                                else ProtoWriter.WriteInt32(35, dest);
                                                                                                                                            }
                                                                                                                                            else ProtoWriter.WriteInt32(34, dest);
                                                                                                                                        }
                                                                                                                                        else ProtoWriter.WriteInt32(33, dest);
                                                                                                                                    }
                                                                                                                                    else ProtoWriter.WriteInt32(32, dest);
                                                                                                                                }
                                                                                                                                else ProtoWriter.WriteInt32(31, dest);
                                                                                                                            }
                                                                                                                            else ProtoWriter.WriteInt32(30, dest);
                                                                                                                        }
                                                                                                                        else ProtoWriter.WriteInt32(29, dest);
                                                                                                                    }
                                                                                                                    else ProtoWriter.WriteInt32(28, dest);
                                                                                                                }
                                                                                                                else ProtoWriter.WriteInt32(27, dest);
                                                                                                            }
                                                                                                            else ProtoWriter.WriteInt32(26, dest);
                                                                                                        }
                                                                                                        else ProtoWriter.WriteInt32(25, dest);
                                                                                                    }
                                                                                                    else ProtoWriter.WriteInt32(24, dest);
                                                                                                }
                                                                                                else ProtoWriter.WriteInt32(23, dest);
                                                                                            }
                                                                                            else ProtoWriter.WriteInt32(22, dest);
                                                                                        }
                                                                                        else ProtoWriter.WriteInt32(21, dest);
                                                                                    }
                                                                                    else ProtoWriter.WriteInt32(20, dest);
                                                                                }
                                                                                else ProtoWriter.WriteInt32(19, dest);
                                                                            }
                                                                            else ProtoWriter.WriteInt32(18, dest);
                                                                        }
                                                                        else ProtoWriter.WriteInt32(17, dest);
                                                                    }
                                                                    else ProtoWriter.WriteInt32(16, dest);
                                                                }
                                                                else ProtoWriter.WriteInt32(15, dest);
                                                            }
                                                            else ProtoWriter.WriteInt32(13, dest);
                                                        }
                                                        else ProtoWriter.WriteInt32(12, dest);
                                                    }
                                                    else ProtoWriter.WriteInt32(11, dest);
                                                }
                                                else ProtoWriter.WriteInt32(10, dest);
                                            }
                                            else ProtoWriter.WriteInt32(9, dest);
                                        }
                                        else ProtoWriter.WriteInt32(8, dest);
                                    }
                                    else ProtoWriter.WriteInt32(7, dest);
                                }
                                else ProtoWriter.WriteInt32(6, dest);
                            }
                            else ProtoWriter.WriteInt32(5, dest);
                        }
                        else ProtoWriter.WriteInt32(4, dest);
                    }
                    else ProtoWriter.WriteInt32(3, dest);
                }
                else ProtoWriter.WriteInt32(2, dest);
            }
            else ProtoWriter.WriteInt32(0, dest);
        }

        /// <summary>
        /// Decodes a requirement kind. It accepts exactly the codes that Write produces: 0, 2 to
        /// 13, 15 to 51, 500, 501, 502 and 510 to 512. Every other code, including 1, 14 and negatives,
        /// raises the enum error.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.RequirementType Read(PELVAVIO.Shared.vLatest.Generic.RequirementType value, ProtoReader reader)
        {
            // A placeholder only; each accepted code replaces it, and an unknown code raises
            // before the return.
            PELVAVIO.Shared.vLatest.Generic.RequirementType result = default(PELVAVIO.Shared.vLatest.Generic.RequirementType);
            // The one Int32 read here decides the member. Negative codes and codes above 512 match
            // no test and end in the error.
            int num = reader.ReadInt32();
            // Code 0 maps to None, which mirrors the first test in Write.
            if (num != 0)
            {
                // 1 is skipped on purpose, so that 2 maps to HaveItem as Write sends it. Adding a case
                // for 1 would accept a code that Write never emits.
                if (num != 2)
                {
                    // 3 maps to NotHaveItem, the pair Write uses.
                    if (num != 3)
                    {
                        // 4 maps to Progression.
                        if (num != 4)
                        {
                            // 5 maps to Level.
                            if (num != 5)
                            {
                                // 6 maps to CooldownFinished.
                                if (num != 6)
                                {
                                    // 7 maps to IsSpecificWeekday.
                                    if (num != 7)
                                    {
                                        // 8 maps to IsNotSpecificWeekday.
                                        if (num != 8)
                                        {
                                            // 9 maps to CooldownActive.
                                            if (num != 9)
                                            {
                                                // 10 maps to NotHasTimer.
                                                if (num != 10)
                                                {
                                                    // 11 maps to HaveItemWithLevel.
                                                    if (num != 11)
                                                    {
                                                        // 12 maps to NotHaveItemWithLevel.
                                                        if (num != 12)
                                                        {
                                                            // 13 maps to HaveExactItemAmount. A 14 fails this
                                                            // test and every later one, so it ends in the enum
                                                            // error.
                                                            if (num != 13)
                                                            {
                                                                // 14 is skipped, so 13 and 15 map to
                                                                // HaveExactItemAmount and OfflineRequirement, as in Write.
                                                                if (num != 15)
                                                                {
                                                                    // 16 maps to HasZoneIndex. From here to 50 each test
                                                                    // is one above the last, matching the unbroken run
                                                                    // in Write.
                                                                    if (num != 16)
                                                                    {
                                                                        // 17 maps to HasRegionIndex.
                                                                        if (num != 17)
                                                                        {
                                                                            // 18 maps to HaveItemMaximum.
                                                                            if (num != 18)
                                                                            {
                                                                                // 19 maps to NotHaveItemMaximum.
                                                                                if (num != 19)
                                                                                {
                                                                                    // 20 maps to HaveItemWithExactLevel.
                                                                                    if (num != 20)
                                                                                    {
                                                                                        // 21 maps to Generic.
                                                                                        if (num != 21)
                                                                                        {
                                                                                            // 22 maps to HaveFriends.
                                                                                            if (num != 22)
                                                                                            {
                                                                                                // 23 maps to IsClanPerkActive.
                                                                                                if (num != 23)
                                                                                                {
                                                                                                    // 24 maps to HaveLeaderSkillParameter.
                                                                                                    if (num != 24)
                                                                                                    {
                                                                                                        // 25 maps to NotHaveLeaderSkillParameter.
                                                                                                        if (num != 25)
                                                                                                        {
                                                                                                            // 26 maps to HaveSetFlockerTeam.
                                                                                                            if (num != 26)
                                                                                                            {
                                                                                                                // 27 maps to HaveExactSetFlockerTeam.
                                                                                                                if (num != 27)
                                                                                                                {
                                                                                                                    // 28 maps to NotHaveSetFlockerTeam.
                                                                                                                    if (num != 28)
                                                                                                                    {
                                                                                                                        // 29 maps to HasFlockerName.
                                                                                                                        if (num != 29)
                                                                                                                        {
                                                                                                                            // 30 maps to ContainsFlockerName.
                                                                                                                            if (num != 30)
                                                                                                                            {
                                                                                                                                // 31 maps to HasMinimumRarity.
                                                                                                                                if (num != 31)
                                                                                                                                {
                                                                                                                                    // 32 maps to HasFlockerColor; on the wire it is the
                                                                                                                                    // byte 20 after the tag.
                                                                                                                                    if (num != 32)
                                                                                                                                    {
                                                                                                                                        // 33 maps to HasShinyFlocker.
                                                                                                                                        if (num != 33)
                                                                                                                                        {
                                                                                                                                            // 34 maps to HasCrystalFlocker.
                                                                                                                                            if (num != 34)
                                                                                                                                            {
                                                                                                                                                // 35 maps to HasFlockerWithMaxLevel.
                                                                                                                                                if (num != 35)
                                                                                                                                                {
                                                                                                                                                    // 36 maps to HaveQuest.
                                                                                                                                                    if (num != 36)
                                                                                                                                                    {
                                                                                                                                                        // 37 maps to NotHaveQuest.
                                                                                                                                                        if (num != 37)
                                                                                                                                                        {
                                                                                                                                                            // 38 maps to CheckTimestamp.
                                                                                                                                                            if (num != 38)
                                                                                                                                                            {
                                                                                                                                                                // 39 maps to HasEvolvableFlocker.
                                                                                                                                                                if (num != 39)
                                                                                                                                                                {
                                                                                                                                                                    // 40 maps to IsBoosterEventWithTagActive.
                                                                                                                                                                    if (num != 40)
                                                                                                                                                                    {
                                                                                                                                                                        // 41 maps to IsPerkActive.
                                                                                                                                                                        if (num != 41)
                                                                                                                                                                        {
                                                                                                                                                                            // 42 maps to HasHotspot.
                                                                                                                                                                            if (num != 42)
                                                                                                                                                                            {
                                                                                                                                                                                // 43 maps to NotHasHotspot.
                                                                                                                                                                                if (num != 43)
                                                                                                                                                                                {
                                                                                                                                                                                    // 44 maps to AfterLastPurchase.
                                                                                                                                                                                    if (num != 44)
                                                                                                                                                                                    {
                                                                                                                                                                                        // 45 maps to AfterLastSpecialOfferTimeout.
                                                                                                                                                                                        if (num != 45)
                                                                                                                                                                                        {
                                                                                                                                                                                            // 46 maps to HasPaymentSeqment.
                                                                                                                                                                                            if (num != 46)
                                                                                                                                                                                            {
                                                                                                                                                                                                // 47 maps to HasPaymentSeqmentOrHigher.
                                                                                                                                                                                                if (num != 47)
                                                                                                                                                                                                {
                                                                                                                                                                                                    // 48 maps to Session.
                                                                                                                                                                                                    if (num != 48)
                                                                                                                                                                                                    {
                                                                                                                                                                                                        // 49 maps to HasPlayerAge.
                                                                                                                                                                                                        if (num != 49)
                                                                                                                                                                                                        {
                                                                                                                                                                                                            // 50 maps to IsConnectedToSocial, the last code of
                                                                                                                                                                                                            // the run that began at 15.
                                                                                                                                                                                                            if (num != 50)
                                                                                                                                                                                                            {
                                                                                                                                                                                                                // After 50 the next code in this order is 500; 51 is
                                                                                                                                                                                                                // tested last. Any other code in between reaches the enum error.
                                                                                                                                                                                                                if (num != 500)
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    // 501 maps to PayItem; it arrives as the two varint
                                                                                                                                                                                                                    // bytes F5 03, which the reader combines into 501.
                                                                                                                                                                                                                    if (num != 501)
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        // 502 maps to PayAll. Codes 503 to 509 fail this
                                                                                                                                                                                                                        // test and the ones after it, so they raise.
                                                                                                                                                                                                                        if (num != 502)
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            // 510 must stay paired with SetCooldown in Write; the
                                                                                                                                                                                                                            // appended 511 and 512 are tested after 51 below.
                                                                                                                                                                                                                            if (num != 510)
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                // 51 (OfferVisible), 511 (MaxPurchase) and 512 (MaxInvalid)
                                                                                                                                                                                                                                // were appended after the 500 block and are tested last,
                                                                                                                                                                                                                                // mirroring Write.
                                                                                                                                                                                                                                if (num != 51)
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    // 511 maps to MaxPurchase.
                                                                                                                                                                                                                                    if (num != 511)
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        // 512 maps to MaxInvalid, the largest accepted code;
                                                                                                                                                                                                                                        // 513 and above raise.
                                                                                                                                                                                                                                        if (num != 512)
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            // Reached for 1, 14, 52 to 499, 503 to 509, anything
                                                                                                                                                                                                                                            // above 512 and every negative; the reader is handed
                                                                                                                                                                                                                                            // the enum type and the number.
                                                                                                                                                                                                                                            reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.RequirementType), num);
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxInvalid;
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxPurchase;
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.OfferVisible;
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.SetCooldown;
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.PayAll;
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.PayItem;
                                                                                                                                                                                                                }
                                                                                                                                                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.ExecutableRequirements;
                                                                                                                                                                                                            }
                                                                                                                                                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsConnectedToSocial;
                                                                                                                                                                                                        }
                                                                                                                                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPlayerAge;
                                                                                                                                                                                                    }
                                                                                                                                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.Session;
                                                                                                                                                                                                }
                                                                                                                                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqmentOrHigher;
                                                                                                                                                                                            }
                                                                                                                                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqment;
                                                                                                                                                                                        }
                                                                                                                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastSpecialOfferTimeout;
                                                                                                                                                                                    }
                                                                                                                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastPurchase;
                                                                                                                                                                                }
                                                                                                                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasHotspot;
                                                                                                                                                                            }
                                                                                                                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasHotspot;
                                                                                                                                                                        }
                                                                                                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsPerkActive;
                                                                                                                                                                    }
                                                                                                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsBoosterEventWithTagActive;
                                                                                                                                                                }
                                                                                                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasEvolvableFlocker;
                                                                                                                                                            }
                                                                                                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.CheckTimestamp;
                                                                                                                                                        }
                                                                                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveQuest;
                                                                                                                                                    }
                                                                                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveQuest;
                                                                                                                                                }
                                                                                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerWithMaxLevel;
                                                                                                                                            }
                                                                                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasCrystalFlocker;
                                                                                                                                        }
                                                                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasShinyFlocker;
                                                                                                                                    }
                                                                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerColor;
                                                                                                                                }
                                                                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasMinimumRarity;
                                                                                                                            }
                                                                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.ContainsFlockerName;
                                                                                                                        }
                                                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerName;
                                                                                                                    }
                                                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveSetFlockerTeam;
                                                                                                                }
                                                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactSetFlockerTeam;
                                                                                                            }
                                                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveSetFlockerTeam;
                                                                                                        }
                                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveLeaderSkillParameter;
                                                                                                    }
                                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveLeaderSkillParameter;
                                                                                                }
                                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsClanPerkActive;
                                                                                            }
                                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveFriends;
                                                                                        }
                                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.Generic;
                                                                                    }
                                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithExactLevel;
                                                                                }
                                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemMaximum;
                                                                            }
                                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemMaximum;
                                                                        }
                                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasRegionIndex;
                                                                    }
                                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasZoneIndex;
                                                                }
                                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.OfflineRequirement;
                                                            }
                                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactItemAmount;
                                                        }
                                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemWithLevel;
                                                    }
                                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithLevel;
                                                }
                                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasTimer;
                                            }
                                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownActive;
                                        }
                                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsNotSpecificWeekday;
                                    }
                                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsSpecificWeekday;
                                }
                                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownFinished;
                            }
                            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.Level;
                        }
                        else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.Progression;
                    }
                    else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItem;
                }
                else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItem;
            }
            else result = PELVAVIO.Shared.vLatest.Generic.RequirementType.None;

            // Exactly one of the 56 members reaches this return, the one Write pairs with the code
            // that was read.
            return result;
        }


        /// <summary>
        /// Encodes a wave kind as the codes 0 to 10, in the order listed. The pairs must match the
        /// WaveType Read below.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType value, ProtoWriter dest)
        {
            // The header for field 1 with varint wire type is written first. Every code here fits
            // in one byte, so a value takes two bytes in total, e.g. TreasureBig is 08 07.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // Undefined writes 0 (08 00). The codes then rise by one per test up to TreasureBig at
            // 7.
            if (value != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Undefined)
            {
                // Combat writes 1.
                if (value != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Combat)
                {
                    // Special writes 2.
                    if (value != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Special)
                    {
                        // Boss writes 3.
                        if (value != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Boss)
                        {
                            // Social writes 4.
                            if (value != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Social)
                            {
                                // Healing writes 5.
                                if (value != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Healing)
                                {
                                    // TreasureSmall writes 6.
                                    if (value != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureSmall)
                                    {
                                        // TreasureBig writes 7. Values past it go to the flat
                                        // block below, where FinalBoss, tested after the three
                                        // appended members, writes 11 (08 0B), so the method
                                        // handles twelve members with codes 0 to 11.
                                        if (value != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureBig)
                                        {
                                            // PORTAL, TIMEGATE and EGGSTREME were appended to the
                                            // enum after the eight, as codes 8 to 10.
                                            if (value == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.PORTAL) ProtoWriter.WriteInt32(8, dest);
                                            else if (value == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TIMEGATE) ProtoWriter.WriteInt32(9, dest);
                                            else if (value == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.EGGSTREME) ProtoWriter.WriteInt32(10, dest);
                                            else if (value == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.FinalBoss) ProtoWriter.WriteInt32(11, dest);
                                            // Raised after the header has been written, for any
                                            // value outside the ones listed.
                                            else ProtoWriter.ThrowEnumException(dest, value);
                                        }
                                        else ProtoWriter.WriteInt32(7, dest);
                                    }
                                    else ProtoWriter.WriteInt32(6, dest);
                                }
                                else ProtoWriter.WriteInt32(5, dest);
                            }
                            else ProtoWriter.WriteInt32(4, dest);
                        }
                        else ProtoWriter.WriteInt32(3, dest);
                    }
                    else ProtoWriter.WriteInt32(2, dest);
                }
                else ProtoWriter.WriteInt32(1, dest);
            }
            else ProtoWriter.WriteInt32(0, dest);
        }

        /// <summary>
        /// Decodes a wave kind. Codes 0 to 10 are accepted; anything else, including negatives,
        /// raises the enum error.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType value, ProtoReader reader)
        {
            // A placeholder that every accepted code overwrites.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType result = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType);
            // The code read here is compared from 0 upward, in the same order as the Write above.
            int num = reader.ReadInt32();
            // 0 maps to Undefined.
            if (num != 0)
            {
                // 1 maps to Combat.
                if (num != 1)
                {
                    // 2 maps to Special.
                    if (num != 2)
                    {
                        // 3 maps to Boss.
                        if (num != 3)
                        {
                            // 4 maps to Social.
                            if (num != 4)
                            {
                                // 5 maps to Healing.
                                if (num != 5)
                                {
                                    // 6 maps to TreasureSmall.
                                    if (num != 6)
                                    {
                                        // 7 maps to TreasureBig. Higher codes reach the flat block
                                        // below, which also maps 11 to FinalBoss, so the accepted
                                        // codes are 0 to 11; 12 and above, and negatives, raise
                                        // the enum error.
                                        if (num != 7)
                                        {
                                            // Codes 8 to 10 are the appended PORTAL, TIMEGATE and
                                            // EGGSTREME.
                                            if (num == 8) result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.PORTAL;
                                            else if (num == 9) result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TIMEGATE;
                                            else if (num == 10) result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.EGGSTREME;
                                            else if (num == 11) result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.FinalBoss;
                                            else reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType), num);
                                        }
                                        else
                                        {
                                            // Code 7, the value Write sends for TreasureBig.
                                            result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureBig;
                                        }
                                    }
                                    else
                                    {
                                        result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureSmall;
                                    }
                                }
                                else
                                {
                                    result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Healing;
                                }
                            }
                            else
                            {
                                result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Social;
                            }
                        }
                        else
                        {
                            result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Boss;
                        }
                    }
                    else
                    {
                        result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Special;
                    }
                }
                else
                {
                    result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Combat;
                }
            }
            else
            {
                // Code 0, the value Write sends for Undefined.
                result = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Undefined;
            }

            // One of the twelve members is returned; an unknown code never gets this far.
            return result;
        }


        /// <summary>
        /// Encodes a ConditionalLootTableDropTrigger as field-1 varint code 0, 1 or 2, for
        /// StartWithExistingPlayer, StartWithNewPlayer and UpdateSpecialOfferEnvironment in that
        /// order. The Read below maps the same three codes back, so both sides have to change
        /// together.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger value, ProtoWriter dest)
        {
            // Tag byte 08 comes first, so a full value is two bytes, e.g. StartWithNewPlayer is 08
            // 01.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // StartWithExistingPlayer writes 0.
            if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger.StartWithExistingPlayer)
            {
                // StartWithNewPlayer writes 1.
                if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger.StartWithNewPlayer)
                {
                    // UpdateSpecialOfferEnvironment writes 2, sent as 08 02.
                    if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger.UpdateSpecialOfferEnvironment)
                    {
                        // Raised for any value other than StartWithExistingPlayer, StartWithNewPlayer or UpdateSpecialOfferEnvironment.
                        ProtoWriter.ThrowEnumException(dest, value);
                    }
                    else ProtoWriter.WriteInt32(2, dest);
                }
                else ProtoWriter.WriteInt32(1, dest);
            }
            else ProtoWriter.WriteInt32(0, dest);
        }

        /// <summary>
        /// Decodes the three trigger codes: 0 StartWithExistingPlayer, 1 StartWithNewPlayer, 2
        /// UpdateSpecialOfferEnvironment. Codes are tested in rising order, and anything else,
        /// negatives included, raises the enum error.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger Read(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger value, ProtoReader reader)
        {
            // A placeholder that each accepted code replaces.
            PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger result = default(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger);
            // The single code read here decides the member.
            int num = reader.ReadInt32();
            // 0 maps to StartWithExistingPlayer.
            if (num != 0)
            {
                // 1 maps to StartWithNewPlayer.
                if (num != 1)
                {
                    // 2 maps to UpdateSpecialOfferEnvironment.
                    if (num != 2)
                    {
                        // Reached for 3 and above and for every negative code.
                        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger), num);
                    }
                    else
                    {
                        result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger.UpdateSpecialOfferEnvironment;
                    }
                }
                else
                {
                    result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger.StartWithNewPlayer;
                }
            }
            else
            {
                result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger.StartWithExistingPlayer;
            }

            // One of the three triggers is returned.
            return result;
        }


        /// <summary>
        /// Encodes Add, Remove and Set as 0, 1 and 2 under field 1; Set, for example, goes out as
        /// 08 02. The Read below maps the same codes back, so the three pairs have to stay in step.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType value, ProtoWriter dest)
        {
            // The header precedes the code, as in the other writers here.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // Add writes 0.
            if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType.Add)
            {
                // Remove writes 1.
                if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType.Remove)
                {
                    // Set writes 2.
                    if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType.Set)
                    {
                        // Raised for any value other than Add, Remove or Set, after the header
                        // is already out.
                        ProtoWriter.ThrowEnumException(dest, value);
                    }
                    else ProtoWriter.WriteInt32(2, dest);
                }
                else ProtoWriter.WriteInt32(1, dest);
            }
            else ProtoWriter.WriteInt32(0, dest);
        }

        /// <summary>
        /// Decodes 0, 1 and 2 into Add, Remove and Set; any other code, e.g. 3 or -1, raises the
        /// enum error.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType Read(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType value, ProtoReader reader)
        {
            // A placeholder that each accepted code replaces.
            PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType result = default(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType);
            // The one code that decides the member.
            int num = reader.ReadInt32();
            // 0 maps to Add.
            if (num != 0)
            {
                // 1 maps to Remove.
                if (num != 1)
                {
                    // 2 maps to Set.
                    if (num != 2)
                    {
                        // Reached for every code outside 0 to 2.
                        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType), num);
                    }
                    else
                    {
                        result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType.Set;
                    }
                }
                else
                {
                    result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType.Remove;
                }
            }
            else
            {
                result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType.Add;
            }

            // One of Add, Remove or Set is returned.
            return result;
        }


        /// <summary>
        /// Encodes Item and Timer as 0 and 1, using two flat tests rather than a nested chain; the
        /// pairing matches the Read below, and any other value raises the writer's enum error.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType value, ProtoWriter dest)
        {
            // Field 1 with varint wire type, so the tag byte 08 comes before the code.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // Item is sent as 0 and Timer as 1; Read depends on exactly this pairing.
            if (value == PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType.Item)
            {
                // Item goes out as 08 00.
                ProtoWriter.WriteInt32(0, dest);
            }
            else if (value == PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType.Timer)
            {
                // Timer goes out as 08 01.
                ProtoWriter.WriteInt32(1, dest);
            }
            else ProtoWriter.ThrowEnumException(dest, value);
        }

        /// <summary>
        /// Accepts only 0 for Item and 1 for Timer; a code such as 2 raises the enum error.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType Read(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType value, ProtoReader reader)
        {
            // A placeholder that each accepted code replaces.
            PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType result = default(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType);
            // The single code read here decides the member.
            int num = reader.ReadInt32();
            // 0 leads to Item in the outer else.
            if (num != 0)
            {
                // 1 leads to Timer; every other code goes to the error.
                if (num != 1)
                {
                    // Reached for 2 and above and for negatives.
                    reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType), num);
                }
                else
                {
                    // Code 1, the value Write sends for Timer.
                    result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType.Timer;
                }
            }
            else
            {
                // Code 0, the value Write sends for Item.
                result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType.Item;
            }

            // Item or Timer is returned.
            return result;
        }


        /// <summary>
        /// Encodes the five feedback kinds as 0 to 4 in the order Hidden, ToastInfo, ToastItem,
        /// NewMarker, Popup, one varint byte each after the tag; Popup, for example, is 08 04. Any
        /// other value raises the writer's enum error.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType value, ProtoWriter dest)
        {
            // The header for field 1 with varint wire type goes out first.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // Hidden writes 0.
            if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.Hidden)
            {
                // ToastInfo writes 1.
                if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.ToastInfo)
                {
                    // ToastItem writes 2.
                    if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.ToastItem)
                    {
                        // NewMarker writes 3.
                        if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.NewMarker)
                        {
                            // Popup writes 4, the last accepted value.
                            if (value != PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.Popup)
                            {
                                // Raised for any value other than the five handled above.
                                ProtoWriter.ThrowEnumException(dest, value);
                            }
                            else ProtoWriter.WriteInt32(4, dest);
                        }
                        else ProtoWriter.WriteInt32(3, dest);
                    }
                    else ProtoWriter.WriteInt32(2, dest);
                }
                else ProtoWriter.WriteInt32(1, dest);
            }
            else ProtoWriter.WriteInt32(0, dest);
        }

        /// <summary>
        /// Decodes 0 to 4 into Hidden, ToastInfo, ToastItem, NewMarker and Popup, the same order as
        /// the Write above; 5 and above, and negatives, raise the enum error.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType Read(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType value, ProtoReader reader)
        {
            // A placeholder that each accepted code replaces.
            PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType result = default(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType);
            // The single code read here decides the member.
            int num = reader.ReadInt32();
            // 0 maps to Hidden.
            if (num != 0)
            {
                // 1 maps to ToastInfo.
                if (num != 1)
                {
                    // 2 maps to ToastItem.
                    if (num != 2)
                    {
                        // 3 maps to NewMarker.
                        if (num != 3)
                        {
                            // 4 maps to Popup, the largest accepted code.
                            if (num != 4)
                            {
                                // Reached for every code outside 0 to 4.
                                reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType), num);
                            }
                            else
                            {
                                result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.Popup;
                            }
                        }
                        else
                        {
                            result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.NewMarker;
                        }
                    }
                    else
                    {
                        result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.ToastItem;
                    }
                }
                else
                {
                    result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.ToastInfo;
                }
            }
            else
            {
                result = PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType.Hidden;
            }

            // One of the five feedback kinds is returned.
            return result;
        }


        /// <summary>
        /// Encodes an EffectZoneTriggers value under field 1 as 0 for Enter, 1 for Leave, 2 for
        /// StayOnPigUpdate or 3 for WhileInside. The tests run in that order, and a value matching
        /// none raises the writer's enum error; a reader for this field has to map the same four
        /// codes back.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.EffectZoneTriggers value, ProtoWriter dest)
        {
            // The header for field 1 with varint wire type goes out first. Each code fits in one
            // byte, e.g. WhileInside is 08 03.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // Enter writes 0, sent as 08 00.
            if (value != PELVAVIO.Shared.vLatest.BalancingData.EffectZoneTriggers.Enter)
            {
                // Leave writes 1.
                if (value != PELVAVIO.Shared.vLatest.BalancingData.EffectZoneTriggers.Leave)
                {
                    // StayOnPigUpdate writes 2.
                    if (value != PELVAVIO.Shared.vLatest.BalancingData.EffectZoneTriggers.StayOnPigUpdate)
                    {
                        // WhileInside writes 3, the last accepted value.
                        if (value != PELVAVIO.Shared.vLatest.BalancingData.EffectZoneTriggers.WhileInside)
                        {
                            // Raised for any value outside the four, such as an integer cast to
                            // the enum that names no member.
                            ProtoWriter.ThrowEnumException(dest, value);
                        }
                        else ProtoWriter.WriteInt32(3, dest);
                    }
                    else ProtoWriter.WriteInt32(2, dest);
                }
                else ProtoWriter.WriteInt32(1, dest);
            }
            else ProtoWriter.WriteInt32(0, dest);
        }
    }
}
