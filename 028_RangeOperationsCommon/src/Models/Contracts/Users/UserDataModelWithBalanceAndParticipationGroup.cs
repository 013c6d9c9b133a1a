/*
 * Extends UserDataModel with a participation group id and name, a user item id, a decimal balance
 * and a list of exercise items from the assignment list contract.
 */
using Artemis.Common.DataModels;
using RangeOperations.Common.Models.Contracts.IntelligentAssignmentList;
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.Users
{
    public class UserDataModelWithBalanceAndParticipationGroup : UserDataModel
    {
        public UserDataModelWithBalanceAndParticipationGroup()
        {
            // Starts the exercise list empty, so it is non-null after construction.
            ExerciseInfo = new();
        }

        public Guid ParticipationGroupId { get; set; }

        public string ParticipationGroupName { get; set; }

        public Guid UserItemId { get; set; }

        /// <summary>
        /// Decimal keeps the balance in exact base-10 arithmetic rather than binary floating point.
        /// </summary>
        public decimal Balance { get; set; }

        public List<GetIntelligentAssignmentListContract.GetIntelligentAssignmentListExerciseItemsContract> ExerciseInfo { get; set; }
    }
}
