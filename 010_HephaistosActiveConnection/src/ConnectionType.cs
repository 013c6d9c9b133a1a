/*
 * Connection kinds the factory knows; only the MQTT kind is defined.
 */
namespace Hephaistos.ActiveConnection
{
    public enum ConnectionType
    {
        MQTTServiceInteraction = 0
    }
}
