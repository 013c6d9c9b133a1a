/*
 * Creates the Kanopus broker client from bound options. Server, port and keep-alive come from the
 * nested MQTT settings. The base class gets an empty decorator list and an error object carrying
 * the broker-connection-lost code.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Options;
using Telvedor.ErrorHandling;
using NorroZa.Mqtt.Common.BaseClient;
using NorroZa.Mqtt.Common.Interfaces;
using NorroZa.Mqtt.Kanopus.ProjectSettings;

namespace NorroZa.Mqtt.Kanopus.KanopusClient
{
    public class KanopusNorroZaClient : MqttNorroZaClientBase, IKanopusNorroZaClient
    {
        public KanopusNorroZaClient(IOptions<KanopusNorroZaSettings> options) :
            base(
                options.Value.MqttNorroZaSettings.MqttTcpServer,
                options.Value.MqttNorroZaSettings.MqttPort,
                options.Value.MqttNorroZaSettings.KeepAlivePeriodInS,
                new List<IMqttDecorator>(), 
                new BravorioRaisedError {BravorioErrorCode = BravorioErrorCodes.KanopusBrokerConnectionLost})
        {
        }
        /// <summary>
        /// nameof yields the literal "KanopusNorroZaClient", so renaming the class changes this
        /// prefix.
        /// </summary>
        protected override string MessagingClientAreaLogPrefix => nameof(KanopusNorroZaClient);
    }
}
