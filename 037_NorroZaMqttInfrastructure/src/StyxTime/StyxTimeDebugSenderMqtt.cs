/*
 * Publishes a debug time message over MQTT through the injected infrastructure client.
 */
using System.Text;
using Telvedor.Common.Interfaces;
using Telvedor.Common.Time;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;

namespace NorroZa.Mqtt.Infrastructure.StyxTime
{
    public class StyxTimeDebugSenderMqtt : StyxTimeDebugSenderBase
    {
        private readonly IMacAddressResolver _macAddressResolver;
        private readonly IInfrastructureNorroZaClient _messagingClient;

        public StyxTimeDebugSenderMqtt(IMacAddressResolver macAddressResolver,
            IInfrastructureNorroZaClient messagingClient)
        {
            _macAddressResolver = macAddressResolver;
            _messagingClient = messagingClient;
        }

        /// <summary>
        /// No connection handling happens here; the injected client is used as it is.
        /// </summary>
        protected override void Connect()
        {
        }

        protected override void Disconnect()
        {
        }

        protected override void SendDebugTime()
        {
            // The message carries the MAC address from the resolver. It is written as CSV and
            // encoded as UTF-8 bytes, then published to a fixed topic.
            var debug = new StyxTimeDebugMessage((_macAddressResolver).GetMacAddress());
            var bytes = Encoding.UTF8.GetBytes(debug.SerializeToCsv());
            _messagingClient.Publish("styxtime/reply", bytes, false);
        }
    }
}
