/*
 * A service name, its groups, and a bool Status, unlike the int Status on Device.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Service
{
    public class ServiceWithGroups
    {
        public string Name { get; set; }

        public List<string> Groups { get; set; }

        public bool Status { get; set; }
    }
}
