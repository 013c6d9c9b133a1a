/*
 * Session exercise record whose equality and hash code use only SessionId, Lane and ExerciseId, so
 * records that differ only in name, data, counts or dates compare equal.
 */
using Artemis.Common.DataModels;
using System;

namespace RangeOperations.Common.Models
{
    public class SessionLaneExerciseModel
    {
        public Guid SessionId { get; set; }
        public int Lane { get; set; }
        public Guid ExerciseId { get; set; }
        public string ExerciseName { get; set; }
        public string Comment { get; set; }
        public string ResultData { get; set; }
        public int ShotsCount { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime SessionStartDate { get; set; }
        public string Data { get; set; }
        public override int GetHashCode()
        {
            // XOR of the three hashes; equal objects share all three values and so hash the same.
            return SessionId.GetHashCode() ^ Lane.GetHashCode() ^ ExerciseId.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The as cast yields null for any other type, which makes Equals return false.
            SessionLaneExerciseModel? otherObj = obj as SessionLaneExerciseModel;

            return otherObj != null && otherObj.Lane == Lane && otherObj.ExerciseId == ExerciseId && otherObj.SessionId == SessionId;
        }
    }
}
