using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace Artemis.ServiceInteractionLibraries.AthleteMonitorControllLibrary
{
    /// <summary>
    /// Server library for AthleteMonitorControl implementation.
    /// Serves as central repository for initializing and accessing shared services.
    /// </summary>
    public class AthleteMonitorControlServerLibrary
    {
        /// <summary>
        /// Execute command action.
        /// Frontend sends command types with encapsulated payloads.
        /// </summary>
        public ServerServiceAction<ExecuteCommandActionContract> ExecuteCommandAction { get; private set; } = new ServerServiceAction<ExecuteCommandActionContract>(AthleteMonitorControlNaming.LibraryName, AthleteMonitorControlNaming.Objects.ExecuteCommandAction);
        
        /// <summary>
        /// Initializes all service objects with the communicator (synchronous version).
        /// </summary>
        /// <param name="communicator">The service server communicator.</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator)
        {
            ExecuteCommandAction.Initialize(communicator);
        }
    }
}
