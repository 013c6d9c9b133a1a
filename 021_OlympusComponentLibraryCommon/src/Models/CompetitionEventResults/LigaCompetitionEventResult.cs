using Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventResults
{
	/// <summary>
	/// Competition event result for a team matchup event; name, location and start time come from
	/// its configuration.
	/// </summary>
	public class LigaCompetitionEventResult
		: CompetitionEventResult
	{
		public TeamMatchupCompetitionEventConfiguration Configuration { get; set; } = new();

		/// <summary>
		/// Each new instance gets fresh identifiers; loaded data replaces them when stored values
		/// are deserialized.
		/// </summary>
		public Guid SubEventId { get; set; } = Guid.NewGuid();

		public Guid ExerciseDefinitionId { get; set; } = Guid.NewGuid();

		public Guid AssingmentListId { get; set; } = Guid.NewGuid();

		// When leader mode is activated, at what time should a point be awarded to the leader
		public int LeaderPointAfterNrOfShots { get; set; } = 8;

		/// <summary>
		/// When leader mode is active, how many shots should be done? (likely 3)
		/// </summary>
		public int SwitchToPreciseScoringInShootOffAfterNrOfShots { get; set; } = 3;

		public override string GetEventName()
		{
			return Configuration.EventName;
		}

		/// <inheritdoc />
		public override CompetitionEventSimpleDescriptor GetSimpleDescriptor()
		{
			return new CompetitionEventSimpleDescriptor()
			{
				EventId = Id,
				EventName = Configuration.EventName,
				EventType = EventType,
				EventState = State.ToString(),
				Location = Configuration.Location,
				StartTime = Configuration.StartTime,
			};
		}
	}
}
