/*
 * Team selection options; a default TeamSelectionType is BestAthletes, since its value is 0.
 */
namespace Olympus.Common.TypeDefinitions;

public enum TeamSelectionType
{
    BestAthletes = 0,
    WorstAthletes = 1,
    AverageOfAll = 2
}
