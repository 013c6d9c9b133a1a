/*
 * Response listing the flexible assignment lists, one Item each, with the list's name, lanes,
 * creation and modification times, flags, optional time window and consumption type.
 */
using RangeOperations.Common.Enums;
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    public class GetAllFlexibleAssignmentListsDescriptionResponse
    {
        /// <summary>
        /// Items starts as an empty list, so an empty result is an empty list rather than null.
        /// </summary>
        public GetAllFlexibleAssignmentListsDescriptionResponse() => Items = new List<Item>();

        public List<Item> Items { get; set; }

        public class Item
        {
            public Guid FlexibleLanesAssignmentId { get; set; }
            public string Name { get; set; }
            public string Lanes { get; set; }
            public DateTime DateCreated { get; set; }
            public DateTime DateModified { get; set; }
            public bool Applied { get; set; }
            public bool Intelligent { get; set; }
            /// <summary>
            /// From and To are nullable and independent of each other, so a list can have an open
            /// start, an open end, both or neither.
            /// </summary>
            public DateTime? From { get; set; }
            public DateTime? To { get; set; }
            public FlexibleListConsumptionType ConsumptionType { get; set; }
        }
    }
}
