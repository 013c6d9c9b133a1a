/*
 * Holds a list of ServiceDetails named ServiceDetailses.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Service
{
    public class ServiceDiscroveryData
    {
        public List<ServiceDetails> ServiceDetailses { get; set; }
    }
}
