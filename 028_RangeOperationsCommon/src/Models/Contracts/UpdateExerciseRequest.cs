/*
 * Request carrying the fields of one exercise record: ids, name, an optional lane and competition
 * shot count, data, comment and user-specific data.
 */
using System;

namespace RangeOperations.Common.Models.Contracts
{
    public class UpdateExerciseRequest
    {
        public Guid Id { get; set; }

        public Guid SessionId { get; set; }

        public string ExerciseName { get; set; }

        public Guid ExerciseId { get; set; }

        /// <summary>
        /// Lane and NrOfCompetitionShots are nullable, so either may be left out.
        /// </summary>
        public int? Lane { get; set; }

        public int? NrOfCompetitionShots { get; set; }

        public string Data { get; set; }

        public string Comment { get; set; }

        public string UserSpecificData { get; set; }
    }
}
