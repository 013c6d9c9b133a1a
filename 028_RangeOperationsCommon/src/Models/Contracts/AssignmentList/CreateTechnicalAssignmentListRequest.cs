/*
 * Request body for a technical assignment list, with per-user items that place a user of an
 * organization on a lane with an exercise definition and an assignment.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.AssignmentList;

public class CreateTechnicalAssignmentListRequest
{
    public CreateTechnicalAssignmentListRequest()
    {
        UserItems = new List<CreateTechnicalAssignmentListUserItemRequest>();
    }

    public string ListName { get; set; }
    /// <summary>
    /// New lists start locked unless the caller sends false.
    /// </summary>
    public bool Locked { get; set; } = true;
    /// <summary>
    /// Stays Guid.Empty when the caller sends no id.
    /// </summary>
    public Guid AssignmentListId { get; set; } = Guid.Empty;
    public List<CreateTechnicalAssignmentListUserItemRequest> UserItems { get; set; }

    public class CreateTechnicalAssignmentListUserItemRequest
    {
        public string UserId { get; set; }
        public Guid OrganizationId { get; set; }
        public int Lane { get; set; }
        public Guid ExerciseDefinitionId { get; set; }
        public Guid AssignmentId { get; set; }
    }
}
