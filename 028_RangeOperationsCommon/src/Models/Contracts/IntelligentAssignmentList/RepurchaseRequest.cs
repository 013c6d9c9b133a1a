/*
 * Repurchase requests for exercise items, singly or as a bulk list that starts empty.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class RepurchaseRequest
    {
        public Guid ExerciseItemId { get; set; }
        /// <summary>
        /// Defaults to 1, so a request that omits the count repurchases once.
        /// </summary>
        public int RepurchaseCount { get; set; } = 1;
    }

    public class RepurchaseRequestBulk
    {
        public RepurchaseRequestBulk()
        {
            Requests = new List<RepurchaseRequest>();
        }

        public List<RepurchaseRequest> Requests { get; set; }
    }
}
