/*
 * Empty payload marking a request for clients to flush their resource cache.
 */
namespace ResourceServer.ServiceInteractionLibrary;

public class FlushCacheContract
{
}
