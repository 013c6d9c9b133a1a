// Stands in for the TimeZoneConverter.Posix package (PosixTimeZone.FromIanaTimeZoneName), which is
// not served. The POSIX TZ string is built from the rules TimeZoneInfo holds for the zone.

using System.Globalization;
using System.Text;

namespace TimeZoneConverter.Posix;

public static class PosixTimeZone
{
    /// <summary>
    /// Builds the POSIX TZ string (for example "CET-1CEST,M3.5.0,M10.5.0/3") of an IANA zone from
    /// the offset changes of the current year. The lower offset is written as standard time, the
    /// higher one as daylight time. A zone without exactly two changes in the year is written with
    /// the offset in force now and no rule. Names that are no abbreviation become the numeric
    /// form, e.g. "&lt;+01&gt;". Throws TimeZoneNotFoundException for an unknown name.
    /// </summary>
    public static string FromIanaTimeZoneName(string ianaTimeZoneName)
    {
        var timeZone = TimeZoneInfo.FindSystemTimeZoneById(ianaTimeZoneName);
        var now = DateTime.UtcNow;
        var changes = FindOffsetChanges(timeZone, now.Year);

        if (changes.Count != 2)
        {
            var offset = timeZone.GetUtcOffset(now);
            return FormatName(NameAt(timeZone, now), offset) + FormatOffset(offset);
        }

        // Each change holds the instant and the offsets before and after it.
        var toDaylight = changes.First(c => c.After > c.Before);
        var toStandard = changes.First(c => c.After < c.Before);
        var standardOffset = toDaylight.Before;
        var daylightOffset = toDaylight.After;

        var builder = new StringBuilder();
        builder.Append(FormatName(NameAt(timeZone, toStandard.Utc), standardOffset));
        builder.Append(FormatOffset(standardOffset));
        builder.Append(FormatName(NameAt(timeZone, toDaylight.Utc), daylightOffset));
        if (daylightOffset - standardOffset != TimeSpan.FromHours(1))
        {
            builder.Append(FormatOffset(daylightOffset));
        }
        builder.Append(',').Append(FormatRule(toDaylight.Utc + standardOffset));
        builder.Append(',').Append(FormatRule(toStandard.Utc + daylightOffset));
        return builder.ToString();
    }

    /// <summary>
    /// The name in force at an instant; a zone whose winter time counts as daylight saving (a
    /// negative saving) keeps its names with the times they belong to.
    /// </summary>
    private static string NameAt(TimeZoneInfo timeZone, DateTime utc)
    {
        return timeZone.IsDaylightSavingTime(utc) ? timeZone.DaylightName : timeZone.StandardName;
    }

    private sealed record OffsetChange(DateTime Utc, TimeSpan Before, TimeSpan After);

    private static List<OffsetChange> FindOffsetChanges(TimeZoneInfo timeZone, int year)
    {
        var changes = new List<OffsetChange>();
        var start = new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        var end = start.AddYears(1);
        var previous = timeZone.GetUtcOffset(start);
        for (var hour = start.AddHours(1); hour <= end; hour = hour.AddHours(1))
        {
            var offset = timeZone.GetUtcOffset(hour);
            if (offset == previous)
            {
                continue;
            }
            // Narrow the change down to the second: low keeps the old offset, high the new one.
            var low = hour.AddHours(-1);
            var high = hour;
            while (high - low > TimeSpan.FromSeconds(1))
            {
                var middle = low.AddTicks((high - low).Ticks / 2);
                if (timeZone.GetUtcOffset(middle) == previous)
                {
                    low = middle;
                }
                else
                {
                    high = middle;
                }
            }
            changes.Add(new OffsetChange(new DateTime(high.Ticks - high.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc), previous, offset));
            previous = offset;
        }
        return changes;
    }

    /// <summary>
    /// "Mm.w.d[/time]" of a change, given as the local time before it. A day in the last seven of
    /// the month is written as week 5 (the last such weekday); time 02:00 is the default and left out.
    /// </summary>
    private static string FormatRule(DateTime localBefore)
    {
        var day = localBefore.Day;
        var week = day + 7 > DateTime.DaysInMonth(localBefore.Year, localBefore.Month) ? 5 : (day - 1) / 7 + 1;
        var rule = $"M{localBefore.Month}.{week}.{(int)localBefore.DayOfWeek}";
        var time = localBefore.TimeOfDay;
        if (time == TimeSpan.FromHours(2))
        {
            return rule;
        }
        return rule + "/" + FormatTime(time);
    }

    /// <summary>
    /// A POSIX offset counts hours west of Greenwich, so its sign is the opposite of the UTC offset.
    /// </summary>
    private static string FormatOffset(TimeSpan utcOffset)
    {
        var posix = utcOffset.Negate();
        return (posix < TimeSpan.Zero ? "-" : string.Empty) + FormatTime(posix.Duration());
    }

    private static string FormatTime(TimeSpan time)
    {
        var text = ((int)time.TotalHours).ToString(CultureInfo.InvariantCulture);
        if (time.Minutes != 0 || time.Seconds != 0)
        {
            text += ":" + time.Minutes.ToString("00", CultureInfo.InvariantCulture);
        }
        if (time.Seconds != 0)
        {
            text += ":" + time.Seconds.ToString("00", CultureInfo.InvariantCulture);
        }
        return text;
    }

    /// <summary>
    /// TimeZoneInfo gives abbreviations ("CET") only without ICU; long names ("Central European
    /// Standard Time") can't stand in a TZ string, so the offset itself names the time then.
    /// </summary>
    private static string FormatName(string name, TimeSpan utcOffset)
    {
        if (name.Length is >= 3 and <= 6 && name.All(char.IsAsciiLetter))
        {
            return name;
        }
        var sign = utcOffset < TimeSpan.Zero ? "-" : "+";
        var absolute = utcOffset.Duration();
        var numeric = sign + absolute.Hours.ToString("00", CultureInfo.InvariantCulture);
        if (absolute.Minutes != 0)
        {
            numeric += absolute.Minutes.ToString("00", CultureInfo.InvariantCulture);
        }
        return "<" + numeric + ">";
    }
}
