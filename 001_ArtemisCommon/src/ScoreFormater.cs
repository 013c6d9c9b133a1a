/*
 * Turns a decimal score into whole, one-decimal or two-decimal text.
 */
namespace Artemis.Common;

using Artemis.Common.TypeDefinitions;

public static class ScoreFormater
{
    public static string FormatScore(decimal value, ScoreFormatEnum format)
    {
        // The int cast truncates, so 9.9 becomes "9". string.Format with no provider uses the
        // current culture's separator.
        return format switch
        {
            ScoreFormatEnum.IntegerScore => string.Format("{0}", (int)value),
            ScoreFormatEnum.TenthScore => string.Format("{0:F1}", value),
            ScoreFormatEnum.HundrethScore => string.Format("{0:F2}", value),
            _ => string.Format("{0}", value),
        };
    }
}
