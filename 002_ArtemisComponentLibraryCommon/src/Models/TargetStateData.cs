using RangeDevices.Common.DeviceInterfaces;
using Hephaistos.Common.ResultData;

namespace Artemis.ComponentLibrary.Common.Models
{
    /// <summary>
    /// Base state of a target device; the picture id starts as Guid.Empty and the lifter state as
    /// Unknown until a device reports in.
    /// </summary>
    public class TargetStateData : HephaistosResultData
    {
        /// <summary>
        /// Id of target - drives and position
        /// </summary>
        public int TargetIdent { get; set; }

        /// <summary>
        /// Target picture guid
        /// </summary>
        public Guid TargetPictureId { get; set; } = Guid.Empty;

        /// <summary>
        /// If initial target lifter position is connected
        /// </summary>
        public bool TargetLifterConnected { get; set; }

        /// <summary>
        /// State of the Target lifter
        /// </summary>
        public TargetLifterState CurrentTargetLifterState { get; set; } = TargetLifterState.Unknown;

        /// <summary>
        /// Target lifter position
        /// </summary>
        public TargetLifterPositions CurrentTargetLifterPosition { get; set; }
    }
}
