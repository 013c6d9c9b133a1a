/*
 * One named test, with its state, a success flag and an error list.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.SystemChecks
{
    public class SystemCheckFieldCellServiceTestDataModel
    {
        public string Name { get; set; }

        public SystemCheckTestStateContractEnum State { get; set; }

        public bool TestSuccess { get; set; }

        public List<SystemCheckFieldTestErrorModel> Errors { get; set; } = new List<SystemCheckFieldTestErrorModel>();

        /// <summary>
        /// The values are 0, 1, 2 and 4; no member has the value 3, so a cast from 3 gives an
        /// unnamed value.
        /// </summary>
        public enum SystemCheckTestStateContractEnum
        {
            NotStarted,
            InProgress,
            Finished = 2,
            Aborted = 4
        }
    }
}
