/*
 * Event message with a type string and a payload string, both empty by default.
 */
namespace RangeOperations.Common.ServiceInteraction
{
    public class ChangedEventContract
    {
        public string EventType { get; set; } = string.Empty;
        public string Payload { get; set; } = string.Empty;
    }
}
