/*
 * Lifecycle states; only Active makes the container build a connection.
 */
namespace Hephaistos.ActiveConnection
{
    public enum ConnectionState
    {
        Initializing = -1,
        Active = 0,
        Suspended = 1,
        Terminated = 2
    }
}
