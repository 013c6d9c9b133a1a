/*
 * Response describing one technical assignment list and its lane entries, each naming a user,
 * their nation, their lane and an exercise.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.AssignmentList;

public class GetTechnicalAssignmentListResponse
{

    public GetTechnicalAssignmentListResponse()
    {
        UserItems = new List<GetTechnicalAssignmentListUserItemsResponse>();
    }
    public Guid AssignmentListId { get; set; }
    public string ListName { get; set; }
    public bool Locked { get; set; }
    public List<GetTechnicalAssignmentListUserItemsResponse> UserItems { get; set; }

    public class GetTechnicalAssignmentListUserItemsResponse
    {
        public string UserId { get; set; }
        /// <summary>
        /// Unlike the create request, the organization, assignment and exercise ids are nullable
        /// here, so an entry can lack them.
        /// </summary>
        public Guid? OrganizationId { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string NationName { get; set; }
        public int Lane { get; set; }
        public Guid? AssignmentId { get; set; }
        public Guid? ExerciseDefinitionId { get; set; }
        public string ExerciseName { get; set; }
        /// <summary>
        /// Set on an entry whose user was not found.
        /// </summary>
        public bool UserNotFound { get; set; }
    }
}
