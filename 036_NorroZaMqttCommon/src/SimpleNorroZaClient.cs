/*
 * An MQTT client for a named server with default settings. It takes port 1883 and no keep-alive
 * value from fresh settings objects, and it has no decorators. Its connection-lost error carries
 * the server name as a description object, and its log lines use the prefix "SimpleNorroZaClient".
 */
using System.Collections.Generic;
using Telvedor.ErrorHandling;
using NorroZa.Mqtt.Common.BaseClient;
using NorroZa.Mqtt.Common.Interfaces;
using NorroZa.Mqtt.Common.ProjectSettings;

namespace NorroZa.Mqtt.Common;

public class SimpleNorroZaClient : MqttNorroZaClientBase
{
    public SimpleNorroZaClient(string serverName) : base(
        serverName,
        new MqttNorroZaSettings().MqttPort,
        new MqttNorroZaSettings().KeepAlivePeriodInS,
        new List<IMqttDecorator>(),
        new BravorioRaisedError
        {
            BravorioErrorCode = BravorioErrorCodes.SimpleBravorioMessageClientBrokerConnectionLost,
            CustomDescription = "Server: {serverName}.",
            DescriptionObjects = new object[] { serverName }
        })
    {
    }

    protected override string MessagingClientAreaLogPrefix => "SimpleNorroZaClient";
}
