/*
 * String constants naming parameter result types; being compile-time constants, they can be used
 * in switch cases and attributes.
 */
namespace Artemis.ComponentLibrary.Common.Models.ParameterResults;

public static class ParameterResultTypes
{
    public const string MPI = "MPI";

    public const string ExtremeSpread = "ExtremeSpread";

    public const string GroupingZeroing = "GroupingZeroing";

    public const string BoundingBox = "BoundingBox";

    public const string Cloud = "Cloud";

    /// <summary>
    /// The only value here that differs from its member name, and it contains a space.
    /// </summary>
    public const string BestTeiler = "Bester Teiler";

    public const string Generic = "Generic";
}
