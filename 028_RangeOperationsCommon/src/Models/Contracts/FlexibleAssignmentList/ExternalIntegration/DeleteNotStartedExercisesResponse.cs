/*
 * Response listing the ids of deleted assignments, each wrapped in an Item; the list starts empty.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList.ExternalIntegration;

public class DeleteNotStartedExercisesResponse
{
	public DeleteNotStartedExercisesResponse()
	{
		DeletedAssignmentIds = new List<Item>();
	}
	public List<Item> DeletedAssignmentIds { get; set; }

	public class Item
	{
		public Guid DeletedAssignmentId { get; set; }
	}
}
