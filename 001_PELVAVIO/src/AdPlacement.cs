/*
 * Holds the ad placement names as string constants. Dotted values such as "RewardVideo.Win" name a
 * variant under a parent placement string.
 */
using System.Collections.Generic;

/// <summary>
/// Static class to store all the different ad placements
/// </summary>
public static class AdPlacement
{
    public const string MainMenuPopup = "MainMenuPopup";
    public const string PauseMenuPromo = "PauseMenuPromo";

    public const string LevelStartInterstitial = "LevelStartInterstitial";
    public const string LevelEndInterstitial = "LevelStartInterstitial.LevelEnd";

    public const string RewardVideo = "RewardVideo";

    public const string RewardVideoWin = "RewardVideo.Win";
    public const string RewardVideoLose = "RewardVideo.Lose";
    public const string RewardVideoEnergyRefresh = "RewardVideo.Energyrefresh";
    public const string RewardVideoScoutChest = "RewardVideo.Scoutchest";

    public const string RewardVideoDailyCalendar = "RewardVideo.Dailycalendar";
    public const string RewardVideoGacha = "RewardVideo.Gacha";

    public const string RewardVideoArena = "RewardVideo.Arena";

    public const string NewsFeedLiveOps = "NewsFeed.liveops";
    public const string NewsFeedToons  = "NewsFeed.toons";

    /// <summary>
    /// Builds a new list on every call. It holds nine of the fourteen constants: the level-end,
    /// gacha, arena and news-feed placements are not in it.
    /// </summary>
    public static List<string> GetAllEntrysAsList()
    {
        return new List<string>
        {
            MainMenuPopup,
            PauseMenuPromo,
            LevelStartInterstitial,
            RewardVideo,
            RewardVideoWin,
            RewardVideoLose,
            RewardVideoEnergyRefresh,
            RewardVideoScoutChest,
            RewardVideoDailyCalendar
        };
    }
}
