/*
 * Health report received from the resource server: a host name, a list of check details that may
 * nest further checks, and an overall status derived from the top-level details.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Diagnostics.HealthChecks;

namespace ResourceServer.Client.Models
{
    public class HealthCheckResponse
    {
        public string HostName { get; set; }

        public HealthStatus Status
        {
            get
            {
                // Any top-level detail not Healthy, including Degraded, makes the whole Unhealthy.
                // An empty Details list counts as Healthy. Nested InternalHealthChecks are not
                // consulted.
                var isHealthy = Details.All(x => x.Status == HealthStatus.Healthy);
                return isHealthy ? HealthStatus.Healthy : HealthStatus.Unhealthy;
            }
        }

        public IEnumerable<HealthCheckDetail> Details { get; set; } = new List<HealthCheckDetail>(0);

        public class HealthCheckDetail
        {
            public HealthCheckDetail()
            {
                Details = new List<string>();
                InternalHealthChecks = new List<HealthCheckDetail>();
            }

            public string HealthCheck { get; set; }
            public HealthStatus Status { get; set; }
            public string Description { get; set; }
            public IEnumerable<string> Details { get; set; }
            public IEnumerable<HealthCheckDetail> InternalHealthChecks { get; set; }
        }
    }
}
