/*
 * Base contract shared by competition events and sub-events: identity, a live connection
 * descriptor, start and stop of publication, command buttons, and execution of a received command.
 */
using Hephaistos.Common.Models;
using Olympus.ComponentLibrary.Common.Models.CompetitionEventLiveConnection;
using Olympus.ComponentLibrary.Common.Models.CompetitionCommandButtons;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Olympus.ComponentLibrary.Common.Interfaces
{
    public interface IOlympusEventBase
    {
        Guid Id { get; }
        string EventName { get; }

        event EventHandler EventDescriptorChanged;
        event EventHandler CompetitionEventCommandItemsChanged;

        /// <summary>
        /// parentPath lets a nested event build its descriptor paths under its parent's path.
        /// </summary>
        Task<CompetitionEventConnectionDescriptor> GetEventDescriptorContract(string parentPath);

        Task StartPublication();
        Task StopPublication();

        /// <summary>
        /// parentPath is optional; the button classes put a path into Command.Receiver, which
        /// routes the command back through ExecuteCompetitionEventCommand.
        /// </summary>
        List<CompetitionCommandButtonAbstract> GetCompetitionEventCommandButtons(string? parentPath = null);

        void ExecuteCompetitionEventCommand(HephaistosEvent competitionEvent);
    }
}
