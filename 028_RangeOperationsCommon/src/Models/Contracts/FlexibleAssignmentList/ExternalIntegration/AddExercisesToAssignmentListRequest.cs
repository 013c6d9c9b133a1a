/*
 * Request that adds exercises for one member of an organization to an assignment list; each entry
 * names an exercise definition and assignment ids.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList.ExternalIntegration;

public class AddExercisesToAssignmentListRequest
{
    public AddExercisesToAssignmentListRequest()
    {
		ExercisesToAdd = new List<ExerciseItem>();
	}
	public Guid AssignmentListId { get; set; }
    public string MemberId { get; set; }
    public Guid OrganizationId { get; set; }
	public List<ExerciseItem> ExercisesToAdd { get; set; }

	public class ExerciseItem 
	{
		public Guid ExerciseDefinitionId { get; set; }
		/// <summary>
		/// Not initialized, so it stays null unless the caller sets it.
		/// </summary>
		public List<Guid> AssignmentIds { get; set; }
	}
}
