/*
 * Enumerations for shot detection: the detection source, the quality of a calculated result, and
 * the shot kind.
 */
using RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection
{
    public enum DetectionTypeEnum
    {
        /// <summary>
        /// Being -1 shifts the later members to FrameHit 0, AcousticShot 1 and OpticalShot 2.
        /// </summary>
        Unspecified = -1,
        FrameHit,
        AcousticShot,
        OpticalShot
    }

    public enum CalculationResultQuality
    {
        Ok,
        BadAccuracy,
        Invalid,
        Ricochet, // Water, Snow
        OutsideTargetBox,
        SpeedTooHigh
    }

    public enum ShotTypeEnum
    {
        Shot2d = 0,
        SimpleDetection,
        Shot2dWithLightSignal
    }

}
