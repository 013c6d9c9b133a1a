/*
 * Holds the stored result of one RundenWettkampf event, including its configuration, sub-event and
 * assignment-list ids, and athlete selection type. Its name and summary descriptor come from
 * Configuration.
 */
using Olympus.Common.TypeDefinitions;
using Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventResults
{
	public class RundenWettkampfCompetitionEventResult
		: CompetitionEventResult
	{
		public RundenWettkampfCompetitionEventConfiguration Configuration { get; set; } = new();

		/// <summary>
		/// SubEventId and AssignmentListId each get a fresh Guid on construction, so every new
		/// instance has its own ids until a caller or deserializer overwrites them.
		/// </summary>
		public Guid SubEventId { get; set; } = Guid.NewGuid();

		public Guid AssignmentListId { get; set; } = Guid.NewGuid();

		public TeamSelectionType AthleteSelectionType { get; set; }

		public override string GetEventName()
		{
			return Configuration.EventName;
		}

		/// <inheritdoc />
		public override CompetitionEventSimpleDescriptor GetSimpleDescriptor()
		{
			// Id, EventType and State come from the base class; name, location and start time come
			// from Configuration.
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
