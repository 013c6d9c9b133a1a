/*
 * Extension helpers that parse and format numbers with the invariant culture, so '.' is the
 * decimal separator on every machine.
 */
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Artemis.Common;

public static class ParsingExtensions
{
    /// <summary>
    /// Throws on null or unparsable text, unlike the Try variant.
    /// </summary>
    public static double ParseDoubleInvariant(this string doubleStr)
    {
        return double.Parse(doubleStr, CultureInfo.InvariantCulture);
    }

    public static bool TryParseDoubleInvariant(this string doubleStr, out double result)
    {
        // NumberStyles.Number accepts thousands separators such as "1,234.5" but rejects exponent
        // notation.
        return double.TryParse(doubleStr, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
    }

    public static string ToInvariantF2String(this double @double)
    {
        // F2 rounds to two decimals, so 3.14159 gives "3.14".
        return FormattableString.Invariant($"{@double:F2}");
    }

    public static string ToInvariantF1String(this double @double)
    {
        return FormattableString.Invariant($"{@double:F1}");
    }

    public static string ToInvariantString(this double @double)
    {
        return FormattableString.Invariant($"{@double}");
    }

    public static string ToInvariantString(this int @int)
    {
        return FormattableString.Invariant($"{@int}");
    }
}
