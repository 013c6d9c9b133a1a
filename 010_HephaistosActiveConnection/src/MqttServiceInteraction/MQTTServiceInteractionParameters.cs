/*
 * Settings parsed from a connection's parameter JSON; ComponentType defaults to exercise,
 * Positioning may be null.
 */
using RangeDevices.Common.Models;

namespace Hephaistos.ActiveConnection.MqttServiceInteraction
{
    public class MQTTServiceInteractionParameters
    {
        public string ComponentType { get; set; } = "exercise";

        public Positioning Positioning { get; set; }
    }
}
