/*
 * Records an Action string against a ConnectionId.
 */
namespace RangeConfigurator.Common.Models.RangeConfiguratorClient
{
    public class ClientLogs
    {
        public string ConnectionId { get; set; }
        public string Action { get; set; }
    }
}
