using RangeDevices.MinionSupport.ServiceInteractionLibraries.MinionStateMachine;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.MinionStateMachine
{
    /// <summary>
    /// High-level state machine states that control overall device operation mode.
    /// </summary>
    public enum MinionStateMachineEnum
    {
        /// <summary>
        /// Device is in uninitialized state, not ready for operation. This is the initial state when device starts.
        /// </summary>
        Uninitialized,

        /// <summary>
        /// Device is starting up and initializing components.
        /// </summary>
        Startup,

        /// <summary>
        /// Device is fully operational and ready for normal operation.
        /// </summary>
        Operational,

        /// <summary>
        /// Device operation is paused. Certain operations may be suspended but device remains powered.
        /// </summary>
        Pause,

        /// <summary>
        /// Device has encountered an error condition.
        /// </summary>
        Error,

        /// <summary>
        /// Device is performing system checks to verify functionality.
        /// </summary>
        SystemCheck

    }

    /// <summary>
    /// Enumeration of system components that can request state machine inhibition or resume operations.
    /// </summary>
    public enum StateMachineUserEnum
    {
        /// <summary>
        /// No specific user.
        /// </summary>
        Undefined = -1,

        /// <summary>
        /// Main application component.
        /// </summary>
        Application,

        /// <summary>
        /// Range configuration component.
        /// </summary>
        RangeConfigurator,

        /// <summary>
        /// Didrom component.
        /// </summary>
        Didrom,
        
        /// <summary>
        /// Time management component.
        /// </summary>
        Time,
        
        /// <summary>
        /// Brownout detection component.
        /// </summary>
        BrownoutDetector,
        
        /// <summary>
        /// MQTT client component.
        /// </summary>
        MqttClient,

        /// <summary>
        /// Master FPGA communication component.
        /// </summary>
        MasterFpga
    }
}
