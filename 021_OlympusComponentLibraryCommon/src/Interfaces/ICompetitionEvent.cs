/*
 * Contract for a top-level competition event: it reports a state, exchanges its configuration,
 * creates or deletes itself in storage, and exposes an overview model with a change notification
 * and its running sub-event.
 */
using Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration;
using Olympus.ComponentLibrary.Common.Models.CompetitionEventResults;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Olympus.ComponentLibrary.Common.Interfaces
{
    public interface ICompetitionEvent : IOlympusEventBase
    {
        EventState State { get; }

        event EventHandler<Models.CompetitionEventOverviewModel> CompetitionEventOverviewChanged;

        /// <summary>
        /// Returns the configuration as a selector plus text; SetConfiguration takes only a string
        /// and is asynchronous.
        /// </summary>
        CompetitionEventConfigurationContract GetConfiguration();
        Task SetConfiguration(string configuration);

        Task CreateEventInDB();

        Task DeleteEventFromDB();

        CompetitionEventSimpleDescriptor GetSimpleDescriptor();

        /// <summary>
        /// Gives access to the active sub-event, which shares the same base contract.
        /// </summary>
        ISubEvent GetCurrentlyRunningSubEvent();

        Models.CompetitionEventOverviewModel GetCompetitionEventOverview();
    }
}
