/*
 * Describes a nested collection of exercise definitions for JSON transport. A collection holds
 * named groups, and each group holds exercise definitions, each carrying a planned count, a
 * finished count, a comment and a suspendable flag.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace RangeOperations.Common.Models
{
    public class ActiveExerciseCollection
    {
        public Guid Id { get; set; } = Guid.Empty;

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// With System.Text.Json, this converter writes the enum as its member name rather than as
        /// its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ExerciseCollectionType Type { get; set; }

        public List<ExerciseDefinitionsGroup> Groups { get; set; } = new();
    }

    public class ExerciseDefinitionsGroup
    {
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// A group whose type is never set keeps the literal "Default".
        /// </summary>
        public string Type { get; set; } = "Default";

        public List<ExerciseDefinition> Exercises { get; set; } = new();
    }

    public class ExerciseDefinition
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Both link ids stay Guid.Empty until set.
        /// </summary>
        public Guid ExerciseAssignmentId { get; set; } = Guid.Empty;
        public Guid ExerciseResultId { get; set; } = Guid.Empty;
        public string Name { get; set; }
        public int Count { get; set; }
        public int Finished { get; set; }

        public string Comment { get; set; } = string.Empty;

        public bool Suspendable { get; set; }
    }
}
