/*
 * Request carrying an assignment list id and the ids of its ranking groups.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class UpdateRankingGroupsRequest
    {
        public UpdateRankingGroupsRequest()
        {
            // Starts empty, so a request can carry no ranking groups.
            Items = new List<Item>();
        }

        public Guid AssignmentListId { get; set; }
        public List<Item> Items { get; set; }

        public class Item
        {
            public Guid Id { get; set; }
        }
    }
}
