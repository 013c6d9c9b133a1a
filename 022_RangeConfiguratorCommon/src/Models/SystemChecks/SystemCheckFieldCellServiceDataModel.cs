/*
 * Test results for one service at a lane and position.
 */
using System.Collections.Generic;
using System.Linq;

namespace RangeConfigurator.Common.Models.SystemChecks
{
    public class SystemCheckFieldCellServiceDataModel
    {
        public string ServiceName { get; set; }
        public int Lane { get; set; }
        public string Position { get; set; }
        public List<SystemCheckFieldCellServiceTestDataModel> Tests { get; set; } = new List<SystemCheckFieldCellServiceTestDataModel>();
        
        /// <summary>
        /// False when Tests is null or empty; Tests starts as an empty list.
        /// </summary>
        public bool HasAnyTests => Tests?.Any() == true;
    }
}
