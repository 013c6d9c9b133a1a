/*
 * Holds competitions, each with an id, a name, a date span and a list of ExerciseDefinition; both
 * lists are initialized empty.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.Competitions;

public class CompetitionCollection
{
    public List<CompetitionDefinition> Competitions { get; set; }= new List<CompetitionDefinition>();
}

public class CompetitionDefinition {
    public Guid Id { get; set; }
    public string Name { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }

    public List<ExerciseDefinition> Exercises { get; set; } = new List<ExerciseDefinition>();
}
