/*
 * Response summarizing technical assignment lists, one item per list, with lock state, a distance
 * as text and timestamps. Items starts empty, so callers can add to it without a null check.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.AssignmentList;

public class GetAllTechnicalAssignmentListsDescriptionResponse
{
    public GetAllTechnicalAssignmentListsDescriptionResponse()
    {
		Items = new List<Item>();
	}
    public List<Item> Items { get; set; }

	public class Item {
		public Guid TechnicalAssignmentId { get; set; }
		public string ListName { get; set; }
		public bool Locked { get; set; }
		public string Distance { get; set; }
		public DateTime DateCreated { get; set; }
		public DateTime DateModified { get; set; }
	}
}
