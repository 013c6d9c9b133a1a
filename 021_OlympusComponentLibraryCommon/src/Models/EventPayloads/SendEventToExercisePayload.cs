/*
 * Pairs a HephaistosEvent with the assignment id of the exercise it is sent to.
 */
using Hephaistos.Common.Models;

namespace Olympus.ComponentLibrary.Common.Models.EventPayloads
{
	public class SendEventToExercisePayload
	{
		public Guid AssignmentId { get; set; } = Guid.Empty;
		public HephaistosEvent Event { get; set; } = new();
	}
}
