using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace Artemis.ServiceInteractionLibraries.ExerciseControllerLibrary
{
    /// <summary>
    /// Client library for ExerciseController print functionality.
    /// Contains event for receiving print data.
    /// </summary>
    public class ExerciseControllerClientLibrary
    {
        private IServiceClientCommunicator? _communicator;

        /// <summary>
        /// Event for receiving print data.
        /// Server publishes events containing print messages.
        /// </summary>
        public ClientServiceEvent<PrintDataContract> PrintStreamEvent { get; private set; } = new ClientServiceEvent<PrintDataContract>(ExerciseControllerNaming.LibraryName, ExerciseControllerNaming.Objects.PrintStream);

        /// <summary>
        /// Initializes the library with the communicator.
        /// Only initializes communicator - call SubscribeToPrintStream() to actually initialize the event tunnel.
        /// </summary>
        /// <param name="communicator">The service client communicator.</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Only the communicator is stored here; the event tunnel is opened later, on demand,
            // by SubscribeToPrintStream.
            _communicator = communicator;
        }

        /// <summary>
        /// Subscribes to the print stream event.
        /// </summary>
        public void SubscribeToPrintStream()
        {
                // This uses the communicator stored by InitializeWithCommunicator, so it must be
                // called after that method. Until it is called, no print events reach this client.
                PrintStreamEvent.Initialize(_communicator);
        }
    }

    /// <summary>
    /// Contract for print data events published by ExerciseController.
    /// </summary>
    public class PrintDataContract
    {
        /// <summary>
        /// Print message string.
        /// </summary>
        public string PrintData { get; set; } = string.Empty;
    }
}
