/*
 * A list of Service objects with a NumberOfServices count that is set separately.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Service
{
    public class ServiceByName
    {
        public int NumberOfServices { get; set; }

        public List<Service> Services { get; set; }
    }
}
