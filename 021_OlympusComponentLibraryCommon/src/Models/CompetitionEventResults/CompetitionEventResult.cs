using Hephaistos.Common.ResultData;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventResults
{
	/// <summary>
	/// Base of all competition event results; derived types supply the name and the overview
	/// descriptor.
	/// </summary>
	public abstract class CompetitionEventResult
		: HephaistosResultData
	{
		/// <summary>
		/// A new identifier is generated per instance; deserialization overwrites it with the
		/// stored one.
		/// </summary>
		public Guid Id { get; set; } = Guid.NewGuid();

		public Guid DefinitionId { get; set; }

		public EventState State { get; set; }

		/// <summary>
		/// Guid.Empty means no sub event is currently active.
		/// </summary>
		public Guid CurrentlyActiveSubEvent { get; set; } = Guid.Empty;

		/// <summary>
		/// The key identifier for the type of CompetitionEvent
		/// We need this because we can not determine derived instance types
		/// when loading CompetitionResults from serialized data.
		/// </summary>
		public string EventType { get; set; } = string.Empty;

		public abstract string GetEventName();

		public abstract CompetitionEventSimpleDescriptor GetSimpleDescriptor();
	}

	/// <summary>
	/// Helper class for the administration overview (e.g. for dropdown list items)
	/// </summary>
	public class CompetitionEventSimpleDescriptor
	{
		public Guid EventId { get; set; } = Guid.Empty;

		public string EventName { get; set; } = string.Empty;

		public string EventType { get; set; } = string.Empty;

		public string EventState { get; set; } = string.Empty;

		public string Location { get; set; } = string.Empty;

		public DateTimeOffset StartTime { get; set; }
	}
}
