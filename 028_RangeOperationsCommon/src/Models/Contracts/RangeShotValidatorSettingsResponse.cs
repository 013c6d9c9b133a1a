/*
 * Validator settings whose defaults, when unset, are active, redeclaring enabled and a 4800 ms
 * timeout.
 */
namespace RangeOperations.Common.Models.Contracts
{
    public class RangeShotValidatorSettingsResponse
    {
        public bool Active { get; set; } = true;
        public bool RedeclareCrossShotsIfApplicable { get; set; } = true;
        public int EventNetworkTimeoutInMs { get; set; } = 4800;
    }

}
