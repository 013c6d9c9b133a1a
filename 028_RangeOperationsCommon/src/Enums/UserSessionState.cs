/*
 * Two enums numbered from one, so a default zero matches no member.
 */
namespace RangeOperations.Common.Enums
{
    public enum UserSessionState
    {
        NotStarted = 1,
        Started = 2,
        Finished = 3
    }

    public enum UserSessionStateDataType
    {
        ExerciseResultData = 1,
        LaneData = 2
    }
}
