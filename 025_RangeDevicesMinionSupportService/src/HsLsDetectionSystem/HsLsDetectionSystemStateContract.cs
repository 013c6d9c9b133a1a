/*
 * Defines the detection system state shared between server and clients: sawtooth adjustment
 * progress plus an error text and code.
 */
namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.HsLsDetectionSystem
{
    public enum AdjustmentStateEnum
    {
        Uninitialized,
        Adjusting,
        Adjusted,
        AdjustmentFailed
    }

    public enum DetectionSystemErrorEnum
    {
        NoError,
        SensorsCovered
    }

    /// <summary>
    /// Supplies information about the detection system state 
    /// </summary>
    public class HsLsDetectionSystemStateContract
    {
        /// <summary>
        /// Not initialized explicitly, so it starts as Uninitialized, the enum's first value.
        /// </summary>
        public AdjustmentStateEnum SawtoothAdjustmentState { get; set; }
        public string CurrentError { get; set; } = string.Empty;
        public DetectionSystemErrorEnum CurrentErrorCode { get; set; } = DetectionSystemErrorEnum.NoError;
    }
}
