/*
 * Request to copy an intelligent assignment list under a new name, lanes and optional From/To
 * window.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class CopyIntelligentAssignmentListRequest
    {
        public Guid AssignmentListId { get; set; }

        public string Name { get; set; }

        public string Lanes { get; set; }

        public DateTime? From { get; set; }

        public DateTime? To { get; set; }
    }
}
