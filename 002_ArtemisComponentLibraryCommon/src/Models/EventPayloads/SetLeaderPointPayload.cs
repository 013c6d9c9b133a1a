/*
 * Undefined is -1, so Off is 0, and a new payload's NewState defaults to Off, not Undefined.
 */
namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public enum LeaderPointState
    {
        Undefined = -1,
        Off, NotComparableYet, Leading, Behind, Won, Lost, Draw
    }
    public class SetLeaderPointPayload
    {
        public LeaderPointState NewState { get; set; }
    }
}
