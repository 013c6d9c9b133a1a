/*
 * Control unit states with fixed numeric values; Undefined sits apart at 99, outside the
 * zero-to-eight run.
 */
namespace Artemis.Common.TypeDefinitions;

public enum ControlUnitStatusEnum
{
    Ready = 0,
    Stop = 1,
    Offline = 2,
    Discuss = 3,
    Attention = 4,
    Pause = 5,
    Show = 6,
    RecoveryInsideCu = 7,
    TargetNotReady = 8,
    Undefined = 99
}
