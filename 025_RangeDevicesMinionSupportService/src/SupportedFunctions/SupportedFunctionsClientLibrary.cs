using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SupportedFunctions
{
    /// <summary>
    /// Implements SupportedFunctions interaction as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class SupportedFunctionsClientLibrary
    {
        /// <summary>
        /// Current state of the supported functions
        /// </summary>
        public ClientServiceState<SupportedFunctionsStateContract> Functions = new ClientServiceState<SupportedFunctionsStateContract>("SupportedFunctions", "Functions");

        /// <summary>
        /// Client module initialization for supported functions
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // The library and object names used at construction must equal those of
            // SupportedFunctionsServerLibrary, including case, or the client never pairs with the
            // server.
            Functions.Initialize(communicator);
        }
    }
}
