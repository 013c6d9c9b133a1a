/*
 * Holds DHCP leases, each with host name, address, lease start and end, binding state and hardware
 * address, and exposes the leases whose state is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RangeConfigurator.Common.Models
{
    public class DhcpLeaseCollectionResponse
    {
        public IEnumerable<DhcpLeaseItemResponse> DhcpLeases { get; set; }

        /// <summary>
        /// Rebuilt as a new list on every read; the match is exact and case-sensitive, so a state
        /// of "Active" is left out.
        /// </summary>
        public IEnumerable<DhcpLeaseItemResponse> ActiveDhcpLeases => DhcpLeases.Where(x => x.BindingState.Equals("active")).ToList();

        public class DhcpLeaseItemResponse
        {
            public string ClientHostname { get; set; } = string.Empty;
            public string IpAddress { get; set; }
            public DateTime Starts { get; set; }
            public DateTime Ends { get; set; }
            public string BindingState { get; set; }
            public string HardwareAddress { get; set; }
        }
    }
}
