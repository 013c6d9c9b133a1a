/*
 * Payload of the resource-server readiness state, carrying one Ready flag.
 */
namespace ResourceServer.ServiceInteractionLibrary;

public class ResourceServerReadyContract
{
    public bool Ready { get; set; }
}
