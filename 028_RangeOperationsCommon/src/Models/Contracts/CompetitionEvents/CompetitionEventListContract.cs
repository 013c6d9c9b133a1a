/*
 * Wraps a list of competition events, initialized empty so the list is non-null.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.CompetitionEvents;

public class CompetitionEventListContract
{
    public List<CompetitionEventContract> Events { get; set; } = new List<CompetitionEventContract>();
}
