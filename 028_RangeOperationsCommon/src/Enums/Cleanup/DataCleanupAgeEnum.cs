/*
 * Lists the age choices for data cleanup; each value carries a short Description label, and the
 * values are not consecutive.
 */
using System.ComponentModel;

namespace RangeOperations.Common.Enums.Cleanup;

public enum DataCleanupAgeEnum
{
    [Description("Week")]
    OlderThanWeek = 2,
    [Description("Month")]
    OlderThanMonth = 3,
    [Description("Year")]
    OlderThanYear = 5,
}
