using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

namespace Artemis.ServiceInteractionLibraries.AthleteMonitorControllLibrary
{
    /// <summary>
    /// Client library for AthleteMonitorControl communication.
    /// Contains actions for triggering server commands from the frontend.
    /// </summary>
    public class AthleteMonitorControlClientLibrary
    {
        
        private IServiceClientCommunicator? _communicator;
        
        /// <summary>
        /// Execute command action.
        /// Frontend sends command types with encapsulated payloads.
        /// </summary>
        public ClientServiceAction<ExecuteCommandActionContract> ExecuteCommandAction { get; private set; } = new ClientServiceAction<ExecuteCommandActionContract>(AthleteMonitorControlNaming.LibraryName, AthleteMonitorControlNaming.Objects.ExecuteCommandAction);
        

        /// <summary>
        /// Sends a command to reset the Artemis component's logout timer.
        /// </summary>
        public void SendResetAutologoutTimerCommand()
        {
            // Commands are sent only after InitializeWithCommunicator has stored a communicator.
            // Before that, the call does nothing and raises no error.
            if (_communicator != null)
            {
                // Send command with CommandType = ResetLogoutTimer
                ExecuteCommandAction.SetActionList(
                [
                    new ServiceActionContract<ExecuteCommandActionContract>()
                    {
                        // Immediate mode makes the server act on the reset as soon as it arrives,
                        // not at a scheduled time.
                        Mode = TimedMode.Immediate,
                        Properties = new ExecuteCommandActionContract()
                        {
                            CommandType = AthleteMonitorCommandTypes.ResetLogoutTimer
                        }
                    }
                ]);
            }
        }

        /// <summary>
        /// Initializes all service objects with the communicator.
        /// </summary>
        /// <param name="communicator">The service client communicator.</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // The field is kept so SendResetAutologoutTimerCommand can tell whether initialization
            // has happened.
            _communicator = communicator;
            
            // The action must be initialized before SendResetAutologoutTimerCommand can deliver
            // anything.
            ExecuteCommandAction.Initialize(_communicator);
        }
    }
}
