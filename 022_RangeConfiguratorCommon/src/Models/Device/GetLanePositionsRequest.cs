/*
 * Carries a list of MAC addresses for a batch lane position lookup.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Device
{
    public class GetLanePositionsRequest
    {
        public List<string> MacAddresses { get; set; }
    }
}
