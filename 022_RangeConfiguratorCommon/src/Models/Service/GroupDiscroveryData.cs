/*
 * Holds FilteredServices, a list of strings.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Service
{
    public class GroupDiscroveryData
    {
        public List<string> FilteredServices { get; set; }
    }
}
