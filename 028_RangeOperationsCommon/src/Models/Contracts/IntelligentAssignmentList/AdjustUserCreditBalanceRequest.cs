/*
 * Request to change the credit balance of one user in one organization on an assignment list by
 * the amount in AddToBalance.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class AdjustUserCreditBalanceRequest
    {
        public Guid AssignmentListId { get; set; }
        public string UserId { get; set; }
        public Guid OrganizationId { get; set; }
        /// <summary>
        /// A decimal amount passed as given; the type itself accepts negative values.
        /// </summary>
        public decimal AddToBalance { get; set; }
    }
}
