/*
 * Extends the target state with a target hider status that starts as not connected.
 */
using RangeDevices.Common.DeviceInterfaces;

namespace Artemis.ComponentLibrary.Common.Models
{
    public class TargetHiderStateData : TargetStateData
    {
        public TargetHiderStatus TargetHiderState { get; set; } = TargetHiderStatus.NotConnected;
    }
}
