/*
 * Result data snapshot of a running target, holding picture ids for the left and right sweep (both
 * empty by default), a status starting as not connected, and the current speed.
 */
using RangeDevices.Common.DeviceInterfaces;
using Artemis.Common.TypeDefinitions;
using Hephaistos.Common.ResultData;

namespace Artemis.ComponentLibrary.Common.Models
{
    public class RunningTargetStateData : HephaistosResultData
    {
        public Guid TargetPictureIdLeftSweep { get; set; } = Guid.Empty;

        public Guid TargetPictureIdRightSweep { get; set; } = Guid.Empty;       

        public RunningTargetStatus CurrentStatus { get; set; } = RunningTargetStatus.NotConnected;

        public RunningTargetSpeed CurrentSpeed { get; set; }
    }
}
