/*
 * Returns the base data of a range competition: identity, name, description, lanes, optional time
 * window, active flag and consumption type.
 */
using RangeOperations.Common.Enums;
using System;

namespace RangeOperations.Common.Models.Contracts.RangeCompetition
{
    public class RangeCompetitionBaseDataResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Lanes { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Uses the same enum as the flexible assignment list contracts.
        /// </summary>
        public FlexibleListConsumptionType ConsumptionType { get; set; }
    }
}
