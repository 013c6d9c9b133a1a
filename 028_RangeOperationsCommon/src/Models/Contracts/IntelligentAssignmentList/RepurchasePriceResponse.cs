/*
 * Returns a repurchase price and a credit amount, plus an optional limit and optional usage count.
 */
namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class RepurchasePriceResponse
    {
        public decimal RepurchasePrice { get; set; }
        public decimal Credit { get; set; }
        public int? RepurchaseLimit { get; set; }
        public int? RepurchaseUsed { get; set; }
    }
}
