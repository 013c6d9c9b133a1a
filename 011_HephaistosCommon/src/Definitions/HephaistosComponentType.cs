/*
 * Component kinds; Unknown is zero and so the default, and the others count up from one.
 */
namespace Hephaistos.Common.Definitions;

public enum HephaistosComponentType
{
    Unknown = 0,
    ScoreMethod,
    Target,
    Exercise,
    SubEvent,
    Ranker,
    ExerciseParameter,
    ExerciseSequence,
    PassValidator,
    CompetitionEvent
}
