/*
 * Turns a definition string into a live connection: the suspended marker yields null; otherwise
 * the JSON is deserialized with the shared options, and an MQTT service interaction type gets an
 * ActiveConnectionMqttKanopus built on the injected client and the definition's own parameter
 * string.
 */
using Framework.Json.SystemText;
using Hephaistos.ActiveConnection.MqttServiceInteraction;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using System.Text.Json;

namespace Hephaistos.ActiveConnection
{
    public class ActiveConnectionFactory
    {
        public readonly IKanopusNorroZaClient _kanopusNorroZaClient;

        public ActiveConnectionFactory(IKanopusNorroZaClient kanopusNorroZaClient)
        {
            _kanopusNorroZaClient = kanopusNorroZaClient;
		}
        public IActiveConnection CreateActiveConnection(string activeConnectionDefinition)
        {
            IActiveConnection newActiveConnection = null;

            // Compared before parsing, so the marker never has to be valid JSON.
            if (activeConnectionDefinition == ActiveConnectionDefinition.SuspendedActiveConnection)
            {
                return null;
            }

            var definition = JsonSerializer.Deserialize<ActiveConnectionDefinition>(activeConnectionDefinition, SystemTextOptions.Options);
            if (definition.ConnectionType == ConnectionType.MQTTServiceInteraction)
            {
                newActiveConnection = new ActiveConnectionMqttKanopus(_kanopusNorroZaClient, definition.ConnectionParameters);
            }

            // Still null for any type other than MQTTServiceInteraction.
            return newActiveConnection;
        }
    }
}
