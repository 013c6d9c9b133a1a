/*
 * Describes a field test grid: lane numbers, position names, unsupported services, per-cell
 * service results, whether a field test is in progress, and a nullable last run time.
 */
using System;
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.SystemChecks
{
    public class SystemCheckFieldLayoutModel
    {
        public IEnumerable<int> Lanes { get; set; }
        public IEnumerable<string> Positions { get; set; }
        public IEnumerable<SystemCheckNotSupportedServiceModel> NotSupportedServices { get; set; }
        public bool FieldTestInProgress { get; set; }
        public DateTime? LastRun { get; set; }
        public IEnumerable<SystemCheckFieldCellServiceDataModel> Services { get; set; }
    }
}
