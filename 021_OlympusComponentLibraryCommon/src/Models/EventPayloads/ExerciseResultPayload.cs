/*
 * Carries an exercise's result data as a string, keyed by its assignment id.
 */
namespace Olympus.ComponentLibrary.Common.Models.EventPayloads
{
	public class ExerciseResultPayload
	{
		public Guid AssignmentId { get; set; } = Guid.Empty;
		public string ExerciseResultData { get; set; } = string.Empty;
	}
}
