/*
 * Response listing the cleanup settings, each pairing an age and a section as strings rather than
 * as their enums.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.Cleanup;

public class GetCleanupSettingsResponse
{
    public GetCleanupSettingsResponse()
    {
        Settings = new List<CleanupSettingResponse>();
    }
    public List<CleanupSettingResponse> Settings { get; set; }

    public class CleanupSettingResponse
    {
        public string Age { get; set; }
        public string Section { get; set; }
    }
}
