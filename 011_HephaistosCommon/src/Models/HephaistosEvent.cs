/*
 * Event record addressed by sender and receiver, with a string event type and a string payload.
 */
namespace Hephaistos.Common.Models;

public class HephaistosEvent : ICloneable
{
    public Guid Id { get; set; } = Guid.Empty;
    public string Sender { get; set; } = string.Empty;
    public string Receiver { get; set; } = string.Empty;
    public string EventType { get; set; } = string.Empty;
    public string Payload { get; set; } = string.Empty;

    /// <summary>
    /// Copies every property except Id, so the clone's Id is always Guid.Empty, whatever the
    /// source's Id is.
    /// </summary>
    public object Clone()
    {
        return new HephaistosEvent
        {
            Sender = Sender,
            Receiver = Receiver,
            EventType = EventType,
            Payload = Payload
        };
    }
}
