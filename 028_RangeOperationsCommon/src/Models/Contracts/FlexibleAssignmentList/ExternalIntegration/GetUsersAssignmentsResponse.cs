/*
 * Response nesting users, their assignment lists, each list's exercises and each exercise's
 * assignments. Every level creates its child list in its constructor, so the tree can be built
 * without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList.ExternalIntegration;

public class GetUsersAssignmentsResponse
{
    public GetUsersAssignmentsResponse()
    {
		this.Users = new List<UserItem>();
	}

	public List<UserItem> Users { get; set; }


    public class UserItem
    {
        public UserItem()
        {
			AssignmentLists = new List<AssignmentListItem>();
		}

        public string MemberId { get; set; }
        public Guid OrganizationId { get; set; }
        public List<AssignmentListItem> AssignmentLists { get; set; }
    }

	public class AssignmentListItem
	{
		public AssignmentListItem() 
		{
			Exercises = new List<ExerciseItem>();
		}

		public Guid AssignmentListId { get; set; }
		public string Name { get; set; }
		public bool Active { get; set; }
		/// <summary>
		/// Lanes stay as text here rather than parsed numbers.
		/// </summary>
		public string Lanes { get; set; }

		public List<ExerciseItem> Exercises { get; set; }
	}

	public class ExerciseItem
	{
		public ExerciseItem() 
		{
			Assignments = new List<AssignmentItem>();
		}

		public Guid ExerciseDefinitionId { get; set; }
		/// <summary>
		/// Count and FinishedCount are computed on each read from Assignments. Three assignments
		/// with one finished give 3 and 1, and an empty list gives 0 and 0.
		/// </summary>
		public int Count => Assignments.Count;
		public int FinishedCount => Assignments.Count(a => a.Finished);
		public List<AssignmentItem> Assignments { get; set; }
	}

	public class AssignmentItem
	{
		public Guid AssignmentId { get; set; }
		public bool Finished { get; set; }
	}
}
