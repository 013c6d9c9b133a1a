/*
 * Builds athlete monitor clients for one lane at a time, all sharing the Kanopus, infrastructure
 * and range operations clients given to the constructor. The constructor only stores these
 * references, and CreateAsync hands a client out once its Initialization task has finished.
 */
using System.Threading.Tasks;
using Artemis.RemoteControl.Client;
using RangeOperations.Client;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;
using NorroZa.Mqtt.Kanopus.KanopusClient;

namespace Artemis.RemoteControl.PublicClient;

/// <summary>
/// Factory for creating instances of <see cref="AthleteMonitorPublicClient"/>
/// </summary>
public class AthleteMonitorPublicClientFactory
{
    private readonly IKanopusNorroZaClient _kanopusNorroZaClient;
    private readonly IInfrastructureNorroZaClient _infrastructureNorroZaClient;
    private readonly IRangeOperationsClient _rangeOperationsClient;

    public AthleteMonitorPublicClientFactory(IKanopusNorroZaClient kanopusMessagingClient,
                                             IInfrastructureNorroZaClient infrastructureNorroZaClient,
                                             IRangeOperationsClient rangeOperationsClient)
    {
        _kanopusNorroZaClient = kanopusMessagingClient;
        _infrastructureNorroZaClient = infrastructureNorroZaClient;
        _rangeOperationsClient = rangeOperationsClient;
    }

    /// <summary>
    /// Each call creates a new client and keeps no cache, so two calls with the same lane give two
    /// separate clients.
    /// </summary>
    public async Task<IAthleteMonitorPublicClient> CreateAsync(int lane)
    {
        var client = new AthleteMonitorPublicClient(_kanopusNorroZaClient,
                                                    _infrastructureNorroZaClient,
                                                    _rangeOperationsClient,
                                                    lane);
        // Awaiting here means callers only receive an initialized client; if initialization
        // faults, the exception surfaces from CreateAsync instead.
        await client.Initialization;
        return client;
    }
}
