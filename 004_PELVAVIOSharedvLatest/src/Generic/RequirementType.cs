/*
 * Kinds of requirement, each with an explicit number, so adding or reordering members does not
 * change the numbers of existing ones. The members from 500 on (PayItem, PayAll, SetCooldown and
 * MaxPurchase) come after ExecutableRequirements, apart from the numbered checks below it.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public enum RequirementType
    {
        /// <summary>
        /// None is 0 and HaveItem jumps to 2, so no member has the value 1.
        /// </summary>
        None,
        HaveItem = 2,
        NotHaveItem = 3,
        Progression = 4,
        Level = 5,
        CooldownFinished = 6,
        IsSpecificWeekday = 7,
        IsNotSpecificWeekday = 8,
        CooldownActive = 9,
        NotHasTimer = 10,
        HaveItemWithLevel = 11,
        NotHaveItemWithLevel = 12,
        HaveExactItemAmount = 13,
        /// <summary>
        /// The numbers jump from 13 to 15, so no member has the value 14.
        /// </summary>
        OfflineRequirement = 15,
        HasZoneIndex = 16,
        HasRegionIndex = 17,
        HaveItemMaximum = 18,
        NotHaveItemMaximum = 19,
        HaveItemWithExactLevel = 20,
        Generic = 21,
        HaveFriends = 22,
        IsClanPerkActive = 23,
        HaveLeaderSkillParameter = 24,
        NotHaveLeaderSkillParameter = 25,
        HaveSetFlockerTeam = 26,
        HaveExactSetFlockerTeam = 27,
        NotHaveSetFlockerTeam = 28,
        HasFlockerName = 29,
        ContainsFlockerName = 30,
        HasMinimumRarity = 31,
        HasFlockerColor = 32,
        HasShinyFlocker = 33,
        HasCrystalFlocker = 34,
        HasFlockerWithMaxLevel = 35,
        HaveQuest = 36,
        NotHaveQuest = 37,
        CheckTimestamp = 38,
        HasEvolvableFlocker = 39,
        IsBoosterEventWithTagActive = 40,
        IsPerkActive = 41,
        HasHotspot = 42,
        NotHasHotspot = 43,
        AfterLastPurchase = 44,
        AfterLastSpecialOfferTimeout = 45,
        HasPaymentSeqment = 46,
        HasPaymentSeqmentOrHigher = 47,
        Session = 48,
        HasPlayerAge = 49,
        IsConnectedToSocial = 50,
        OfferVisible = 51,
        ExecutableRequirements = 500,
        /// <summary>
        /// Takes the next value after 500, so PayItem is 501 and PayAll is 502.
        /// </summary>
        PayItem,
        PayAll,
        /// <summary>
        /// SetCooldown is 510, so the implicit MaxPurchase after it is 511 and MaxInvalid is 512; a
        /// member inserted before MaxPurchase would shift both of them.
        /// </summary>
        SetCooldown = 510,
        /// <summary>
        /// A limit on how often an offer can be bought; MaxInvalid marks the end of the values.
        /// </summary>
        MaxPurchase,
        MaxInvalid
    }
}
