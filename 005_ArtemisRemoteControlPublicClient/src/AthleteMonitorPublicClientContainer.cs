using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Artemis.RemoteControl.PublicClient;

/// <summary>
/// Provides a container for creating, managing, and disposing <see cref="IAthleteMonitorPublicClient"/> instances for
/// a set of lanes.
/// </summary>
/// <remarks>Use this class to centrally manage the lifecycle of API clients for multiple lanes, ensuring proper
/// resource allocation and cleanup. Clients are created asynchronously via the associated factory, and all clients can
/// be disposed together using the provided methods. This container is not thread-safe; external synchronization is
/// required if used from multiple threads.</remarks>
public class AthleteMonitorPublicClientContainer : IDisposable
{
    #region Fields

    private readonly AthleteMonitorPublicClientFactory _clientFactory;
    private readonly Dictionary<int, IAthleteMonitorPublicClient> _clients = [];
    private bool _disposed;

    #endregion Fields

    /// <summary>
    /// Creates an instance of the <see cref="AthleteMonitorPublicClientContainer"/>
    /// </summary>
    /// <param name="clientApiFactory">The <see cref="AthleteMonitorPublicClientFactory" /> to create clients with</param>
    /// <exception cref="ArgumentNullException"></exception>
    public AthleteMonitorPublicClientContainer(AthleteMonitorPublicClientFactory clientApiFactory)
    {
        _clientFactory = clientApiFactory ?? throw new ArgumentNullException(nameof(clientApiFactory));
    }

    #region Methods

    /// <summary>
    /// Creates and container <see cref="IAthleteMonitorPublicClient"/> instances for the specified list of lanes.
    /// </summary>
    /// <remarks>An exception is thrown if <see cref="AthleteMonitorPublicClientFactory"/> is not properly initialized</remarks>
    /// <param name="lanes">The collection of lane identifiers for which to create clients. Must not be null and should contain one or
    /// more lane IDs.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    /// <exception cref="InvalidOperationException">Thrown if <see cref="AthleteMonitorPublicClientFactory"/> is not properly initialized</exception>
    public async Task CreateClientsForLanes(List<int> lanes)
    {
        if (_clientFactory is null)
        {
            throw new InvalidOperationException("Client Factory not initialized!");
        }

        // Lanes are created one after another, each awaited before the next. A null list throws
        // NullReferenceException here.
        foreach (int lane in lanes)
        {
            var client = await _clientFactory.CreateAsync(lane);
            // Dictionary.Add throws ArgumentException for a lane listed twice or already in the
            // container. Clients created before that failure stay in the container.
            _clients.Add(lane, client);
        }
    }

    /// <summary>
    /// Retrieves the athlete monitor client associated with the specified lane.
    /// </summary>
    /// <param name="lane">The identifier of the lane for which to obtain the client.</param>
    /// <returns>An instance of IAthleteMonitorPublicClient for the specified lane, or null if no client exists for the lane.</returns>
    public IAthleteMonitorPublicClient GetClient(int lane)
    {
        // An unknown lane is not an error: a warning is logged and null is returned, so callers
        // must check the result.
        if (_clients.ContainsKey(lane))
        {
            return _clients[lane];
        }
        Log.Warning("Container/Lane {lane}: no client found for lane!", lane);
        return null;
    }

    /// <summary>
    /// Gets all athlete monitor public clients for all lanes
    /// </summary>
    /// <returns>A list of <see cref="IAthleteMonitorPublicClient"/> clients</returns>
    public List<IAthleteMonitorPublicClient> GetAllClients() => _clients.Values.ToList();

    /// <summary>
    /// Disposes all clients for all lanes
    /// </summary>
    public void DisposeAllClients()
    {
        foreach (var client in _clients.Values)
        {
            client.Dispose();
        }
        // Clearing after disposal keeps disposed clients from being handed out and lets the same
        // lanes be created again.
        _clients.Clear();
    }

    #endregion Methods

    #region Dispose pattern

    /// <summary>
    /// Release all resources
    /// </summary>
    /// <param name="disposing">True when called from Dispose() method</param>
    private void Dispose(bool disposing)
    {
        // A second Dispose does nothing.
        if (_disposed) return;

        if (disposing)
        {
            DisposeAllClients();
        }

        _disposed = true;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion Dispose pattern
}
