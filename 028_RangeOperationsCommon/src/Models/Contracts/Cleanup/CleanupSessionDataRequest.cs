namespace RangeOperations.Common.Models.Contracts.Cleanup;

/// <summary>
/// Request to clean up stored session data; sent by CleanupData.
/// </summary>
public class CleanupSessionDataRequest
{
}
