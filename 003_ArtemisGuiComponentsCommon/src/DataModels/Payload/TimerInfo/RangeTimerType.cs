/*
 * Range timer kinds numbered from 1, so the default value 0 matches no member.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.TimerInfo
{
    public enum RangeTimerType
    {
        Fixed = 1,
        Countdown = 2,
        Empty = 3
    }
}
