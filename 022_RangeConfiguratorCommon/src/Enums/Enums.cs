/*
 * Groups the shared enums inside one static class, so callers write names such as
 * Enums.ServiceType or bring them in with using static.
 */
namespace RangeConfigurator.Common.Enums
{
    public static class Enums
    {

        public enum ServiceType
        {
            Target,
            LaneScoreboard,
            StyxLonConverter,
            Bd95,
            ServerService,
            ControlUnit,
            RangeScoreboard,
            RangeControlStation,
            TargetMover,
            TargetHider,
            ShotSensor,
            TargetChanger,
            Tcu
        }

        public enum WizardGroupPrefixes
        {
            Lane_,
            LonSegment_,
            TcuGroup_
        }

        public enum ResponseStatus
        {
            Error,
            Success
        }

        public enum DeviceStatus
        {
            /// <summary>
            /// Explicit values let a signed integer map straight to a status: -1 is not working, 0
            /// is partial and 1 is working.
            /// </summary>
            NotWorking = -1,
            PartialyWorking = 0,
            Working = 1

        }

        public enum ServiceStatus
        {
            NotWorking = -1,
            WithWarnings = 0,
            Working = 1
        }

        public enum GroupTypes
        {
            /// <summary>
            /// Later members count up from Device = 1, so Service is 2 and Group is 3.
            /// </summary>
            Device = 1,
            Service,
            Group
        }

        public enum ConnectionType
        {
            SignalR = 1,
            MQTT = 2
        }
    }
}
