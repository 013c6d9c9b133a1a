/*
 * Configuration model for a RundenWettkampf event: event metadata, an exercise definition id, team
 * ranking and timing settings, and a home and a guest team, each with athletes and their lanes.
 */
using Artemis.Common.DataModels;
using System;
using System.Collections.Generic;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration
{
    public class RundenWettkampfAthleteDescriptor
    {
        public int Lane { get; set; }
        public UserDataModel AthleteData { get; set; } = new UserDataModel();
        public string PassNr { get; set; } = string.Empty;
        /// <summary>
        /// Each new descriptor gets a fresh Guid; a value read from JSON replaces it, so stored
        /// assignments keep their ids.
        /// </summary>
        public Guid AssignmentId { get; set; } = Guid.NewGuid();
    }

    public class RundenWettkampfTeamDescriptor
    {
        public string TeamName { get; set; } = string.Empty;
        public Guid TeamOrganisationId { get; set; } = Guid.Empty;
        public List<RundenWettkampfAthleteDescriptor> Athletes { get; set; } = new();
    }
    public class RundenWettkampfCompetitionEventConfiguration : CompetitionEventConfigurationBase
    {
        public string LigaKlasse { get; set; } = string.Empty;
        public string EventName { get; set; } = string.Empty;
        public Guid ExerciseDefinitionId { get; set; } = Guid.Empty;
        public string Location { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to 3 athletes per team counted toward the team ranking.
        /// </summary>
        public int NumberOfAthletesUsedForTeamRanking { get; set; } = 3;
        public bool IsAsynchronousCompetition { get; set; } = true;
        public string Lanes { get; set; } = string.Empty;
        public RundenWettkampfTeamDescriptor HomeTeam { get; set; } = new();
        public RundenWettkampfTeamDescriptor GuestTeam { get; set; } = new();
        /// <summary>
        /// Defaults to the time the object is created, not to a fixed value.
        /// </summary>
        public DateTimeOffset StartTime { get; set; } = DateTimeOffset.Now;
    }
}
