using Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary;
using ServiceInteractions.Domain.ServiceTypes.Client;
using ServiceInteractions.Domain.Communicator;
using Artemis.ComponentLibrary.Common.Models;

namespace Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary
{
    /// <summary>
    /// Client library for AthleteMonitorStatus communication.
    /// Contains all service objects for AthleteMonitorStatus testability.
    /// </summary>
    public class AthleteMonitorStatusClientLibrary
    {
        /// <summary>
        /// Currently displayed errors.
        /// Server emits: CurrentlyDisplayedErrorsContract
        /// </summary>
        public ClientServiceState<AthleteMonitorStatusDefinitions.CurrentlyDisplayedErrorsContract> CurrentlyDisplayedErrors = new ClientServiceState<AthleteMonitorStatusDefinitions.CurrentlyDisplayedErrorsContract>(AthleteMonitorStatusDefinitions.AthleteMonitorStatusNaming.LibraryName, AthleteMonitorStatusDefinitions.AthleteMonitorStatusNaming.Objects.CurrentlyDisplayedErrors);

        /// <summary>
        /// Active special states.
        /// Server emits: ActiveSpecialStatesContract
        /// </summary>
        public ClientServiceState<AthleteMonitorStatusDefinitions.ActiveSpecialStatesContract> ActiveSpecialStates = new ClientServiceState<AthleteMonitorStatusDefinitions.ActiveSpecialStatesContract>(AthleteMonitorStatusDefinitions.AthleteMonitorStatusNaming.LibraryName, AthleteMonitorStatusDefinitions.AthleteMonitorStatusNaming.Objects.ActiveSpecialStates);

        /// <summary>
        /// Initializes all service objects with the communicator.
        /// </summary>
        /// <param name="communicator">The service client communicator.</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Both states are filled from the server's initial contracts, so the client needs no
            // defaults.
            CurrentlyDisplayedErrors.Initialize(communicator);
            // JuryCallActive stays false until the server publishes a value.
            ActiveSpecialStates.Initialize(communicator);
        }
    }
}
