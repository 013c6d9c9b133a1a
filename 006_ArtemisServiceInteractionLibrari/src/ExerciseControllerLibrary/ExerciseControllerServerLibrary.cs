using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace Artemis.ServiceInteractionLibraries.ExerciseControllerLibrary
{
    /// <summary>
    /// Server library for ExerciseController print functionality.
    /// Contains event for sending print data.
    /// </summary>
    public class ExerciseControllerServerLibrary
    {
        /// <summary>
        /// Event for sending print data.
        /// Publishes events containing print messages to all subscribers.
        /// </summary>
        public ServerServiceEvent<PrintDataContract> PrintStreamEvent = new ServerServiceEvent<PrintDataContract>(ExerciseControllerNaming.LibraryName, ExerciseControllerNaming.Objects.PrintStream);

        /// <summary>
        /// Initializes the library with the communicator.
        /// </summary>
        /// <param name="communicator">The service server communicator.</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator)
        {
            // After this, PrintStreamEvent publishes to clients that called
            // SubscribeToPrintStream.
            PrintStreamEvent.Initialize(communicator);
        }
    }
}
