/*
 * Values start at 0, so an unset command defaults to SendDebugTimeOn.
 */
namespace NorroZa.Mqtt.Infrastructure.Models.StyxTimeCommand;

public enum StyxTimeCommandType
{
    SendDebugTimeOn = 0,
    SendDebugTimeOff = 1,
    SendDebugCommandTimeOn = 2,
    SendDebugCommandTimeOff = 3
}
