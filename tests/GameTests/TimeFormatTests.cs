/*
 * Checks the labels TimeFormat builds from a Unix millisecond string: a clock time for today, a
 * word for yesterday, a weekday name earlier in the month, a plain date for last year, and a dated
 * clock time in the zone set by TZ.
 */
using System;
using Xunit;

public class TimeFormatTests
{
    /// <summary>
    /// Turns a local time into the millisecond string TimeFormat takes, so every case goes through
    /// the same conversion.
    /// </summary>
    static string Label(DateTime local)
    {
        return new TimeFormat(new DateTimeOffset(local).ToUnixTimeMilliseconds().ToString()).getTime();
    }

    [Fact]
    public void LabelsTodayYesterdayWeekdayAndDate()
    {
        DateTime now = DateTime.Now;
        Assert.Equal(now.ToString("HH:mm"), Label(now));

        DateTime yesterday = now.AddDays(-1);
        // The yesterday label is only checked when yesterday is in the current year and is not
        // February 29.
        if (yesterday.Year == now.Year && !(yesterday.Month == 2 && yesterday.Day == 29))
            Assert.Equal("昨天", Label(yesterday));

        DateTime fiveDaysAgo = now.AddDays(-5);
        // DayOfWeek counts Sunday as 0, matching the first name in the array.
        if (fiveDaysAgo.Month == now.Month)
            Assert.Equal(new[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" }[(int)fiveDaysAgo.DayOfWeek], Label(fiveDaysAgo));

        DateTime old = new DateTime(now.Year - 1, 5, 7, 9, 5, 0);
        // Dates drop leading zeros, so May 7 reads 5-7.
        Assert.Equal((now.Year - 1) + "-5-7", Label(old));
    }

    // Berlin is an hour ahead of UTC in January 1970 and two in summer.
    [Fact]
    public void ATimeTakesTheZonesOffsetAtItsDate()
    {
        string tz = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Europe/Berlin");
        // Clearing the cache makes TimeZoneInfo.Local pick up the new TZ value.
        TimeZoneInfo.ClearCachedData();
        try
        {
            int year = DateTime.UtcNow.Year - 1;
            long summer = new DateTimeOffset(year, 7, 1, 12, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
            Assert.Equal(year + "-7-1 14:00", new TimeFormat(summer.ToString()).getDetailTime());
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", tz);
            // Restoring TZ and clearing again keeps later tests on the machine's own zone.
            TimeZoneInfo.ClearCachedData();
        }
    }
}
