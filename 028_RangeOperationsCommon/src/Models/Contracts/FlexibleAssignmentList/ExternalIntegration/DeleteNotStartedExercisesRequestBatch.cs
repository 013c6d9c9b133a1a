/*
 * Batch form of the not-started deletion, with one assignment list id at the top and per-member
 * items. Each item has an organization and an optional exercise definition, and Items starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList.ExternalIntegration;

public class DeleteNotStartedExercisesRequestBatch
{
    public DeleteNotStartedExercisesRequestBatch()
    {
        Items = new List<ItemToDelete>();
    }

    public List<ItemToDelete> Items { get; set; }
	public Guid AssignmentListId { get; set; }

	public class ItemToDelete
    {
        public string MemberId { get; set; }
        public Guid OrganizationId { get; set; }
        public Guid? ExerciseDefinitionId { get; set; }
    }
}
