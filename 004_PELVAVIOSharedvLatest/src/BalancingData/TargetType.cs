/*
 * Lists target kinds from None (0) through ObtainedFlocker. They cover defeats, collecting,
 * flocker progression (level, prestige, fuse, evolve, sell), social actions, shop and chest
 * actions, adventures, clans and dungeons. Values are implicit, so None is the default, and
 * inserting a member anywhere but the end renumbers every later member.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    public enum TargetType
    {
        None,
        Defeat,
        Collect,
        Mission,
        EnterUiState,
        CollectType,
        LevelUp,
        LevelReached,
        FlockerLevelUp,
        FlockerLevelReached,
        FlockerAddXP,
        FlockerSell,
        FlockerFuse,
        FlockerEvolve,
        ChangeName,
        EditProfilePicture,
        UseScout,
        OpenChest,
        FinishQuest,
        BuyOffer,
        VisitScreen,
        CompleteBattle,
        CollectQuestItem,
        SkippedTask,
        TalkToNpc,
        TalkToNpcMerchant,
        TalkToNpcFriend,
        FlockerPrestigeLevelUp,
        FlockerPrestigeLevelReached,
        FlockerPrestigeAddXP,
        FlockerPrestigeFuse,
        LoginOnExternalSocialService,
        OwnItem,
        StartAdventure,
        FinishAdventure,
        SendGift,
        HitEnemy,
        CritEnemy,
        UseFlockerSkill,
        UnlockRegion,
        DefeatWithTag,
        CollectPig,
        CollectFlocker,
        HatchGachaFlocker,
        ActivateClanPerk,
        JoinClan,
        CreateClan,
        EnterDungeon,
        DestroyArenaProp,
        ObtainedFlocker
    }







}
