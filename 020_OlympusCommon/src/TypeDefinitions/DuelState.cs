/*
 * Duel states with explicit values from 0, not yet evaluated, to 3, finished.
 */
namespace Olympus.Common.TypeDefinitions
{
    public enum DuelState
    {
        NotYetEvaluated = 0,
        Intermediate = 1,
        InShootOff = 2,
        Finished = 3
    }
}
