/*
 * State-change message body: the new state plus the definition string used to build a connection.
 */
namespace Hephaistos.ActiveConnection.ActiveConnectionsContainer.Implementations
{
    public class ActiveConnectionMqttPayload
    {
        public static string ActiveConnectionTopic = "activeconnection/statechanged/";
        public ConnectionState NewState { get; set; }
        public string ActiveConnectionDefinition { get; set; } = string.Empty;
    }
}
