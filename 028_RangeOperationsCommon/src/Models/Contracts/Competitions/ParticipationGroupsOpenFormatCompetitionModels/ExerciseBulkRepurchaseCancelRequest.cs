/*
 * Request naming the items, by id, for a bulk repurchase cancellation; Items starts empty.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;

public class ExerciseBulkRepurchaseCancelRequest
{
    public ExerciseBulkRepurchaseCancelRequest()
    {
        Items = new List<Item>();
    }
	public List<Item> Items { get; set; }

	public class Item
	{
		public Guid ItemId { get; set; }
    }
}
