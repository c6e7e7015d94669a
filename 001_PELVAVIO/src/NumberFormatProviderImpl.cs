using System;
using System.Globalization;

/// <summary>
/// Formats numbers and durations for labels. Numbers use the invariant culture with "," between
/// thousands; battle stats are whole numbers (rounded), durations show their two largest units.
/// </summary>
public class NumberFormatProviderImpl
{
    private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

    public string GetResourceAmountFormat(double amount)
    {
        return Math.Round(amount).ToString("#,0", Culture);
    }

    public string GetBattleStatsFormat(double value)
    {
        return Math.Round(value, MidpointRounding.AwayFromZero).ToString("#,0", Culture);
    }

    public string GetBattleStatsFractionalFormat(double value)
    {
        return GetBattleStatsFractionalFormat(value, 2);
    }

    public string GetBattleStatsFractionalFormat(double value, int decimals)
    {
        return Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("#,0." + new string('#', Math.Max(0, decimals)), Culture);
    }

    /// <summary>
    /// "1d 4h", "4h 12m", "12m 30s", "30s".
    /// </summary>
    public string GetDurationFormatStandard(TimeSpan duration, bool showZero)
    {
        duration = NotNegative(duration);
        if (duration.TotalDays >= 1)
        {
            return TwoUnits((int)duration.TotalDays, "d", duration.Hours, "h", showZero);
        }
        if (duration.TotalHours >= 1)
        {
            return TwoUnits(duration.Hours, "h", duration.Minutes, "m", showZero);
        }
        if (duration.TotalMinutes >= 1)
        {
            return TwoUnits(duration.Minutes, "m", duration.Seconds, "s", showZero);
        }
        return duration.Seconds + "s";
    }

    /// <summary>
    /// As GetDurationFormatStandard, but less than a minute shows as "1m".
    /// </summary>
    public string GetDurationFormatOneMinuteMinimum(TimeSpan duration, bool showZero)
    {
        duration = NotNegative(duration);
        if (duration.TotalDays >= 1)
        {
            return TwoUnits((int)duration.TotalDays, "d", duration.Hours, "h", showZero);
        }
        if (duration.TotalHours >= 1)
        {
            return TwoUnits(duration.Hours, "h", duration.Minutes, "m", showZero);
        }
        return Math.Max(1, duration.Minutes) + "m";
    }

    /// <summary>
    /// The whole duration in hours and minutes: "26h 5m".
    /// </summary>
    public string GetDurationFormatHours(TimeSpan duration, bool showZero)
    {
        duration = NotNegative(duration);
        return TwoUnits((int)duration.TotalHours, "h", duration.Minutes, "m", showZero);
    }

    /// <summary>
    /// The largest unit only: "2d", "5h", "12m", "30s".
    /// </summary>
    public string GetDurationFormatShort(TimeSpan duration)
    {
        string number;
        string unit;
        GetDurationFormatShort(duration, out number, out unit);
        return number + unit;
    }

    public void GetDurationFormatShort(TimeSpan duration, out string durationInNumbers, out string durationUnit)
    {
        duration = NotNegative(duration);
        if (duration.TotalDays >= 1)
        {
            durationInNumbers = ((int)duration.TotalDays).ToString(Culture);
            durationUnit = "d";
        }
        else if (duration.TotalHours >= 1)
        {
            durationInNumbers = duration.Hours.ToString(Culture);
            durationUnit = "h";
        }
        else if (duration.TotalMinutes >= 1)
        {
            durationInNumbers = duration.Minutes.ToString(Culture);
            durationUnit = "m";
        }
        else
        {
            durationInNumbers = duration.Seconds.ToString(Culture);
            durationUnit = "s";
        }
    }

    /// <summary>
    /// Two units as a clock: "1:04" (hours and minutes, from an hour on) or "4:05" (minutes and
    /// seconds).
    /// </summary>
    public string GetDurationFormatShortDual(TimeSpan duration)
    {
        duration = NotNegative(duration);
        if (duration.TotalHours >= 1)
        {
            return ((int)duration.TotalHours).ToString(Culture) + ":" + duration.Minutes.ToString("00", Culture);
        }
        return duration.Minutes.ToString(Culture) + ":" + duration.Seconds.ToString("00", Culture);
    }

    private static TimeSpan NotNegative(TimeSpan duration)
    {
        return duration < TimeSpan.Zero ? TimeSpan.Zero : duration;
    }

    private static string TwoUnits(int first, string firstUnit, int second, string secondUnit, bool showZero)
    {
        if (second == 0 && !showZero)
        {
            return first + firstUnit;
        }
        return first + firstUnit + " " + second + secondUnit;
    }
}
