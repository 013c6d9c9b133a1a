/*
 * Response listing exercise definitions by id and name; Items starts as an empty list, so it is
 * non-null unless replaced.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.AssignmentList;

public class ExercisesInIntelligentAssignmentListResponse
{
    public ExercisesInIntelligentAssignmentListResponse()
    {
        Items = new List<Item>();
    }

    public List<Item> Items { get; set; }

    public class Item
    {
        public Guid ExerciseDefinitionId { get; set; }
        public string Name { get; set; }
    }
}
