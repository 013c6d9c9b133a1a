using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SupportedFunctions
{
    /// <summary>
    /// Implements SupportedFunctions interaction by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class SupportedFunctionsServerLibrary
    {
        /// <summary>
        /// Current state of the supported functions
        /// </summary>
        public ServerServiceState<SupportedFunctionsStateContract> Functions = new ServerServiceState<SupportedFunctionsStateContract>("SupportedFunctions", "Functions");

        /// <summary>
        /// Server module initialization for the supported functions
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        /// <param name="initialState">initial state of the supported funcitons</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, SupportedFunctionsStateContract initialState)
        {
            // initialState becomes the first published value of the state; the names
            // "SupportedFunctions" and "Functions" must stay identical to the client library.
            Functions.Initialize(communicator, initialState);
        }
    }
}
