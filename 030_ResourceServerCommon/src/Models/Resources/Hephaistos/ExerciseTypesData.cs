/*
 * Lists exercise types, each with id, name and distance description; the constructor starts
 * Exercises empty, so readers can iterate without a null check.
 */
using System;
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.Hephaistos
{
    public class ExerciseTypesData
    {
        public ExerciseTypesData()
        {
            Exercises = new List<ExerciseType>();
        }

        public List<ExerciseType> Exercises { get; set; }

        public class ExerciseType
        {
            public Guid Id { get; set; }

            public string Name { get; set; }

            public string DistanceDescription { get; set; }
        }
    }
}
