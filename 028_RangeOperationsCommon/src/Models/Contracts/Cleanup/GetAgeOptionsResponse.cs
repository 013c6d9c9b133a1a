/*
 * Response listing the cleanup age options as id and name strings; AgeOptions starts as an empty
 * list.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.Cleanup;

public class GetAgeOptionsResponse
{
    public GetAgeOptionsResponse()
    {
        AgeOptions = new List<AgeOption>();
    }
    public List<AgeOption> AgeOptions { get; set; }

    public class AgeOption
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
