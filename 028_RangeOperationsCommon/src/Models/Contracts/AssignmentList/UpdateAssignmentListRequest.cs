/*
 * Requests for changing assignment lists: lane items for an existing list, and renames of flexible
 * or technical lists.
 */
using System;
using System.Collections.Generic;
using RangeOperations.Common.Enums;

namespace RangeOperations.Common.Models.Contracts.AssignmentList;

public class UpdateAssignmentListRequest
{
    public UpdateAssignmentListRequest()
    {
        Items = new List<Item>();
    }
	public Guid AssignmentListId { get; set; }
    public List<Item> Items { get; set; }

	/// <summary>
	/// Every id here is nullable, so an item may carry only a lane.
	/// </summary>
	public class Item
	{
		public int Lane { get; set; }
		public string UserId { get; set; }
		public Guid? OrganizationId { get; set; }
		public Guid? ExerciseDefinitionId { get; set; }
		public Guid? AssignmentId { get; set; }
	}
}

public class UpdateFlexibleAssignmentListNameRequest
{
    public string Name { get; set; }
    public string Lanes { get; set; }
    /// <summary>
    /// Defaults to None, the enum's zero value, when not set.
    /// </summary>
    public FlexibleListConsumptionType ConsumptionType { get; set; }
}

public class UpdateTechnicalAssignmentListNameRequest
{
	public string Name { get; set; }
}
