/*
 * Request to update the base data of the range competition identified by Id.
 */
using RangeOperations.Common.Enums;
using System;

namespace RangeOperations.Common.Models.Contracts.RangeCompetition
{
    public class UpdateRangeCompetitionBaseDataRequest
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Lanes { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        /// <summary>
        /// Sent with the update like the other fields; it is not optional here and is the enum's
        /// default when not set.
        /// </summary>
        public FlexibleListConsumptionType ConsumptionType { get; set; }
    }
}
