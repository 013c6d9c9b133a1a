/*
 * Request that imports an assignment list by name, from items that each place a user of an
 * organization on a lane with an exercise definition.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.AssignmentList;

public class ImportAssignmentListRequest
{
    public ImportAssignmentListRequest()
    {
        Items = new List<ImportAssignmentListItemRequest>();
    }

    public string AssignmentListName { get; set; }
    public List<ImportAssignmentListItemRequest> Items { get; set; }
}

/// <summary>
/// Unlike the technical list items, this item carries no assignment id.
/// </summary>
public class ImportAssignmentListItemRequest
{
    public string UserId { get; set; }
    public Guid OrganizationId { get; set; }
    public int Lane { get; set; }
    public Guid ExerciseDefinitionId { get; set; }
}
