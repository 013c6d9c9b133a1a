using Artemis.Common.TypeDefinitions;

namespace Artemis.Common.DataModels.ViewModels
{
    /// <summary>
    /// ViewModel compatible DTO of the shooting timer, for view modelling.
    /// </summary>
    public class TimerViewData
    {
        /// <summary>
        /// The time in seconds a shooting time is currently aiming for
        /// </summary>
        public uint TotalTimeInS { get; set; }
        /// <summary>
        /// Indicates whether the curren group is controlled by the clock (true) - when false no clock is seen 
        /// </summary>
        public bool IsRemoteControlled { get; set; }
        /// <summary>
        /// The time point the current time was started
        /// </summary>
        public DateTimeOffset StartTime { get; set; } = DateTimeOffset.MinValue;
        /// <summary>
        /// The state the timer is currently in (i.e. Stopped)
        /// </summary>
        public TimerViewState State { get; set; }
    }
}
