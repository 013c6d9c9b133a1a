/*
 * Response bundling a list of exercise result generations with the session state and the user data
 * model. It also carries the session id, lane, exercise id and exercise name those generations
 * belong to.
 */
using Artemis.Common.DataModels;
using RangeOperations.Common.Enums;
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class ExerciseRecoveryResponse
    {
        public ExerciseRecoveryResponse()
        {
            // Starts empty so consumers can iterate without a null check.
            Generations = new List<ExerciseResultGeneration>();
        }

        public List<ExerciseResultGeneration> Generations { get; set; }

        public UserSessionState SessionState { get; set; }

        public UserDataModel User { get; set; }

        public Guid SessionId { get; set; }
        public int Lane { get; set; }
        public Guid ExerciseId { get; set; }
        public string ExerciseName { get; set; }
    }

    /// <summary>
    /// Wraps the data of one generation as a single string.
    /// </summary>
    public class ExerciseResultGeneration
    {
        public string Data { get; set; }
    }
}
