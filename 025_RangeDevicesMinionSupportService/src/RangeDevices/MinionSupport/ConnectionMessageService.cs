/*
 * Announces over the messaging client that one device at one position is connected, sending a
 * small JSON message with a reconnect count and the MAC-derived serial.
 * InitializeConnectionMessage stores the name and positioning, hooks the client's connectivity
 * event, subscribes to a request topic and then publishes once. The request handler and the
 * connectivity handler both end in SendConnectionMessage, which reads the stored fields and the
 * shared counter, so initialization must come before any publish. The two extension classes
 * register the service as a singleton and later resolve and initialize it from the provider.
 */
using Microsoft.Extensions.DependencyInjection;
using Telvedor.Common.Interfaces;
using RangeDevices.Common.Models;
using NorroZa.Common.Models;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;
using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace RangeDevices.MinionSupport
{
    public class ConnectionMessageService
    {
        private readonly IInfrastructureNorroZaClient _infrastructureNorroZaClient;
        private readonly IMacAddressResolver _macAddressResolver;
        /// <summary>
        /// The first publish reports Reconnected as 0. A later status request sets it to 1, and
        /// each regained connection raises it by one, so two reconnects after start give 2.
        /// </summary>
        private int _reconnectCounter = 0;
        private Positioning? _positioning;
        private string? _mqttName;

        public ConnectionMessageService(IInfrastructureNorroZaClient infrastructureNorroZaClient, IMacAddressResolver macAddressResolver)
        {
            _infrastructureNorroZaClient = infrastructureNorroZaClient;
            _macAddressResolver = macAddressResolver;
        }

        public async Task InitializeConnectionMessage(string mqttName, Positioning positioning)
        {
            _positioning = positioning;
            _mqttName = mqttName;
            _infrastructureNorroZaClient.ConnectivityChanged += CommunicatorNetWorkConnectionChanged;

            await _infrastructureNorroZaClient.Subscribe($"requestconnectionstatus/{_mqttName}/{_positioning.GetPositionAppendix()}", (sender, e) =>
            {
                // Only a counter still at 0 is lifted. An answered request right after start
                // reports 1, while a counter already at 2 stays at 2.
                if (_reconnectCounter == 0)
                {
                    _reconnectCounter = 1;
                }
                SendConnectionMessage();
            });

            SendConnectionMessage();
        }

        private void CommunicatorNetWorkConnectionChanged(object sender, bool e)
        {
            // Only a change to connected counts and publishes; a loss of connectivity does
            // nothing.
            if (e)
            {
                _reconnectCounter++;
                SendConnectionMessage();
            }
        }

        private void SendConnectionMessage()
        {
            var message = new DeviceConnectedMessage
            {
                Reconnected = _reconnectCounter,
                Serial = _macAddressResolver.GetMacAddress()
            };

            var jsonString = JsonSerializer.Serialize(message, Framework.Json.SystemText.SystemTextOptions.Options);
            // The topic mirrors the request topic with connectionstatus in place of
            // requestconnectionstatus, under the same name and position appendix.
            _infrastructureNorroZaClient.Publish($"connectionstatus/{_mqttName}/{_positioning.GetPositionAppendix()}", jsonString);
        }
    }

    public class DeviceConnectedMessage
    {
        public int Reconnected { get; set; } = 0;
        public string Serial { get; set; } = string.Empty;
    }

    public static class ServiceCollectionExtensions
    {
        public static void AddConnectionMessageService(this IServiceCollection serviceCollection)
        {
            serviceCollection.AddSingleton((provider) =>
            {
                var mqttClient = provider.GetRequiredService<IInfrastructureNorroZaClient>();
                var macAddressResolver = provider.GetRequiredService<IMacAddressResolver>();
                ConnectionMessageService service = new(mqttClient, macAddressResolver);

                return service;
            });
        }
    }

    public static class ServiceProviderExtensions
    {
        public static async Task InitializeConnectionMessageService(
            this IServiceProvider serviceProvider,
            string mqttName,
            Positioning positioning)
        {
            var connectionMessageService = serviceProvider.GetRequiredService<ConnectionMessageService>();
            await connectionMessageService.InitializeConnectionMessage(mqttName, positioning);
        }
    }
}
