/*
 * Relays events from a ResourcesClientLibrary, which talks to the resource server service over
 * MQTT, as this class's own events, raised with this instance as the sender. The constructor
 * builds the MQTT communicator from the injected client, gives it to the library, and then
 * attaches one handler per library event. User deletions, which arrive as resource-changed events
 * with JSON in AdditionalData, are also decoded into a separate UsersDeleted event.
 * GetResourceServerEvent hands out the library's per-type event objects directly.
 */
namespace ResourceServer.Client;

using ServiceInteractionLibrary;
using ServiceInteractions.Domain.Communicator.Mqtt;
using ResourceServerInformation = Telvedor.Common.ServiceInformations.ResourceServer;
using RangeDevices.Common.Models;
using Serilog;
using NorroZa.Common.Interfaces;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using Common.Models.Enums;
using Common.Models;
using Newtonsoft.Json;

/// <summary>
/// <inheritdoc cref="IResourceServerNotificationClient"/>
/// </summary>
public class ResourceServerMqttNotificationClient : IResourceServerNotificationClient
{
    /// <summary>
    /// Created and owned by this instance; every event exposed here comes from it.
    /// </summary>
    private readonly ResourcesClientLibrary _resourcesClientLibrary;
    
    /// <returns>
    /// <inheritdoc cref="IResourceServerNotificationClient.ResourceChanged"/>
    /// </returns>
    public event EventHandler<ResourceServerModelContract>? ResourceChanged;
    
    /// <returns>
    /// <inheritdoc cref="IResourceServerNotificationClient.UsersDeleted"/>
    /// </returns>
    public event EventHandler<List<UserContract>>? UsersDeleted;
    
    /// <returns>
    /// <inheritdoc cref="IResourceServerNotificationClient.FlushCache"/>
    /// </returns>
    public event EventHandler<FlushCacheContract>? FlushCache;

    /// <returns>
    /// <inheritdoc cref="IResourceServerNotificationClient.ResourceServerReadinessChanged"/>
    /// </returns>
    public event EventHandler<ResourceServerReadyContract>? ResourceServerReadinessChanged;

    /// <summary>
    /// <inheritdoc cref="IResourceServerNotificationClient.GetResourceServerEvent"/>
    /// </summary>
    /// <param name="type">The event needed</param>
    /// <returns>The wanted event</returns>
    public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceEvent<ResourceServerModelContract> GetResourceServerEvent(ResourceType type)
    {
        // Looks the event object up by resource type in the library.
        return _resourcesClientLibrary[type];
    }

    /// <summary>
    /// Creates a new instance of <see cref="ResourceServerMqttNotificationClient"/>
    /// </summary>
    /// <param name="kanopusNorroZaClient">An instance of <see cref="IKanopusNorroZaClient"/> auto injected by DI framework</param>
    public ResourceServerMqttNotificationClient(IKanopusNorroZaClient kanopusNorroZaClient)
    {
        var resourceServerCommunicator = new MqttServiceClientCommunicator(kanopusNorroZaClient, 
            ResourceServerInformation.ServiceName, new SingletonPositioning());
        
        _resourcesClientLibrary = new ResourcesClientLibrary();
        // The library is bound to the communicator here, before any handlers are attached below.
        _resourcesClientLibrary.InitializeWithCommunicator(resourceServerCommunicator);
        
        _resourcesClientLibrary.ResourceChanged += (_ , contract) =>
        {
            // Raised for every change, before the user-deletion check, so a user deletion reaches
            // subscribers through both ResourceChanged and UsersDeleted.
            ResourceChanged?.Invoke(this, contract);

            // Only Delete operations on User resources that carry non-empty AdditionalData are
            // decoded.
            if (contract.Type == ResourceType.User && contract.Operation ==
                ResourceOperationType.Delete && !string.IsNullOrEmpty(contract.AdditionalData))
            {
                // The try also covers the UsersDeleted invoke, so exceptions from its subscribers
                // are logged here as well.
                try
                {
                    var users = JsonConvert.DeserializeObject<List<UserContract>>(contract.AdditionalData);
                    UsersDeleted?.Invoke(this, users!);
                }
                catch (Exception ex)
                {
                    // Malformed JSON ends up here, so UsersDeleted is not raised and the exception
                    // does not reach the library's event dispatch.
                    Log.Logger.Error(ex,"Error occured while processing resource server event");
                }
            }
        };
        _resourcesClientLibrary.FlushCache+= (_, args) =>
        {
            FlushCache?.Invoke(this, args);
        };
        _resourcesClientLibrary.ResourceServerReadinessChanged += (_, args) =>
        {
            ResourceServerReadinessChanged?.Invoke(this, args);
        };
    }
}
