/*
 * Request that pairs a cleanup age with a section, both as enum values.
 */
using RangeOperations.Common.Enums.Cleanup;

namespace RangeOperations.Common.Models.Contracts.Cleanup;

public class SaveCleanupSettingRequest
{
    public DataCleanupAgeEnum CleanupAge { get; set; }
    public DataCleanupSectionEnum CleanupSection { get; set; }
}
