/*
 * Configuration model for a team matchup: event metadata, a starting lane number, a relay count
 * and two teams whose athletes carry a role, a lane, a position and a relay.
 */
using Artemis.Common.DataModels;
using System;
using System.Collections.Generic;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration
{
    public class MatchupAthleteDescriptor
    {
        public MatchupAthleteType AthleteType { get; set; }
        public int Lane { get; set; }
        public UserDataModel AthleteData { get; set; } = new UserDataModel();
        public string PassNr { get; set; } = string.Empty;
        /// <summary>
        /// Position and Relay both start at 1, matching NumberOfRelays, which also defaults to 1.
        /// </summary>
        public int Position { get; set; } = 1;
        public int Relay { get; set; } = 1;
        /// <summary>
        /// A fresh Guid per descriptor unless deserialization supplies a stored one.
        /// </summary>
        public Guid AssignmentId { get; set; } = Guid.NewGuid();
    }

    public class MatchupTeamDescriptor
    {
        public string TeamName { get; set; } = string.Empty;
        public Guid TeamOrganisationId { get; set; } = Guid.Empty;
        public List<MatchupAthleteDescriptor> Athletes { get; set; } = new();
    }
    public class TeamMatchupCompetitionEventConfiguration : CompetitionEventConfigurationBase
    {
        public string LigaKlasse { get; set; } = string.Empty;
        public string EventName { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public MatchupTeamDescriptor HomeTeam { get; set; } = new();
        public MatchupTeamDescriptor GuestTeam { get; set; } = new();
        /// <summary>
        /// First lane number, 1 by default.
        /// </summary>
        public int ErsteStandNummer { get; set; } = 1;
        public DateTimeOffset StartTime { get; set; } = DateTimeOffset.Now;
        public int NumberOfRelays { get; set; } = 1;
    }
}
