/*
 * Defines the competition formats, each tagged with an i18n key as its Description, and a helper
 * that maps such a key back to its format.
 */
using System.ComponentModel;
using Framework.Common.Extensions;

namespace RangeOperations.Common.Enums;

public enum CompetitionFormat
{
    [Description("i18n.Competition.Formats.ParticipationGroupsOpenFormat")]
    ParticipationGroupsOpenFormat = 1,

    [Description("i18n.Competition.Formats.LeagueTeamHeadToHeadFormat")]
    LeagueTeamHeadToHeadFormat = 2,

    [Description("i18n.Competition.Formats.RundenWettkampfFormat")]
    RundenWettkampfFormat = 3,
}

public static class CompetitionFormatHelpers
{
    /// <summary>
    /// Walks every format and compares the input with the text that GetDescription returns for it.
    /// Any input that matches no format falls back to ParticipationGroupsOpenFormat. For example,
    /// "i18n.Competition.Formats.RundenWettkampfFormat" yields RundenWettkampfFormat, while "x"
    /// yields the open format.
    /// </summary>
    public static CompetitionFormat MapDescriptionStringToEnum(string description)
    {
        var formats = System.Enum.GetValues(typeof(CompetitionFormat));
        foreach (CompetitionFormat format in formats)
        {
            if (description == format.GetDescription()) return format;
        }

        return CompetitionFormat.ParticipationGroupsOpenFormat;
    }
}
