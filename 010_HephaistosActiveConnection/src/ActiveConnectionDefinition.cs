/*
 * Shape of a connection definition: its type, its parameter string, and the suspended marker.
 */
namespace Hephaistos.ActiveConnection
{
    public class ActiveConnectionDefinition
    {
        public ConnectionType ConnectionType { get; set; }

        public string ConnectionParameters { get; set; }
        public const string SuspendedActiveConnection = "Suspended";
    }
}
