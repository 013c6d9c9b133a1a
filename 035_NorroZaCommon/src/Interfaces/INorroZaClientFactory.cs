/*
 * Creates INorroZaClient instances through three separate creation methods.
 */
namespace NorroZa.Common.Interfaces;

public interface INorroZaClientFactory
{
    INorroZaClient CreateInfrastructureMessagingClient();
    
    INorroZaClient CreateMqttClient();

    INorroZaClient CreateNetMqClient();
}
