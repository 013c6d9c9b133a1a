using ServiceInteractions.Domain.ServiceTypes.Server;
using ServiceInteractions.Domain.Communicator;
using Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary;
using Artemis.ComponentLibrary.Common.Models;

namespace Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary
{
    /// <summary>
    /// Server library for AthleteMonitorStatus implementation.
    /// Serves as central repository for initializing and accessing shared services.
    /// </summary>
    public class AthleteMonitorStatusServerLibrary
    {
        /// <summary>
        /// Currently displayed errors.
        /// Server emits: CurrentlyDisplayedErrorsContract
        /// </summary>
        public ServerServiceState<AthleteMonitorStatusDefinitions.CurrentlyDisplayedErrorsContract> CurrentlyDisplayedErrors = new ServerServiceState<AthleteMonitorStatusDefinitions.CurrentlyDisplayedErrorsContract>(AthleteMonitorStatusDefinitions.AthleteMonitorStatusNaming.LibraryName, AthleteMonitorStatusDefinitions.AthleteMonitorStatusNaming.Objects.CurrentlyDisplayedErrors);

        /// <summary>
        /// Active special states.
        /// Server emits: ActiveSpecialStatesContract
        /// </summary>
        public ServerServiceState<AthleteMonitorStatusDefinitions.ActiveSpecialStatesContract> ActiveSpecialStates = new ServerServiceState<AthleteMonitorStatusDefinitions.ActiveSpecialStatesContract>(AthleteMonitorStatusDefinitions.AthleteMonitorStatusNaming.LibraryName, AthleteMonitorStatusDefinitions.AthleteMonitorStatusNaming.Objects.ActiveSpecialStates);

        /// <summary>
        /// Initializes all service objects with the communicator (synchronous version).
        /// </summary>
        /// <param name="communicator">The service server communicator.</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, AthleteMonitorStatusDefinitions.CurrentlyDisplayedErrorsContract initialDisplayedErrors, AthleteMonitorStatusDefinitions.ActiveSpecialStatesContract initialActiveSpecialStates)
        {
            // Initialize all
            CurrentlyDisplayedErrors.Initialize(communicator, initialDisplayedErrors);
            // Both initial contracts are published as first state, so pass a non-null list of
            // errors when none are shown.
            ActiveSpecialStates.Initialize(communicator, initialActiveSpecialStates);
        }
    }
}
