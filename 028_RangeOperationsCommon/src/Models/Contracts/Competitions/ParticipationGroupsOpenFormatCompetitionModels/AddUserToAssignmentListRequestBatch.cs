/*
 * Groups several add-user requests into one call; the constructor starts Items as an empty list.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;

public class AddUserToAssignmentListRequestBatch
{
    public List<AddUserToAssignmentListRequest> Items { get; set; }

    public AddUserToAssignmentListRequestBatch()
    {
        Items = new List<AddUserToAssignmentListRequest>();
    }
}
