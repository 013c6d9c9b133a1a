/*
 * Request giving a competition name and its CompetitionFormat value.
 */
using RangeOperations.Common.Enums;

namespace RangeOperations.Common.Models.Contracts.RangeCompetition
{
    public class CreateRangeCompetitionRequest
    {
        public string Name { get; set; }
        public CompetitionFormat Format { get; set; }
    }
}
