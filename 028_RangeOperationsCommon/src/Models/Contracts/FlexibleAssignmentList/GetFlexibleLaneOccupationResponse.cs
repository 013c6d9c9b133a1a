/*
 * Response holding lane numbers as ints, starting as an empty list.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    public class GetFlexibleLaneOccupationResponse
    {
        public GetFlexibleLaneOccupationResponse() => Lanes = new List<int>();

        public List<int> Lanes { get; set; }
    }
}
