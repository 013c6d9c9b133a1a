/*
 * Response listing participation groups, each with the user filters attached to it. Both
 * constructors create empty lists, so a group without filters has an empty list.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class IntelligentAssignmentListUserFiltersResponse
    {
        public IntelligentAssignmentListUserFiltersResponse() =>
            Items = new List<ParticipationGroupItem>();

        public List<ParticipationGroupItem> Items { get; set; }
        public class ParticipationGroupItem
        {
            public ParticipationGroupItem() =>
                UserFilters = new List<UserFilterItem>();

            /// <summary>
            /// The group id, under this exact property name.
            /// </summary>
            public Guid ParticipationGroupIId { get; set; }
            public List<UserFilterItem> UserFilters { get; set; }
        }
        /// <summary>
        /// Declared beside ParticipationGroupItem, not inside it, and used by its UserFilters list.
        /// </summary>
        public class UserFilterItem
        {
            public Guid UserFilterId { get; set; }
            public string Name { get; set; }
        }
    }
}
