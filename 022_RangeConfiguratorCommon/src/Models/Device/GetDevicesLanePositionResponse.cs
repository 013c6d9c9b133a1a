/*
 * Collects GetDeviceLanePositionResponse entries for several devices.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Device
{
    public class GetDevicesLanePositionResponse
    {
        
        /// <summary>
        /// Starts Positions as an empty list, so callers can Add to it without a null check.
        /// </summary>
        public GetDevicesLanePositionResponse()
        {
            Positions = new List<GetDeviceLanePositionResponse>();
        }
        public List<GetDeviceLanePositionResponse> Positions { get; set; }
    }
}
