/*
 * Request data for creating a flexible assignment list: a name, lanes as a single string, a
 * consumption type, an Intelligent flag and an optional From/To window.
 */
using RangeOperations.Common.Enums;
using System;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    public class CreateFlexibleAssignmentListRequest
    {
        /// <summary>
        /// Guid.Empty unless the caller supplies an id.
        /// </summary>
        public Guid AssignmentListId { get; set; } = Guid.Empty;
        public Guid? ParticipationGroupsOpenFormatCompetitionId { get; set; }
        public string Name { get; set; }
        public string Lanes { get; set; }
        /// <summary>
        /// Starts as AnyShot, so a request that omits the type still has one.
        /// </summary>
        public FlexibleListConsumptionType ConsumptionType { get; set; } = FlexibleListConsumptionType.AnyShot;
        public bool Intelligent { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
    }
}
