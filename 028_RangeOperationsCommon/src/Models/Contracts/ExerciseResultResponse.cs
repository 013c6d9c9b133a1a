/*
 * Describes the exercise result for one lane: exercise identity and current state, SVG strings and
 * shooter details. It also holds two result sections, grouping-and-zeroing and military, each with
 * its own list of shots. The outer response and both sections create their lists empty in their
 * constructors, so those lists are non-null after construction.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class ExerciseResultResponse
    {
        public ExerciseResultResponse()
        {
            Svgs = new();
        }

        /// <summary>
        /// Nullable, so a result can be sent without an exercise id.
        /// </summary>
        public Guid? ExerciseId { get; set; }

        public int Lane { get; set; }

        public List<string> Svgs { get; set; }

        public string ExerciseName { get; set; }

        public string CurrentExerciseState { get; set; }

        public ShooterResponse Shooter { get; set; }
        public class ShooterResponse
        {
            /// <summary>
            /// The shooter strings default to empty rather than null.
            /// </summary>
            public string ShooterId { get; set; } = string.Empty;
            public string DisplayName { get; set; } = string.Empty;
            public string Nation { get; set; } = string.Empty;
        }

        public GroupingAndZeroingExerciseResult GroupingAndZeroingResult { get; set; }
        public MilitaryExerciseResult MilitaryResult { get; set; }

        public class MilitaryExerciseResult
        {
            public MilitaryExerciseResult()
            {
                Shots = new();
            }
            public List<Shot> Shots { get; set; }
            /// <summary>
            /// Passed is carried as a string, not a bool.
            /// </summary>
            public string Passed { get; set; }
        }

        public class GroupingAndZeroingExerciseResult
        {
            public GroupingAndZeroingExerciseResult()
            {
                Shots = new();
            }

            public int NrOfShots { get; set; }
            public List<Shot> Shots { get; set; }
        }

        public class Shot
        {
            public string DirectionArrow { get; set; }
            /// <summary>
            /// Coordinates default to NaN rather than zero, so an unset position can be told apart
            /// from a hit at (0, 0); test for it with double.IsNaN, because NaN == NaN is false.
            /// </summary>
            public double XCoordinate { get; set; } = double.NaN;
            public double YCoordinate { get; set; } = double.NaN;
            public int ShotNumber { get; set; }
            public string Score { get; set; }
        }
    }
}
