/*
 * Request naming a cleanup section together with a date.
 */
using System;
using RangeOperations.Common.Enums.Cleanup;

namespace RangeOperations.Common.Models.Contracts.Cleanup;

public class CleanupRequest
{
    public DataCleanupSectionEnum CleanupSection { get; set; }
    public DateTime Date { get; set; }
}
