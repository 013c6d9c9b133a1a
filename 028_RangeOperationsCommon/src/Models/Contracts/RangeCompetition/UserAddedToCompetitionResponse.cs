/*
 * Returns the participation group a user was added to, singly or as a batch list of nullable ids.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.RangeCompetition
{
    public class UserAddedToCompetitionResponse
    {
        /// <summary>
        /// Nullable, so a response can carry no group id.
        /// </summary>
        public Guid? ParticipationGroupId { get; set; }
    }

    public class UserAddedToCompetitionResponseBatch
    {
        public UserAddedToCompetitionResponseBatch()
        {
            // Starts empty, and entries can be null, one per user in the batch.
            ParticipationGroupIds = new List<Guid?>();
        }

        public List<Guid?> ParticipationGroupIds { get; set; }
    }
}
