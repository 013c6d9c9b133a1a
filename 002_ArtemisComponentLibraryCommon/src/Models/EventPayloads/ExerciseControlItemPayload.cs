/*
 * Pairs a command type name with a payload, both as plain strings.
 */
namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class ExerciseControlItemPayload
    {
        public string CommandType { get; set; }
        public string Payload { get; set; }
    }
}
