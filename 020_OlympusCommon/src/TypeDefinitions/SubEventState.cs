/*
 * Sub-event states. Inactive is -1, so the enum's default value 0 is NotYetStarted.
 */
namespace Olympus.Common.TypeDefinitions
{
    public enum SubEventState
    {
        Inactive = -1,
        NotYetStarted = 0,
        InSighting = 1,
        InCompetition = 2,
        InShootOff = 3,
        Finished = 4,
        InRelayBreak = 5
    }
}
