/*
 * Request naming the users, by member id and organization, whose assignments are looked up; Users
 * starts empty.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList.ExternalIntegration;

public class GetUserAssignmentsRequest
{
    public GetUserAssignmentsRequest()
    {
		this.Users = new List<UserItem>();
	}

    public List<UserItem> Users { get; set; }

	public class UserItem
    {
        public string MemberId { get; set; }
        public Guid OrganizationId { get; set; }
	}
}
