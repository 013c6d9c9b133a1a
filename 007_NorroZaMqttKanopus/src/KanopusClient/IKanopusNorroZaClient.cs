using NorroZa.Mqtt.Common.BaseClient;

namespace NorroZa.Mqtt.Kanopus.KanopusClient
{
    /// <summary>
    /// The client of the Kanopus broker (lane, scoreboard and service-interaction traffic).
    /// </summary>
    public interface IKanopusNorroZaClient : IMqttNorroZaClient
    {
    }
}
